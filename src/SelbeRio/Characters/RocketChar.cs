/*
 * Player-controlled rocket. FixedUpdate reads the arrow keys and A and D and moves the transform
 * sideways within minX and maxX. addJump gives an upward push capped by jumpMaxForce, and trigger
 * and collision entries are re-raised as events with the rocket as the first argument.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace SelbeRio.Characters
{
public class RocketChar : MonoBehaviour
{
    public float minX;
    public float maxX;

    [FormerlySerializedAs("exceptioNames")]
    public string[] exceptionNames = { "Arrow" };
    public GameObject leftArrow;
    public GameObject rightArrow;
    public bool canMove = true;
    public float horizontalSpeed = 0.5f;
    public float jumpMaxForce = 500f;
    [ReadOnly]
    public Rigidbody2D body;

    private bool goLeft = false;
    private bool goRight = false;

    public event UnityAction<RocketChar, Collider2D, Collision2D> RocketCharHit;
    public event UnityAction<RocketChar, Collider2D> RocketCharTriggered;

    void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        
        if (leftArrow != null)
        {
            leftArrow.SetActive(false);
        }
        if (rightArrow != null)
        {
            rightArrow.SetActive(false);
        }
    }

    public void addJump()
    {
        // A falling body has its whole velocity zeroed, x included, so the jump starts from rest.
        if (body.velocity.y < 0)
        {
            body.velocity = Vector2.zero;
        }
        // Turns the current upward velocity into the force that would produce it in one fixed
        // step, so only the remainder up to jumpMaxForce is added. With mass 1, fixedDeltaTime
        // 0.02 and vy 4, this is 200, so 300 is added. At vy 10 it is 500, and nothing is added.
        float currentYVelocity = body.velocity.y/ Time.fixedDeltaTime * body.mass;
        if (jumpMaxForce - currentYVelocity > 0)
        {
            body.AddForce(new Vector2(0, jumpMaxForce - currentYVelocity));
        }
    }


    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (RocketCharTriggered != null) {
            RocketCharTriggered(this, collider);
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (RocketCharHit != null)
        {
            RocketCharHit(this, col.collider, col);
        }
    }


    protected virtual void FixedUpdate()
    {

        // Left and right are checked separately. Holding both calls both moves, and they cancel
        // unless a limit blocks one of them.
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A) || goLeft)
        {
            this.moveLeft();
        }
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D) || goRight)
        {
            this.moveRight();
        }
    }

    public void moveLeft()
    {
        if (!canMove)
        {
            return;
        }
        // This runs from FixedUpdate, where Time.deltaTime returns the fixed step, so
        // horizontalSpeed is in units per second.
        float amount = horizontalSpeed * Time.deltaTime;
        Vector3 poz = gameObject.transform.position;
        // A step that would cross minX is skipped entirely, so x can stop up to one step short of
        // the limit. moveRight does the same with maxX.
        if (poz.x - amount >= minX)
        {
            poz.x -= amount;
        }
        gameObject.transform.position = poz;

    }

    public void moveRight()
    {
        if (!canMove)
        {
            return;
        }
        float amount = horizontalSpeed * Time.deltaTime;
        Vector3 poz = gameObject.transform.position;
        if (poz.x + amount <= maxX)
            poz.x += amount;
        gameObject.transform.position = poz;

    }
}
}
