// A plain stand-in for Unity's UI and event system, not Unity's: an image's colour and the pointer handlers.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1);
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unity's constructor needs an EventSystem; this one takes none.
    /// </summary>
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
