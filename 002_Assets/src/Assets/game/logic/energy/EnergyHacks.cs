/*
 * Registers a developer-level terminal command to inspect or change energy on the EnergyLogic
 * found through Locator. With no argument it logs current energy plus time to the next step and to
 * the cap, or "full" when either is null. An argument starting with "z" spends all current energy,
 * and one starting with "m" fills to the cap.
 */
using CommandTerminal;

namespace Assets.game.logic.energy
{
    static class EnergyHacks
    {
        [RegisterCommand("profile.energy", MaxArgCount = 1, Help = "no arg: log current energy info\n+[X]: add [X] energy\n-[X]: use [X] energy\nzero: use all energy\nmax: fill max energy", PermissionLevel = CommandPermissionLevel.Dev)]
        private static void CommandEnergy(CommandArg[] args)
        {
            EnergyLogic energy = DraneTro.Unity.Locator.Resolve<EnergyLogic>();
            if (args.Length == 0)
            {
                Terminal.Log("Energy: {0}, toNext: {1}, toMax: {2}", energy.energy, energy.timeToNext?.ToString() ?? "full", energy.timeToMax?.ToString() ?? "full");
            }
            else
            {
                string arg = args[0].String;
                if (arg.StartsWith("z"))
                {
                    Terminal.Log("Use all energy");
                    energy.UseEnergy(energy.energy);
                }
                else if (arg.StartsWith("m"))
                {
                    Terminal.Log("Add max energy");
                    energy.AddMaxEnergy();
                }
                else
                {
                    // Any other argument is read as an int. A positive value adds energy, and zero
                    // or a negative value is spent as its absolute value. For example, "-5" tries
                    // to spend 5 and only logs a warning if there is not enough. "0" spends
                    // nothing and succeeds.
                    int amount = args[0].Int;
                    if (amount > 0)
                    {
                        Terminal.Log("Add {0} energy", amount);
                        energy.AddEnergy(amount);
                    }
                    else
                    {
                        amount = -amount;
                        Terminal.Log("Use {0} energy", amount);
                        if (!energy.TryUseEnergy(amount))
                        {
                            Terminal.Log(TerminalLogType.Warning, "Failed to use energy");
                        }
                    }
                }
            }
        }
    }
}
