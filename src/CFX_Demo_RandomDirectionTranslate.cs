/*
 * Picks a random movement direction once at start and moves the object along it every frame,
 * optionally adding gravity.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public float speed = 30;
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;
    public bool gravity = false;
    Vector3 dir;

    // Use this for initialization
    void Start()
    {
        dir = new Vector3(UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f)).normalized;
		// Scaling after normalizing keeps only the components selected by axis, so dir is usually
		// shorter than one unit before baseDir is added.
		dir.Scale(axis);
        dir += baseDir;
    }

    // Update is called once per frame
    void Update()
    {
		transform.Translate(dir * speed * Time.deltaTime);
		if (gravity)
		{
			transform.Translate(Physics.gravity * Time.deltaTime);
		}
    }
}
