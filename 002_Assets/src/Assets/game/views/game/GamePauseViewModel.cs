/*
 * Plain settable holder for the backpack collection model and the four button actions that
 * GamePauseView reads.
 */
using System;
using DraneTro.Arch.View;

namespace Assets.game.views.game
{
    public class GamePauseViewModel
    {        
        public ICollectionViewModel backpack { get; set; }

        public Action onOptions { get; set; }
        public Action onResume { get; set; }
        public Action onExit { get; set; }
        public Action onReplay { get; set; }    
    }
}
