using System;

namespace CatchEggs.Model
{
    public class Egg
    {
        public EggType Type { get; set; }
        public EggState State { get; set; }

        /// <summary>
        /// Moves the egg one step along the ramp per tick; ToRemove stays as it is and is the last
        /// state.
        /// </summary>
        public void Update()
        {
            switch (State)
            {
                case EggState.One: State = EggState.Two; break;
                case EggState.Two: State = EggState.Three; break;
                case EggState.Three: State = EggState.Four; break;
                case EggState.Four: State = EggState.Five; break;
                // An egg still at Five after a tick was not caught and breaks.
                case EggState.Five: State = EggState.Broken; break;
                case EggState.Broken: State = EggState.ToRemove; break;
            }
        }
    }
}
