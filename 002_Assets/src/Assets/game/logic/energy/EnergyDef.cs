/*
 * Holds the energy refill step length in seconds, the energy added per step, and the energy cap.
 * Each value is read from a config node, and a missing key gives 0.
 */
using OEPFramework;

namespace Assets.game.logic.energy
{
    public class EnergyDef
    {
        public int autofillStepSeconds;
        public int autofillStepEnergy;
        public int maxEnergy;

        public EnergyDef(RawNode config)
        {
            autofillStepSeconds = config.GetInt("auto_step_sec", 0);
            autofillStepEnergy = config.GetInt("auto_step_energy", 0);
            maxEnergy = config.GetInt("max_energy", 0);
        }
    }
}
