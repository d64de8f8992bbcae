/*
 * Provides the fallback handler that answers an error call with a modal dialog, and a process-wide
 * store of handled error calls with their results. HandledErrors is a single instance built by the
 * static constructor; its store keeps at most 100 entries and removes one before each add once
 * full. Writers and the copying reader lock on the same dictionary, and Get returns a separate
 * copy, so callers never enumerate the live store.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenneNor.AddInUI
{
    /// <summary>
    /// Shows the error dialog for any call, so placed last in a chain it answers whatever the
    /// earlier handlers left.
    /// </summary>
    public class ErrorDialogHandler : IErrorHandler
    {
        private ZenneNor.AddInCall.ErrorDialogResult ShowDialog(ZenneNor.AddInCall.ErrorDialogCall call, IWin32Window owner)
        {
            ZenneNor.Forms.ErrorDialog dialog = new ZenneNor.Forms.ErrorDialog(call);
            ZenneNor.Logger.Verbose("Error dialog created successfully.");
            ZenneNor.Logger.Verbose("About to show modal error dialog, parent handle is {0}", (null == owner ? IntPtr.Zero : owner.Handle));
            // Blocks until the user closes the dialog; the chosen action and delay are read from
            // it afterwards.
            dialog.ShowDialog(owner);
            ZenneNor.Logger.Verbose("Error dialog closed, returning error action '{0}'", dialog.Action);
            return new ZenneNor.AddInCall.ErrorDialogResult(dialog.Action, dialog.Delay);
        }

        /// <summary>
        /// Returns a new result whenever the dialog shows and closes without throwing.
        /// </summary>
        public ZenneNor.AddInCall.ErrorDialogResult Handle(ZenneNor.AddInCall.ErrorDialogCall call, IWin32Window owner)
        {
            return ShowDialog(call, owner);
        }

        public bool LimitToOutlook
        {
            get { return false; }
        }
    }

    /// <summary>
    /// Shared record of error calls already answered, keyed by the call object.
    /// </summary>
    public class HandledErrors
    {
        /// <summary>
        /// Upper bound on stored entries; at this count the next add first removes one.
        /// </summary>
        private const int CAPACITY = 100;

        private System.Collections.Generic.Dictionary<ZenneNor.AddInCall.ErrorDialogCall, ZenneNor.AddInCall.ErrorDialogResult> handledErrors = new Dictionary<ZenneNor.AddInCall.ErrorDialogCall, ZenneNor.AddInCall.ErrorDialogResult>();

        private HandledErrors() {}

        public static int Count
        {
            get
            {
                return HandledErrors.instance.GetCount();
            }
        }

        /// <summary>
        /// Returns a copy taken under the lock, so the caller may enumerate or change it freely.
        /// </summary>
        public static Dictionary<ZenneNor.AddInCall.ErrorDialogCall, ZenneNor.AddInCall.ErrorDialogResult> Get()
        {
            return HandledErrors.instance.GetHandledErrors();
        }

        /// <summary>
        /// Adds under the dictionary's lock; the same call twice makes Dictionary.Add throw.
        /// </summary>
        public static void Add(ZenneNor.AddInCall.ErrorDialogCall call, ZenneNor.AddInCall.ErrorDialogResult result)
        {
            lock (HandledErrors.instance.handledErrors)
            {
                HandledErrors.instance.AddHandledError(call, result);
            }
        }

        private int GetCount()
        {
            return this.handledErrors.Count;
        }

        private void AddHandledError(ZenneNor.AddInCall.ErrorDialogCall call, ZenneNor.AddInCall.ErrorDialogResult result)
        {
            // Removes the first entry the enumeration yields; Dictionary gives no guaranteed
            // order, so this is not necessarily the oldest.
            if (HandledErrors.CAPACITY <= this.handledErrors.Count)
            {
                try
                {
                    KeyValuePair<ZenneNor.AddInCall.ErrorDialogCall, ZenneNor.AddInCall.ErrorDialogResult> candidate = new KeyValuePair<ZenneNor.AddInCall.ErrorDialogCall, ZenneNor.AddInCall.ErrorDialogResult>();
                    foreach (KeyValuePair<ZenneNor.AddInCall.ErrorDialogCall, ZenneNor.AddInCall.ErrorDialogResult> entry in this.handledErrors)
                    {
                        candidate = entry;
                        break;
                    }

                    // A default pair has a null key; the check skips removal if nothing was
                    // enumerated.
                    if (null != candidate.Key)
                    {
                        this.handledErrors.Remove(candidate.Key);
                    }
                }
                catch (Exception ex)
                {
                    ZenneNor.Public.Tools.LogException(ex, "error removing keyvalue pair");
                }
            }

            // Add throws when the same call is already present. The caller holds the same lock
            // that GetHandledErrors takes.
            this.handledErrors.Add(call, result);
        }

        /// <summary>
        /// Copies every pair into a new dictionary sized to the current count while holding the
        /// lock.
        /// </summary>
        private Dictionary<ZenneNor.AddInCall.ErrorDialogCall, ZenneNor.AddInCall.ErrorDialogResult> GetHandledErrors()
        {
            lock (this.handledErrors)
            {
                Dictionary<ZenneNor.AddInCall.ErrorDialogCall, ZenneNor.AddInCall.ErrorDialogResult> errors = new Dictionary<ZenneNor.AddInCall.ErrorDialogCall, ZenneNor.AddInCall.ErrorDialogResult>(this.handledErrors.Count);
                foreach (KeyValuePair<ZenneNor.AddInCall.ErrorDialogCall, ZenneNor.AddInCall.ErrorDialogResult> pair in this.handledErrors)
                {
                    errors.Add(pair.Key, pair.Value);
                }

                return errors;
            }
        }

        /// <summary>
        /// Single instance created by the static constructor before any static member is used.
        /// </summary>
        private static readonly HandledErrors instance;
        static HandledErrors()
        {
            HandledErrors.instance = new HandledErrors();
        }
    }
}
