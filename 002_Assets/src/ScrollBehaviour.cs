using UnityEngine;

/// <summary>
/// Script for the demo to scroll simulating a play area
/// </summary>
public class ScrollBehaviour : MonoBehaviour 
{
	
	public int materialIndex = 0;
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public string textureName = "_MainTex";
	
	Vector2 uvOffset = Vector2.zero;
	
	void LateUpdate() 
	{
		// The offset keeps growing even while the renderer is off, so scrolling picks up from the
		// elapsed time.
		uvOffset += ( uvAnimationRate * Time.deltaTime );
		if( GetComponent<Renderer>().enabled )
		{
			GetComponent<Renderer>().materials[ materialIndex ].SetTextureOffset( textureName, uvOffset );
		}
	}
}
