namespace CatchEggs.Model
{
    /// <summary>
    /// Stages One to Five count down a chute; the negative values mark eggs that are off the path.
    /// </summary>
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

    /// <summary>
    /// Values match PlayerState, so a player position equals the chute with the same number.
    /// </summary>
    public enum EggType
    {
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 3,
        BottomRight = 4
    }

    public class Egg
    {
        public EggState State {get; set;}
        public EggType Type { get; set; }
    }
}
