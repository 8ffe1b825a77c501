namespace Shooting
{
    /// <summary>
    /// State shared by every scene. The settings are read from Settings.dat (or created) the first
    /// time the game touches this class.
    /// </summary>
    public static class GlobalDataPackage
    {
        public static KeyData KClass;//本帧的按键
        public static Settings SettingData = Settings.LoadORCreate();
    }
}
