/*
 * Routes error-dialog requests through a fixed chain of handlers on the thread that created it. A
 * hidden Control is used only for its window handle: calls from other threads are sent to that
 * thread with Invoke and wait for the answer. The handler list is built once on first use, and the
 * first handler that returns a non-null result wins.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenneNor.AddInUI
{
    public class ErrorHandler : Control
    {
        /// <summary>
        /// Passed to each handler as the owner window for any dialog it shows.
        /// </summary>
        private ZenneNor.Interop.WindowWrapper outlookWindow;

        private List<IErrorHandler> _errorHandlers;
        /// <summary>
        /// Builds the handler list on first access and keeps it; the settings read during building
        /// are not consulted again.
        /// </summary>
        private List<IErrorHandler> errorHandlers
        {
            get
            {
                if (null == this._errorHandlers)
                {
                    this._errorHandlers = GetErrorHandlers();
                }
                return this._errorHandlers;
            }
        }

        public ErrorHandler(ZenneNor.Interop.WindowWrapper outlookWindow)
        {
            this.outlookWindow = outlookWindow;
            
            try
            {
                // Creating the handle here ties it to the constructing thread, which is where
                // InvokeRequired and Invoke send later calls.
                this.CreateHandle();
            }
            catch (Exception ex)
            {
                ZenneNor.Public.Tools.LogException(ex, "error forcing handle creation");
            }

            ZenneNor.Logger.Info("ErrorHandler: initialized, bound to window handle '{0}'.", this.Handle);
        }

        /// <summary>
        /// Called from any thread. On a foreign thread the same method is invoked again on the
        /// handle's thread, synchronously, and its result is returned. Otherwise each handler is
        /// tried in order; an exception counts as not handled, and null is returned when no handler
        /// answers.
        /// </summary>
        public ZenneNor.AddInCall.ErrorDialogResult HandleDialog(ZenneNor.AddInCall.ErrorDialogCall call)
        {
            if (this.InvokeRequired)
            {
                ZenneNor.Logger.Verbose("ErrorHandler: Invoke required, delegating ErrorDialogCall...");
                ZenneNor.AddInCall.ErrorDialogResult result = this.Invoke(new HandleCallback(HandleDialog), new object[] {call}) as ZenneNor.AddInCall.ErrorDialogResult;
                ZenneNor.Logger.Verbose("ErrorHandler: Delegation completed, got result '{0}'", result);
                return result;
            }

            ZenneNor.AddInCall.ErrorDialogResult possibleResult = null;
            if ((null != this.errorHandlers) && (0 < this.errorHandlers.Count))
            {
                foreach (IErrorHandler handler in this.errorHandlers)
                {
                    try
                    {
                        string name = handler.GetType().Name;
                        ZenneNor.Logger.Verbose("ErrorHandler: Trying to handle error call using '{0}'...", name);
                        possibleResult = handler.Handle(call, this.outlookWindow);
                    }
                    catch (Exception ex)
                    {
                        ZenneNor.Public.Tools.LogException(ex, "error handling error dialog call");
                    }

                    if (null != possibleResult)
                    {
                        ZenneNor.Logger.Info("ErrorHandler: Error dialog call handled successfully.");
                        return possibleResult;
                    }
                    else
                    {
                        ZenneNor.Logger.Verbose("ErrorHandler: Error dialog call not yet handled.");
                    }
                }
            }

            return null;
        }

        private delegate ZenneNor.AddInCall.ErrorDialogResult HandleCallback(ZenneNor.AddInCall.ErrorDialogCall call);

        /// <summary>
        /// Order matters: the upsync handler first unless integrity checks are disabled, then the
        /// sync issue handler if it loads without throwing, then the generic error dialog as the
        /// last resort.
        /// </summary>
        private static List<IErrorHandler> GetErrorHandlers()
        {
            List<IErrorHandler> handlers = new List<IErrorHandler>();

            if(!ZenneNor.Configuration.Settings.DisableIntegrityChecks)
            {
                handlers.Add(new ZenneNor.AddInUI.UpsyncHandler());
            }
            
            try
            {
                handlers.Add(ZenneNor.AddInUI.SyncIssueHandler.Load());
            }
            catch (Exception ex)
            {
                ZenneNor.Public.Tools.LogException(ex, "error loading sync issue handler");
            }

            handlers.Add(new ZenneNor.AddInUI.ErrorDialogHandler());
            return handlers;
        }
    }
}
