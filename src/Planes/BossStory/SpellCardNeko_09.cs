namespace Shooting.Planes.BossStory
{
    /// <summary>
    /// The cat boss's spell card 9.
    /// </summary>
    public class SpellCardNeko_09 : SpellCardNeko
    {
    }
}
