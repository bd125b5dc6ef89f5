/*
 * Base user control through which modules talk, using one static registry of keyed actions shared
 * by all instances. AddSupportedAction stores a handler with its owner under a key.
 * RaiseSupportedEvent calls each handler under the key in the order they were added. Dispose
 * removes the handlers the control owns, so a disposed control gets no more calls. FullyPainted is
 * raised on every paint.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PELDEBEX.Library.FormLibrary
{
    public class BaseUserControl : UserControl
    {
        /// <summary>
        /// One registry for all modules: the actions under each key, with the control that added
        /// them.
        /// </summary>
        private static readonly Dictionary<string, List<(BaseUserControl Owner, Func<string, object, EventArgs, EventArgs> Handler)>> supportedActions =
            new Dictionary<string, List<(BaseUserControl, Func<string, object, EventArgs, EventArgs>)>>();

        public event EventHandler FullyPainted = delegate { };

        public virtual void RegisterHandlers()
        {
        }

        /// <summary>
        /// ifReplace false keeps the handlers that other instances added under the key.
        /// </summary>
        public void AddSupportedAction(string key, Func<string, object, EventArgs, EventArgs> handler,
            bool ifReplace)
        {
            // The first use of a key creates its list.
            if (!supportedActions.TryGetValue(key, out var handlers))
            {
                handlers = new List<(BaseUserControl, Func<string, object, EventArgs, EventArgs>)>();
                supportedActions.Add(key, handlers);
            }
            // A replace clears the handlers of every owner, including other instances, before
            // adding this one.
            if (ifReplace)
            {
                handlers.Clear();
            }
            handlers.Add((this, handler));
        }

        public void RaiseSupportedEvent(string key, object sender, EventArgs e)
        {
            // An unknown key does nothing, and the handlers' return values are ignored.
            if (supportedActions.TryGetValue(key, out var handlers))
            {
                foreach (var action in handlers)
                {
                    action.Handler(key, sender, e);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Raised after every paint, not only the first.
            FullyPainted(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var handlers in supportedActions.Values)
                {
                    // Keys stay in the registry even when their lists become empty.
                    handlers.RemoveAll(action => action.Owner == this);
                }
            }
            base.Dispose(disposing);
        }
    }
}
