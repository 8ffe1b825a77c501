/// <summary>
/// What a leaderboard service is doing with the board: reading it or writing to it.
/// </summary>
public enum LBOperate
{
    Download, Upload
}
