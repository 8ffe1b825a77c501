namespace Shooting.Planes.BossStory
{
    /// <summary>
    /// The cat boss's spell card 6.
    /// </summary>
    public class SpellCardNeko_06 : SpellCardNeko
    {
    }
}
