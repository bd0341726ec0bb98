/*
 * Models a falling egg as a small state machine. Update moves it one step from One to Five, then
 * to Broken and ToRemove, where it stays.
 */
using System;

namespace CatchEggs.Model
{
    public enum EggState
    {
        One = 1,
        Two = 2, 
        Three = 3,
        Four = 4,
        Five = 5,
        Broken = -1, 
        ToRemove = -2
    }

    public enum EggType
    {
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 3,
        BottomRight = 4
    }

    public class Egg
    {
        public EggType Type { get; set; }
        public EggState State { get; set; }

        /// <summary>
        /// Example: an egg created at One is at Five after four calls, Broken after five and
        /// ToRemove after six. ToRemove has no case and stays unchanged.
        /// </summary>
        public void Update()
        {
            switch (State)
            {
                case EggState.One: State = EggState.Two; break;
                case EggState.Two: State = EggState.Three; break;
                case EggState.Three: State = EggState.Four; break;
                case EggState.Four: State = EggState.Five; break;
                case EggState.Five: State = EggState.Broken; break;
                case EggState.Broken: State = EggState.ToRemove; break;
            }
        }
    }
}
