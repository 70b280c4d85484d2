/*
 * Base for objects that are dropped once: the first Drop sets the flag, runs OnDrop, then fires
 * and clears the dropping event, and later calls do nothing.
 */
using System;

namespace DraneTro.Unity {
    public abstract class DroppableBase : IDroppable {

        public event Action dropping;

        public bool dropped {
            get {
                return m_dropped;
            }
        }

        public void Drop() {
            if(m_dropped) {
                return;
            }

            m_dropped = true;

            OnDrop();
            
            if(dropping != null) {
                dropping();
            }

            dropping = null;
        }

        protected virtual void OnDrop() {
        }

        private bool m_dropped;
    }
}
