/*
 * Opens the authors screen with a header that shows only the back button, backed by a new view
 * model.
 */
using DraneTro.Unity;
using Assets.game.views.authors;
using Assets.game.logic.account;
using Assets.game.model.item;

namespace Assets.game.scenes.authors
{
	class AuthorsScene : SingleViewScene<AuthorsView, IAuthorsViewModel>
	{
		public
		AuthorsScene(
		)
		{
			SetHeader(new HeaderState{back = true, gold = false, ticket= false, settings = false});
			this.CreateView(Defines.UI.Authors, new AuthorsViewModel());
		}
	}
}
