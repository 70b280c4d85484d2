/*
 * Collects the coin when a Player- or Hammer-tagged collider enters its trigger: the coin is
 * destroyed, plays its optional sound and adds one coin at its position to the first GameControl
 * found.
 */
using UnityEngine;
using Assets.GetOverIt.Framework.Systems;
using UnityEngine.Events;
using DraneTro.Audio;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
public class Coin : MonoComponent<Coin>
{
	public Rigidbody body;

	public UnityEvent onPicked;

	[HideInInspector]
	public bool destroyed;
	[HideInInspector]
	public Vector3 moveOrigin;


	[Space(15)]
	[Header("Звук при сборе монеты")]
	public AudioEvent audioEvent;

	private void OnTriggerEnter(Collider other)
	{
		if(!destroyed && (other.transform.tag == "Player" || other.transform.tag == "Hammer"))
		{
			// Destroy takes effect only at the end of the frame, so this flag blocks a second
			// pickup before then.
			destroyed = true;
			Destroy(gameObject);

			if (audioEvent != null)
			{
				Audio.GetPlayer(audioEvent).Play();
			}

			FindObjectOfType<GameControl>().AddCoin(1, transform.position);
			
			if (onPicked != null)
				onPicked.Invoke();
		}
	}
}
