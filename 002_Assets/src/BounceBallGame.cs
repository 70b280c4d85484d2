/*
 * Counts Hammer-tagged hits on the ball and shows score and record in a TextMesh. Touching Ground
 * or leaving PlayZone ends the round, keeps the best score as record and resets the count.
 */
using UnityEngine;

public class BounceBallGame : MonoBehaviour
{
	int score = 0;
	int record = 0;
	bool start = true;
	//Colliders
	public Collider Ground;
	public Collider PlayZone;

	//Text for result
	public TextMesh Text;

	void OnTriggerEnter(Collider collider)
	{
		if (collider == Ground)
		{
			EndGame();
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (start && collision.collider.tag == "Hammer")
		{
			score++;
			ShowResult();
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if (collider == PlayZone)
		{	
			EndGame();
		}
		else if (collider == Ground)
		{
			// Scoring resumes only after the ball has left Ground.
			start = true;
		}
	}

	void EndGame()
	{
		start = false;
		if (record < score)
		{
			record = score;
		}
		score = 0;
		ShowResult();
	}

	void ShowResult()
	{
		Text.text = "Score: " + score + "\nRecord: " + record;
	}
}
