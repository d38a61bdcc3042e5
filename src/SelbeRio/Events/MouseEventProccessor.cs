/*
 * Routes mouse input to MouseEventSystem components: a single processor object polls the pointer
 * every frame and calls DispatchEvent on the component of whatever collider lies under it, which
 * passes the event to that component's listeners.
 */
using UnityEngine;

namespace SelbeRio.Events
{
    /// <summary>
    /// Each frame finds the collider under the mouse, raises CLICK on its MouseEventSystem on a
    /// press, and OVER and EXIT as the mouse enters and leaves when captureMouseMoveEvents is set.
    /// </summary>
    public class MouseEventProccessor : MonoBehaviour
    {
        private static MouseEventProccessor _instance;

        public static MouseEventProccessor Instance
        {
            get
            {
                // Unity's == reports a destroyed object as null, so if the processor is destroyed,
                // the next access builds a new one.
                if (_instance == null)
                {
                    _instance = new GameObject("MouseEventProccessor").AddComponent<MouseEventProccessor>();
                }
                return _instance;
            }
        }

        public bool captureMouseMoveEvents;

        private MouseEventSystem _over;

        private void Update()
        {
            Camera camera = Camera.main;
            if (camera == null)
            {
                return;
            }
            // A zero-length cast direction tests only the point under the cursor, so the hit is a
            // collider overlapping that point.
            Collider2D collider = Physics2D.Raycast(camera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero).collider;
            MouseEventSystem target = collider != null ? collider.GetComponent<MouseEventSystem>() : null;
            // Moving from one object to another sends EXIT to the old one before OVER to the new
            // one; moving onto empty space sends only EXIT and clears _over.
            if (this.captureMouseMoveEvents && target != this._over)
            {
                if (this._over != null)
                {
                    this._over.DispatchEvent(MouseEventType.EXIT);
                }
                this._over = target;
                if (target != null)
                {
                    target.DispatchEvent(MouseEventType.OVER);
                }
            }
            // GetMouseButtonDown is true only on the frame of the press, so holding the button
            // gives one CLICK.
            if (target != null && Input.GetMouseButtonDown(0))
            {
                target.DispatchEvent(MouseEventType.CLICK);
            }
        }
    }
}
