/*
 * Wiring node for one tutorial step chosen by type. The Complete inlet marks the step done unless
 * the component is disabled. Bind starts a reaction only when the completed outlet has persistent
 * listeners. The reaction passes the step's completed flag to that outlet and is disposed with the
 * binding.
 */
namespace Assets.game.logic.tutorial {
	using UnityEngine;
	using UniRx;
	using Klak.Wiring;
	using DraneTro;
	using DraneTro.Unity;
	using DraneTro.Async;

	[NodeOptions(title = "Tutorial", color = NodeOptions.Color.Green)]
	[AddComponentMenu("Klak/Wiring/Game/Tutorial/Tutorial Step")]
	public class TutorialNode : BinderNodeBase {
		[SerializeField, DefinedProperty(typeof(Defines.Tutorial))] private string type;
		[SerializeField, Outlet] private BoolEvent completed;

		[Inlet]
		public void Complete() {
			if (!enabled) return;
			Locator.Resolve<Tutorial>().Get(type).Complete();
		}

		protected override void Bind(CompositeDisposable disposable) {
			var tutorial = Locator.Resolve<Tutorial>();

			if (completed.GetPersistentEventCount() > 0) Atom.RunReaction(() => completed.Invoke(tutorial.Get(type).completed)).AddTo(disposable);
		}
	}
}
