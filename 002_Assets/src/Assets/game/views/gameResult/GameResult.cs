/*
 * Result-screen model that stores the atoms and actions it is given and forwards the three button
 * handlers. All values are set only in the constructor. The view reads the atoms when it renders
 * and calls OnTake, OnDoubleTake and OnReplay from its buttons.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using System;

namespace Assets.game.views.gameResult
{
      public class GameResult : IGameResult
      {
            public IAtom<string> levelNum { get; private set; }
            public IAtom<int> stars { get; private set; }
            public IAtom<string> starsReward { get; private set; }
            public IAtom<string> doubleTakeReward { get; private set; }
            /// <summary>
            /// canDoubleTake chooses which of the view's two button roots is shown.
            /// </summary>
            public IAtom<bool> canDoubleTake { get; private set; }
            public IAtom<bool> newRecord { get; private set; }
            public IAtom<bool> showStarterPack { get; private set; }
            /// <summary>
            /// Collection model for the backpack strip, which the view assigns to its horizontal
            /// items view.
            /// </summary>
            public ICollectionViewModel backpack { get; private set; }
            public Action onTake { get; private set; }
            public Action onDoubleTake { get; private set; }
            public Action onReplay { get; private set; }

            public GameResult(IAtom<string> levelNum,
                  IAtom<int> stars,
                  IAtom<string> starsReward,
                  IAtom<string> doubleTakeReward,
                  IAtom<bool> canDoubleTake,
                  IAtom<bool> newRecord,
                  ICollectionViewModel backpack,
                  Action onTake,
                  Action onDoubleTake,
                  Action onReplay)
            {
                  this.levelNum = levelNum;
                  this.stars = stars;
                  this.starsReward = starsReward;
                  this.doubleTakeReward = doubleTakeReward;
                  this.canDoubleTake = canDoubleTake;
                  this.newRecord = newRecord;
                  this.backpack = backpack;
                  this.onTake = onTake;
                  this.onDoubleTake = onDoubleTake;
                  this.onReplay = onReplay;
            }

            public void OnDoubleTake()
            {
                  // Each handler forwards to its stored action through TryInvoke rather than
                  // through a direct call.
                  onDoubleTake.TryInvoke();
            }

            public void OnTake()
            {
                  onTake.TryInvoke();
            }

            public void OnReplay()
            {
                  onReplay.TryInvoke();
            }
      }
}
