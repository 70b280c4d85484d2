/*
 * Trigger component that reports a player entering or leaving to GameControl under its id. Each
 * entry calls OpenQuery and then fires onPicked, so onPicked fires again on every re-entry. Each
 * exit calls CloseQuery.
 */
using System;
using Assets.GetOverIt.Framework.Systems;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
public class Query : MonoComponent<Query>
{
    public GameControl gameControl;
    public Rigidbody body;
    public int id;
    public UnityEvent onPicked;

    [HideInInspector]
    public Vector3 moveOrigin;

    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player")) return;
        
        gameControl.OpenQuery(id);
        onPicked?.Invoke();
    }

    private void OnTriggerExit(Collider other)
    {
        if (!other.CompareTag("Player")) return;
        gameControl.CloseQuery(id);
    }
}
