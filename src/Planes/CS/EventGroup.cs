using System.Collections.Generic;

namespace Shooting.Planes.CS
{
    /// <summary>
    /// The events of a bullet that belong together.
    /// </summary>
    public class EventGroup
    {
        public List<EventCS> EventList = new List<EventCS>();
    }
}
