namespace Shooting.Planes.BossStory
{
    /// <summary>
    /// The cat boss's spell card 4.
    /// </summary>
    public class SpellCardNeko_04 : SpellCardNeko
    {
    }
}
