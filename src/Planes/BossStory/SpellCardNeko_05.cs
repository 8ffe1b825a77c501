namespace Shooting.Planes.BossStory
{
    /// <summary>
    /// The cat boss's spell card 5.
    /// </summary>
    public class SpellCardNeko_05 : SpellCardNeko
    {
    }
}
