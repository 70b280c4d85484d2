/*
 * Fills the Text on this object with ten random names from the NameGenerator on a linked object,
 * once, at start.
 */
using UnityEngine;
using UnityEngine.UI;
using Lexic;

public class NameGenDemo : MonoBehaviour
{
    public GameObject nameGenObject;
    private Text txt;
    private NameGenerator namegen;

    private void Start()
    {
        txt = GetComponent<Text>();
        namegen = nameGenObject.GetComponent<NameGenerator>();
        string names = "";
        for (int i = 0; i < 10; i++)
        {
            // Every name is preceded by a newline, so the text begins with an empty line.
            names = names + "\n" + namegen.GetNextRandomName();
        }
        txt.text = names;
    }

    private void Update()
    {
    }
}
