/*
 * Spawns a jumper one unit below this object when J is pressed or the static createJumper flag is
 * set, and keeps up to five spawned jumpers in a ring of slots.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class Jumper : MonoBehaviour {
    public GameObject jumperPrefab ;
    public static bool createJumper = false;
    public GameObject[] arrayJumper;
    public int counterJumper = 0;
    // Use this for initialization
    void Start () {
        arrayJumper = new GameObject[5];
    }
	
	// Update is called once per frame
	void Update () {

        if (createJumper== true || Input.GetKeyDown(KeyCode.J))
        {
                // counterJumper 1 to 5 selects slot 0 to 4; an older jumper in that slot is
                // destroyed first.
                counterJumper++;
            if ( counterJumper <= 5)
            {
                if (arrayJumper[counterJumper-1] != null)
                {
                    Object.Destroy(arrayJumper[counterJumper - 1].gameObject);
                }

                Vector3 position = this.transform.position;
                Vector3 spawnPos = new Vector3(position.x  , position.y-1, position.z ) ;
                GameObject jumper = Instantiate(jumperPrefab, spawnPos, Quaternion.identity);
                arrayJumper[counterJumper-1] = jumper;
                createJumper = false;
            }
            else counterJumper = 0;
        }
    }
}
