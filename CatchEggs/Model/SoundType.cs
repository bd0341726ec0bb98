/*
 * Three sound kinds, numbered from zero: Collected, Missed and Change.
 */
namespace CatchEggs.Model
{
    public enum SoundType
    {
        Collected = 0,
        Missed = 1,
        Change = 2
    }
}
