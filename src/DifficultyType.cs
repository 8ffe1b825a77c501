namespace Shooting
{
    /// <summary>
    /// The difficulty levels under the names some spell cards use; Lunatic is LunaticS.
    /// </summary>
    public static class DifficultyType
    {
        public const DifficultLevel Easy = DifficultLevel.Easy;
        public const DifficultLevel Normal = DifficultLevel.Normal;
        public const DifficultLevel Hard = DifficultLevel.Hard;
        public const DifficultLevel Lunatic = DifficultLevel.LunaticS;
    }
}
