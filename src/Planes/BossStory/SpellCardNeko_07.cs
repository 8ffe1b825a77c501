namespace Shooting.Planes.BossStory
{
    /// <summary>
    /// The cat boss's spell card 7.
    /// </summary>
    public class SpellCardNeko_07 : SpellCardNeko
    {
    }
}
