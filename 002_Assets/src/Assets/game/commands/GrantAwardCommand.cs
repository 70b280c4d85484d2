/*
 * Grants an award to the account. For gold awards, it also raises the quest system's gold property
 * by the award amount, either directly or wrapped in a Future.
 */
using Assets.game.logic.account;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Logging;
using DraneTro.Quests;
using DraneTro.Unity;

namespace Assets.game.commands {
  public sealed class GrantAwardCommand {
    private readonly AwardDef m_award;
    /// <summary>
    /// Resolved from Locator when the command is constructed, so QuestSystem and IAccount must be
    /// registered before any command is created.
    /// </summary>
    private readonly QuestSystem m_questSystem = Locator.Resolve<QuestSystem>();
    private readonly IAccount m_account = Locator.Resolve<IAccount>();
    private static readonly ILog m_log = LogManager.GetLogger<GrantAwardCommand>();

    public GrantAwardCommand(AwardDef award) {
      m_award = award;
    }

    public void ExecuteImmediate() {
      m_account.AddAward(m_award);

      switch (m_award.type) {
        case AwardType.Gold:
          m_questSystem.IncrementProperty(QuestDefines.Properties.Gold, m_award.amount);
          break;
        default:
          break;
      }

      m_log.DebugFormat("Completed, award={0}", m_award);
    }

    public Future Execute() {
      return Future.Run(() => {
        ExecuteImmediate();
      });
    }
  }
}
