using UnityEngine;

//Добавлено для ПвП
public class PvPLoader : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
    {
        
    }
}
