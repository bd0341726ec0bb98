/*
 * Mutable snapshot of one game: player pose, points, level, lives and the current eggs.
 */
using System.Collections.Generic;

namespace CatchEggs.Model
{
    public class GameState
    {
        public PlayerState PlayerState { get; set; }
        public int Points { get; set; }
        public int Level { get; set; }
        public int Lives { get; set; }
        public List<Egg> Eggs { get; set; }
    }
}
