/*
 * Maps a game level to the timer interval: 500 - 20*(level-1) ms, clamped at 100, so level 11
 * gives 300 ms and level 21 onward gives 100 ms.
 */
using System;
using System.Linq;
using CatchEggs.Model;

namespace CatchEggs.Logic
{
    public static class GameTimerIntervalProvider
    {
        private static int MIN_TIMER_MILISECONDS = 100;
        private static int MAX_TIMER_MILISECONDS = 500;
        private static int LEVEL_MULTIPLIER = 20;

        public static TimeSpan GetTimespan(int level)
        {
            int miliseconds = Math.Max(MAX_TIMER_MILISECONDS - (LEVEL_MULTIPLIER * (level-1)) , MIN_TIMER_MILISECONDS );
            return TimeSpan.FromMilliseconds(miliseconds);
        }
    }
}
