namespace Shooting.Planes.BossStory
{
    /// <summary>
    /// The cat boss's spell card 3.
    /// </summary>
    public class SpellCardNeko_03 : SpellCardNeko
    {
    }
}
