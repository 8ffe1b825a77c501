namespace Shooting
{
    /// <summary>
    /// A spell card to be survived: it ends when the boss's phase times out.
    /// </summary>
    public class BaseTimeSC : BaseSpellCard
    {
    }
}
