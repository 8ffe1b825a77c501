namespace Shooting
{
    /// <summary>
    /// The route of a stage with two paths; A is taken first.
    /// </summary>
    public enum RoadFlag
    {
        A, B
    }
}
