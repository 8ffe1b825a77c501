namespace Shooting
{
    /// <summary>
    /// Kinds of enemy bullet ObjectManager.Generate_Bullet makes.
    /// </summary>
    public enum BulletType
    {
        Bullet_Touhou_01, FireBall, ThunderBall
    }
}
