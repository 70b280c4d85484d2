/*
 * One currency display: name, amount, message, two particle callbacks and an add click.
 */
using System;

namespace Assets.game.views.currencies
{
	public interface ICurrencyModel
	{
		string name { get; }
		int amount { get; }
		string message { get; }
		Action onParticleDestroyed { get; }
		Action onParticlesStop { get; }
		void OnAddClick();
	}
}
