/*
 * Player poses; NotSet is zero, so it is the default value.
 */
namespace CatchEggs.Model
{
    public enum PlayerState
    {
        NotSet = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 3,
        BottomRight = 4
    }
}
