/*
 * Declares the contracts for app navigation and shared UI services. IAppRouter opens screens,
 * popups and alerts, and most of its calls return a Future. Alert resolves to the pressed
 * AlertButton, InputAlert to a string and OpenRateUs to a nullable int. IAppScene adds Back to the
 * library IScene, and RouteBack takes such a scene. IAppContext shows toasts, updates or freezes
 * currency amounts, sets which header parts are visible and dispatches ICommand objects through
 * ExecuteCommand.
 */
using DraneTro.Async;
using DraneTro.Unity;
using Assets.game.model.levels;
using Assets.game.model.shared.award;
using Assets.game.views.game;

namespace Assets.game
{
	internal interface IAppRouter
	{
		bool RouteBack(IAppScene scene);
		Future OpenGrab(string title, AwardDef awardDef, bool overlay = true);
		Future<AlertButton> Alert(string title, string message, bool cancellable, string positive = null, string negative = null, AlertMode alertMode = AlertMode.Default);
		Future<string> InputAlert(string title, string message, string subMessage, string input, string positive = null, string negative = null);
		Future NameInputAlert();
    Future OpenChooseGameControl();
    void OpenNoEnergy();
		Future ShowQuestCompleted();
		Future ShowQuestNext();
		void OpenAuthors();
		void OpenSettings();
		Future OpenStore();
		Future OpenSets();
		Future OpenCollection();
		Future OpenRoulette();
		Future OpenHome();
		/// <summary>
		/// The Obsolete attribute has its error flag set to true, so any call to this member stops
		/// compilation; OpenLevelsMap below is marked the same way.
		/// </summary>
		[System.Obsolete("Level info is obsolete",true)]
		void OpenLevelInfo(LevelInfoBundle bundle);
		Future OpenPlayground(SingleGameBundle bundle);
		void OpenGameResult(GameResultBundle bundle);
		Future OpenStarterpack();
		Future<int?> OpenRateUs();
		Future OpenWeekBonus();
		[System.Obsolete("Levels map is obsolete",true)]
		Future OpenLevelsMap();
		void OpenPvpLock();
		Future OpenPvpChooseMode();
		void OpenPvpGameResult(PvpGameResultBundle bundle);
		Future OpenPvpPlayground(PvpGameBundle bundle);
		Future OpenPvpGame(PvpGameBundle bundle);
    Future OpenFacebookPromo();
	}

	internal interface IAppScene : IScene
	{
    void Back();
	}

	public interface IAppContext
  {
		void Toast(string message);
    void SimulateCurrency(
			string item,
			int amount,
			UnityEngine.Vector2 position,
			views.currencies.CurrencyPositionType type = views.currencies.CurrencyPositionType.Legacy
		);
		void UpdateAmounts();
		void FreezeAmounts();
		void MainMenuScroll(int? index);
		void SetHeaderEnabled(bool back, bool gold, bool ticket, bool energy, bool settings, bool footer);
		Future ExecuteCommand(ICommand command);
		Future<TResult> ExecuteCommand<TResult>(ICommand<TResult> command);
	}
}
