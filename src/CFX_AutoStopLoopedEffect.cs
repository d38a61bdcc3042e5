/*
 * Counts down effectDuration from each enable, then stops the particle system and its children and
 * disables any CFX_Demo_Translate.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]

public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;
    float t;

    void OnEnable()
    {
		t = effectDuration;
    }

    // Update is called once per frame
    void Update()
    {
		// A duration of zero or less never stops the effect, and after firing the check stays off
		// until the next enable.
		if (t > 0)
		{
			t -= Time.deltaTime;
			if (t <= 0)
			{
				GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_Translate translate = gameObject.GetComponent<CFX_Demo_Translate>();
				if (translate != null)
				{
					translate.enabled = false;
				}
			}
		}
    }
}
