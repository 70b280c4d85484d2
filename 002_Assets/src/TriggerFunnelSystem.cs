using Assets.GetOverIt.Framework.Managers.Loading.Interfaces;
using Assets.GetOverIt.Framework.Systems;
using UnityEngine;
using Zenject;
using MonoSystem = Assets.GetOverIt.Framework.Systems.MonoSystem<TriggerFunnel>;

/// <summary>
/// Adds nothing to the base system over TriggerFunnel components.
/// </summary>
public class TriggerFunnelSystem : MonoSystem
{
}
