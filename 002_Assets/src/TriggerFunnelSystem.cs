/*
 * Declares a MonoSystem for TriggerFunnel components, adding no members of its own.
 */
using Assets.GetOverIt.Framework.Systems;
using UnityEngine;
using MonoSystem = Assets.GetOverIt.Framework.Systems.MonoSystem<TriggerFunnel>;

public class TriggerFunnelSystem : MonoSystem
{
}
