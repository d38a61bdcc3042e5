using UnityEngine;
using UnityEngine.Events;

namespace SelbeRio.Events
{
    /// <summary>
    /// Raises the mouse events that MouseEventProccessor finds for this object's collider.
    /// </summary>
    public class MouseEventSystem : MonoBehaviour
    {
        public event UnityAction<GameObject, MouseEventType> MouseEvent;

        private void Awake()
        {
            // The processor is made on first use, so each scene with mouse events gets one.
            _ = MouseEventProccessor.Instance;
        }

        public void DispatchEvent(MouseEventType type)
        {
            this.MouseEvent?.Invoke(this.gameObject, type);
        }
    }
}
