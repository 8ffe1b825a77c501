namespace Shooting
{
    /// <summary>
    /// A sight with no hits: it lasts until its LifeTime, or until it has faded or shrunk away.
    /// </summary>
    public class BaseEffect : BaseObject
    {
        /// <summary>Drawn on the background layer.</summary>
        public bool AsBackground;

        public override bool OutBoundary()
        {
            return base.OutBoundary() || (Transparent <= 0 && TransparentVelocity < 0) || (Scale <= 0 && ScaleVelocity < 0);
        }
    }
}
