// Stand-in for Unity's UnityEvent (UnityEngine.Events): a list of listeners called in order by Invoke. The project
// binds its events in scenes and adds no listener in code, so the list stays empty here.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}
