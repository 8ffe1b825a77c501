/*
 * Seven emitter modes numbered zero to six; Bullet, as zero, is the default.
 */
namespace Shooting.Planes.CS
{
    public enum EmitterMode
    {
        Bullet, StraightLaser, RadialLaser, BendLaser, Enemy,Effect,Background
    }
}
