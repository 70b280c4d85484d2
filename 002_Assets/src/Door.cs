/*
 * Trigger for Player-tagged colliders. It stops physical collisions between the door and any such
 * collider. When that collider also has a CharacterController, it turns the firework on once, 0.1
 * seconds later, and passes the player to the scene's GameControl.OpenDoor on every entry.
 */
using _GetOverIt.Content._Programmers.Scripts.Character;
using DraneTro.Async;
using UnityEngine;
using CharacterController = Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController;

[RequireComponent(typeof(Collider))]
public sealed class Door : MonoBehaviour
{
    public GameObject firework;
    
    private Collider _collider;
    private bool _activated = false;

    private void Awake()
    {
        _collider = GetComponent<Collider>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;

        var player = other.GetComponent<CharacterController>();
        Physics.IgnoreCollision(_collider, other);

        if (player == null)
            return;

        // _activated only guards the firework, so OpenDoor still runs on each later entry.
        if (!_activated) Timer.Delayed(0.1f, () => firework.SetActive(true));
        _activated = true;
        
        D.Log("[Door]", other.name, other);

        var game = FindObjectOfType<GameControl>();
        game.OpenDoor(player);
    }
}
