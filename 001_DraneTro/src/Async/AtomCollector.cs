using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace DraneTro.Async {
    /// <summary>
    /// Finds which atoms a getter reads directly, without depending on them (Atom.ForceUpdate).
    /// </summary>
    internal sealed class AtomCollector : AtomObserver {

        public List<AtomSignal> Read<T>(Func<T> getter) {
            var read = Collect(() => getter(), out var error);
            if(error != null) {
                ExceptionDispatchInfo.Capture(error).Throw();
            }

            return read;
        }

        public override void Invalidate() {
        }
    }
}
