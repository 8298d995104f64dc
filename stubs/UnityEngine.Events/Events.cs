// Stand-in for Unity's UnityEvent (UnityEngine.Events): the project binds its events in scenes and adds no listener
// in code, so Invoke has no one to call here.
namespace UnityEngine.Events
{
    public class UnityEvent
    {
        public void Invoke()
        {
        }
    }
}
