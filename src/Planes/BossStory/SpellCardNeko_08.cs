namespace Shooting.Planes.BossStory
{
    /// <summary>
    /// The cat boss's spell card 8.
    /// </summary>
    public class SpellCardNeko_08 : SpellCardNeko
    {
    }
}
