namespace Shooting.Planes.BossStory
{
    /// <summary>
    /// The cat boss's spell card 2.
    /// </summary>
    public class SpellCardNeko_02 : SpellCardNeko
    {
    }
}
