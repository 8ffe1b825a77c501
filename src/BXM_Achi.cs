namespace Shooting
{
    /// <summary>
    /// The game's achievements, by their Steam names.
    /// </summary>
    public enum BXM_Achi
    {
        BXM_EnterTheGame, BXM_A7, BXM_A7Defeat, BXM_B3, BXM_B7, BXM_B9, BXM_B9NM, BXM_B9Perfect
    }
}
