/*
 * Stops the attached particle system and its children a set time after the object is enabled, and
 * turns off any CFX_Demo_Translate component on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour {
	public float effectDuration = 2.5f;
	private float d;

	void OnEnable()
	{
		// Resetting the countdown here restarts the timer each time the object is re-enabled, as
		// happens with pooled effects.
		d = effectDuration;
	}

	// Update is called once per frame
	void Update ()
	{
		if (d > 0.0f)
		{
			d -= Time.deltaTime;
			if (d <= 0.0f)
			{
				GetComponent<ParticleSystem>().Stop(true);

				var move = gameObject.GetComponent<CFX_Demo_Translate>();
				if (move != null) move.enabled = false;
			}
		}
		

	}
}
