/*
 * Three controller kinds; PS4 is zero, so it is the default value of this enum.
 */
namespace Shooting
{
    public enum JoyStickType
    {
        PS4,
        Xbox,
        Other
    }
}
