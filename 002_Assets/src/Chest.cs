/*
 * Reports a Player-tagged collider entering or leaving this trigger to GameControl as OpenChest or
 * CloseChest, passing the chest id and kind; urns ignore both events. Entry also fires onPicked
 * after OpenChest, and Deactivate hides the assigned m_root object.
 */
using UnityEngine;
using Assets.GetOverIt.Framework.Systems;
using UnityEngine.Events;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
public class Chest : MonoComponent<Chest>
{
	public enum Kind
	{
		Wooden, Golden, Urn
	}

	[Space(15)]
	public GameControl gameControl;

	[SerializeField]
	public Kind cheastType = Kind.Wooden;
	public bool rotate = true;
	public Rigidbody body;
	public int id;
	public GameObject m_root;


	public UnityEvent onPicked;
	[HideInInspector]
	public Vector3 moveOrigin;

	private void OnTriggerEnter(Collider other)
	{
		if (cheastType == Kind.Urn)
            return;
		if (!other.CompareTag("Player"))
			return;
		gameControl.OpenChest(id, cheastType);
		if (onPicked != null)
			onPicked.Invoke();
	}

	private void OnTriggerExit(Collider other)
	{
		if (cheastType == Kind.Urn)
			return;
		if (!other.CompareTag("Player"))
			return;
		gameControl.CloseChest(id, cheastType);
	}
	public void Deactivate()
	{
		m_root.SetActive(false);
	}
}
