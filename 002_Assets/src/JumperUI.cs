/*
 * Counts presses in a text label, capped at five, and sets the static Jumper.createJumper flag on
 * every call.
 */
using Assets._GetOverIt.Content._Programmers.Scripts.Character;
using UnityEngine;
using UnityEngine.UI;

public class JumperUI : MonoBehaviour
{
    public Text counter;
    int numJumper = 0;
    public void CreateJumper()
    {
        numJumper++;
        counter.text = "Jumper - " + numJumper;
        // Presses past five clamp back to 5, so the label stays "Jumper - 5 (max)".
        if (numJumper >= 5)
        {
            numJumper = 5;
            counter.text = "Jumper - " + numJumper + " (max)";
        }
        Jumper.createJumper = true;
    }
}
