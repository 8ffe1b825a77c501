/// <summary>
/// Which board of the clear ranking a service is working on.
/// </summary>
public enum LBEntries
{
    ClearScore, ClearTime
}
