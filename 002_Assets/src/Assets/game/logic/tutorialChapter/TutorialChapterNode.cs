/*
 * Reports tutorial progress, taken from the first chapter of the levels repo, to Klak wiring
 * outlets. Bind resolves TutorialChapterLogic. For each outlet that has persistent listeners, it
 * runs a reaction that invokes the outlet with the current value and adds that reaction to the
 * given disposable. The logic counts a level as completed when the account has data for the
 * level's key. Both counts are computed through Atom.Of, using the fields kept beside each
 * property.
 */
using System;
using System.Linq;
using DraneTro.Async;
using DraneTro.Unity;
using Klak.Wiring;
using Assets.game.logic.levelsRepo;
using Assets.game.model.levels;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using UniRx;

namespace Assets.game.logic.tutorialChapter {
	[NodeOptions(
		title = "Tutorial (Chapter)",
		color = NodeOptions.Color.Blue
	), AddComponentMenu("Klak/Wiring/Game/Tutorial/Tutorial (First chapter)")]
	public class TutorialChapterNode : BinderNodeBase {
		[SerializeField, Outlet] Klak.Wiring.BoolEvent completed;
		[SerializeField, Outlet] Klak.Wiring.IntEvent completedLevels;
		[SerializeField, Outlet] Klak.Wiring.IntEvent totalLevels;

		protected override void Bind(CompositeDisposable disposable) {
			var logic = Locator.Resolve<TutorialChapterLogic>();
			// Outlets with no persistent listeners get no reaction.
			if (completed.GetPersistentEventCount() > 0) Atom.RunReaction(() => completed.Invoke(logic.isCompleted)).AddTo(disposable);
			if (completedLevels.GetPersistentEventCount() > 0) Atom.RunReaction(() => completedLevels.Invoke(logic.completedLevels)).AddTo(disposable);
			if (totalLevels.GetPersistentEventCount() > 0) Atom.RunReaction(() => totalLevels.Invoke(logic.totalLevels)).AddTo(disposable);
		}
	}

	public class TutorialChapterLogic {
		readonly LevelsRepo m_levelsRepo;
		readonly account.IAccount m_account;

		public TutorialChapterLogic(LevelsRepo levelsRepo, account.IAccount account) {
			m_levelsRepo = levelsRepo;
			m_account = account;
		}

		ChapterDef tutorialChapter {
			get { return m_levelsRepo.GetChapters()[0]; }
		}

		IAtom<int> m_totalLevelsMem;
		public int totalLevels {
			get {
				return Atom.Of(ref m_totalLevelsMem, () => tutorialChapter.levels.Length);
			}
		}

		IAtom<int> m_completedLevelsMem;
		public int completedLevels {
			get {
				// A level counts only when GetDataForLevel returns non-null for its key.
				return Atom.Of(ref m_completedLevelsMem, () => tutorialChapter.levels.Count(lvl => m_account.GetDataForLevel(lvl.key) != null));
			}
		}

		public bool isCompleted {
			// With 5 levels that all have account data, the result is true. An empty first chapter
			// gives 0 == 0, which is also true.
			get { return totalLevels == completedLevels; }
		}
	}
}
