/*
 * Five enemy kinds numbered zero to four, with Small as the default.
 */
namespace Shooting.Planes.CS
{
    public enum EnemyType
    {
        Small, Big, Ghost, MaoYu, YYY
    }
}
