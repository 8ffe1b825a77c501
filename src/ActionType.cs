namespace Shooting
{
    /// <summary>
    /// A boss's action poses, each the frames it lasts (OnAction counts them down). Frenio's
    /// action row has five frames of six.
    /// </summary>
    public static class ActionType
    {
        public const int FrenioCircle = 30;
        public const int FrenioMove1 = 24;
        public const int FrenioCircle2 = 30;
    }
}
