/*
 * Three lock states; Locked is zero, so it is what an unset field holds.
 */
namespace Shooting
{
    public enum LockState
    {
        Locked, On, Off
    }
}
