using UnityEngine;

public class Box : MonoBehaviour {

	public GameObject boxPrefab;    //ссылка на префаб



    public int counterBox = 0;       //счетчик созданых ящиков

    /// <summary>
    /// This is static, so one request makes every Box instance spawn on its next Update.
    /// </summary>
    public static bool createBox;   //состояние параметра для старта срипта по созданию объекта

    public GameObject[] arrayBox;   //массив для захвата созданного экземпляра префаба



	// Use this for initialization
	void Start () {

        arrayBox = new GameObject[5];
		
	}
	
	// Update is called once per frame
	void Update () {

        if (createBox == true)
        {
            counterBox++;

            // Slots 0 to 4 are used in turn. On a sixth request the counter resets without
            // spawning, and createBox stays true, so the next frame refills slot 0.
            if (counterBox <= 5)
            {
                // The old box in a reused slot is destroyed, so at most five exist at once.
                if (arrayBox[counterBox - 1] != null)
                {
                    Destroy(arrayBox[counterBox - 1].gameObject);
                }

                Vector3 boxPosition = transform.position;

                // Spawns one unit above the spawner.
                Vector3 newPosition = new Vector3(boxPosition.x, boxPosition.y + 1, boxPosition.z);

                // создание экземпляра ящика 
                GameObject tempBox = Instantiate(boxPrefab, newPosition, Quaternion.identity);

                // помещение в массив
                arrayBox[counterBox - 1] = tempBox;

                createBox = false;
            }
            else
            {
                counterBox = 0;

                return;
            }

           
        }

       

		
	}
}
