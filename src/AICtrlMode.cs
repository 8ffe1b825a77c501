namespace Shooting
{
    /// <summary>
    /// How the autopilot may take over the player's plane: with PressCBerilCtrl, the one mode,
    /// Beril flies it while C is held.
    /// </summary>
    public enum AICtrlMode
    {
        PressCBerilCtrl
    }
}
