// Stand-in for Unity's UI event system (UnityEngine.EventSystems): the EventSystem component remembers which
// object is selected; the enabled one is EventSystem.current. Navigation and pointer events are not simulated.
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

        // Stand-in only (Unity has it; the project does not read it): the object last selected.
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            currentSelectedGameObject = selected;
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
