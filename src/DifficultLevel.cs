namespace Shooting
{
    /// <summary>
    /// Difficulty levels. The order counts: Easy is 0 and LunaticS is 3.
    /// </summary>
    public enum DifficultLevel
    {
        Easy, Normal, Hard, LunaticS, Ultra, Extra
    }
}
