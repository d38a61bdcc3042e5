/*
 * Flap-style character driven by a Rigidbody2D. While dead is false, the body is dynamic,
 * LateUpdate moves it right at a fixed speed and clamps its rotation, and each left click pushes
 * it up unless the click landed on an object carrying an excepted component. Because dead starts
 * true, the body stays kinematic until Init is called.
 */
using UnityEngine;
using UnityEngine.Events;
using SelbeRio.Common;

namespace SelbeRio.Characters
{
[RequireComponent(typeof(Rigidbody2D))]
public class FlappyChar : MonoBehaviour {
    /// <summary>
    /// Component names are looked up with GetComponent(string) on the clicked object; a match means
    /// the click belongs to that object, so no flap happens.
    /// </summary>
    public string[] hitExceptionScriptNames = new string[] { "GameCloseButton" };

    public float forceToAdd = 2;
    public float speed = 4f;
    public bool dead = true;

    private Rigidbody2D body;

    protected void Awake()
    {
        body = this.gameObject.GetComponent<Rigidbody2D>();
    }

   
    public void Init()
    {
        dead = false;
    }

    private bool checkHit(RaycastHit2D hit)
    {
        return hit.collider != null;
    }

    private void Update()
    {
        if (dead)
        {
            this.body.isKinematic = true;
        }
        else
        {
            this.body.isKinematic = false;
        }

        if (Input.GetMouseButtonDown(0))
        {
          
            Vector3 pozMouse = EDUCam.Instance.mousePosition;
            Ray ray = Camera.main.ScreenPointToRay(pozMouse);
            // The ray starts at the main camera and passes through the mouse position reported by
            // EDUCam. A miss, or a hit on an object without an excepted component, both lead to
            // the upward force.
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
           
            if (checkHit(hit))
            {
                foreach (var name in hitExceptionScriptNames)
                {
                    if (hit.collider.gameObject.GetComponent(name) != null)
                    {
                        return;
                    }
                }
            }
            this.body.AddForce(new Vector2(0, forceToAdd));
        }
    }

    private void LateUpdate()
    {
        if (dead)
        {
            return;
        }
        // While alive, horizontal velocity is overwritten every frame, and the vertical part from
        // gravity and flaps is kept.
        this.body.velocity = new Vector2(speed, body.velocity.y);
        this.body.rotation = Mathf.Clamp(this.body.rotation, -45f, 45f);
    }
}
}
