namespace Shooting.Planes.Effect
{
    /// <summary>
    /// A particle that grows while it fades out over its LifeTime.
    /// </summary>
    public class ParticleBiger : BaseObject
    {
        public override void Init()
        {
            base.Init();
            Transparent = MaxTransparent;
            TransparentVelocity = -MaxTransparent / LifeTime;
            ScaleVelocity = 0.1f;
        }
    }
}
