/*
 * Turns the object to a random angle on each axis that rotation selects, then moves it every frame
 * along axis in its own local space at speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour {
	
	public float speed = 30.0f;
    public bool gravity = false;
	
	public Vector3 rotation = Vector3.forward;
    public Vector3 axis = Vector3.forward;

    private Vector3 dir;

    // Use this for initialization
    void Start () {
        dir = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f));
        // Scale multiplies component by component, so rotation (0,0,1) turns (120,45,300) into
        // (0,0,300).
        dir.Scale(rotation);
        transform.localEulerAngles =  dir;
    }
	
	// Update is called once per frame
	void Update () {
		transform.Translate (axis * speed * Time.deltaTime, Space.Self);
	}
}
