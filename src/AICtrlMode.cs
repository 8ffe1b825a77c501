namespace Shooting
{
    /// <summary>
    /// How the autopilot may take over the player's plane. With PressCBerilCtrl it flies while C is held.
    /// </summary>
    public enum AICtrlMode
    {
        None, PressCBerilCtrl
    }
}
