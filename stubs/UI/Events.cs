// Stand-in for the Unity engine (UnityEngine.Events, and the editor's UnityEventTools that bind the
// listeners a scene or prefab keeps): not Unity's code. Listeners bound to a component are pointed
// at the clone when their owner is instantiated, as bound listeners are.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase : IRemappable
    {
        internal sealed class Listener
        {
            internal Delegate Call;
            internal bool HasArg;
            internal object Arg;
        }

        internal readonly List<Listener> listeners = new List<Listener>();

        internal void Add(Delegate call, bool hasArg = false, object arg = null) =>
            listeners.Add(new Listener { Call = call, HasArg = hasArg, Arg = arg });

        // A listener with a bound argument, or one that takes none.
        internal static bool CallPlain(Listener l)
        {
            if (l.HasArg) ((UnityAction<string>)l.Call)((string)l.Arg);
            else if (l.Call is UnityAction action) action();
            else return false;
            return true;
        }

        object IRemappable.Remap(Dictionary<object, object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var l in listeners)
                if (l.Call.Target is Object target)
                    copy.Add(Delegate.CreateDelegate(l.Call.GetType(), Engine.Remap(target, map), l.Call.Method), l.HasArg, l.Arg);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void Invoke()
        {
            foreach (var l in listeners.ToArray()) CallPlain(l);
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (var l in listeners.ToArray())
                if (!CallPlain(l)) ((UnityAction<T0>)l.Call)(arg0);
        }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    /// <summary>Binds listeners as the inspector does, for the host's prefabs.</summary>
    public static class UnityEventTools
    {
        public static void AddVoidPersistentListener(UnityEventBase unityEvent, UnityAction call) => unityEvent.Add(call);
        public static void AddStringPersistentListener(UnityEventBase unityEvent, UnityAction<string> call, string argument) =>
            unityEvent.Add(call, true, argument);
    }
}
