namespace Barrage
{
    /// <summary>
    /// The names a bullet event (Shooting.Planes.CS.EventCS) is written with.
    /// </summary>
    public class BarrageData
    {
        /// <summary>Which bullets an emitter's shots collide with.</summary>
        public enum Layer { All }
        /// <summary>NoBounus: the change is made once and left.</summary>
        public enum ChangeMode { NoBounus }
        /// <summary>Change: the property is set to the event's value.</summary>
        public enum ChangeType { Change }
        /// <summary>What the condition reads: HitEnabled is 1 while the bullet can hit.</summary>
        public enum Condition { HitEnabled }
        /// <summary>Pre: the condition holds while what it reads equals its value.</summary>
        public enum Operator { Pre }
        /// <summary>Properties an event can change: Matrial is the bullet's Material.</summary>
        public enum ElementName { Matrial }
    }
}
