namespace Shooting.Planes.MyPlane
{
    /// <summary>
    /// The colour of the spark a player's shot leaves where it hits.
    /// </summary>
    public enum BulletColorType
    {
        None, Red
    }
}
