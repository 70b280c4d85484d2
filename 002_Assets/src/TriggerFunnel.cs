using Assets.GetOverIt.Framework.Systems;

/// <summary>
/// A funnel trigger that TriggerFunnelSystem collects while it is enabled.
/// </summary>
public class TriggerFunnel : MonoComponent<TriggerFunnel>
{
}
