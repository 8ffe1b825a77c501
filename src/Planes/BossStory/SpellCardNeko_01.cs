namespace Shooting.Planes.BossStory
{
    /// <summary>
    /// The cat boss's spell card 1.
    /// </summary>
    public class SpellCardNeko_01 : SpellCardNeko
    {
    }
}
