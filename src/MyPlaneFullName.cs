namespace Shooting
{
    /// <summary>
    /// The playable planes by full name (plane and weapon type).
    /// </summary>
    public enum MyPlaneFullName
    {
        MistyZ, Beril, AyaA
    }
}
