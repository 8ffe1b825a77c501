namespace Shooting.Planes.Effect
{
    /// <summary>
    /// The clear bonus of a practice day, shown and added as every clear bonus is.
    /// </summary>
    public class ClearBonus_Touhou : ClearBonus
    {
    }
}
