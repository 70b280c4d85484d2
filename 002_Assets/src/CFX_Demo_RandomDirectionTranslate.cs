/*
 * Moves the object each frame along a direction chosen once in Start, plus an optional gravity
 * drift.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
	public float speed = 30.0f;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	public bool gravity = false;

	private Vector3 dir;

	void Start()
	{
		dir = new Vector3 (Random.Range (0f, 360f), Random.Range (0f, 360f), Random.Range (0f, 360f)).normalized;
		// The random components are never negative, and with the default forward axis only the z
		// component survives, so the length is usually below 1.
		dir.Scale (axis);
		dir += baseDir;
	}

	void Update()
	{
		transform.Translate (dir*speed * Time.deltaTime);
		if (gravity) {
			transform.Translate (Physics.gravity * Time.deltaTime);
		}
	}
}
