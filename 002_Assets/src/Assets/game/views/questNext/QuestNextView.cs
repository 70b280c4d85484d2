/*
 * Shows the next quest: Render copies the description and number atoms of a plain settable model
 * into two text fields.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;

namespace Assets.game.views.questNext
{
      public class QuestNextView : UIAnimatedView<QuestNextViewModel>
      {
            [NotNull]
            public TMP_Text m_questDesc;
            [NotNull]
            public TMP_Text m_questNumber;

            protected override void Render()
            {
                  base.Render();
                  m_questDesc.text = model.questDesc.value;
                  m_questNumber.text = model.questNumber.value;
            }
      }

      /// <summary>
      /// Both atoms must be assigned before the view renders, because Render reads their value
      /// directly.
      /// </summary>
      public class QuestNextViewModel
      {
            public IAtom<string> questDesc { get; set; }
            public IAtom<string> questNumber { get; set; }
      }
}
