namespace Shooting
{
    /// <summary>
    /// A boss's spell card: an emitter that lasts as long as the boss's phase.
    /// </summary>
    public class BaseSpellCard : BaseBulletEmitter
    {
    }
}
