// Stand-in for Unity's UI event system (UnityEngine.EventSystems): the enabled EventSystem component is
// EventSystem.current; selecting an object there does nothing. Navigation and pointer events are not simulated.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public interface ICancelHandler
    {
        void OnCancel(BaseEventData eventData);
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
        }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }
}
