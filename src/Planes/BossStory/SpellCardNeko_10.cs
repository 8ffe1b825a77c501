namespace Shooting.Planes.BossStory
{
    /// <summary>
    /// The cat boss's spell card 10.
    /// </summary>
    public class SpellCardNeko_10 : SpellCardNeko
    {
    }
}
