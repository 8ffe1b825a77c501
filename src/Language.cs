namespace Shooting
{
    /// <summary>
    /// Game languages. Chinese is zero, the default, and the fallback wherever EN and JP are not matched.
    /// </summary>
    public enum Language
    {
        CN, EN, JP
    }
}
