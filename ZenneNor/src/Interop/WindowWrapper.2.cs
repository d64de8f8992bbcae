using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using ZenneNor.Interop;
using ZenneNor.Public;

namespace ZenneNor.Interop
{
    /// <summary>
    /// is used to preinitialize dialog to owning main window
    /// </summary>
    /// <remarks>
    /// several samples are found availible on the net mostly based on the following article from MSDN:
    /// http://msdn.microsoft.com/de-de/library/system.windows.forms.iwin32window.handle(VS.80).aspx
    /// </remarks>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        #region Construction / Initialiation

        /// <summary>
        /// Initializes a new instance of the WindowWrapper class.
        /// </summary>
        /// <remarks></remarks>
        public WindowWrapper(Explorer explorer)
        {
            if (explorer == null)
            {
                throw new ArgumentNullException("explorer");
            }
            // The handle is looked up by window caption, so a different window with the same class
            // and caption could be found instead.
            LookupHandle(explorer.Caption);
        }

        /// <summary>
        /// Initializes a new instance of the WindowWrapper class.
        /// </summary>
        /// <remarks></remarks>
        public WindowWrapper(Inspector inspector)
        {
            if (inspector == null)
            {
                throw new ArgumentNullException("inspector");
            }
            LookupHandle(inspector.Caption);
        }

        private void LookupHandle(string windowName)
        {
            try
            {
                // If no window is found, Handle stays IntPtr.Zero; an exception also leaves it at
                // zero.
                handle = User.FindWindow(CLASSNAME, windowName);
            }
            catch(System.Exception ex)
            {
                Tools.LogException(ex, "Error looking up window handle");
            }
        }
        #endregion

        #region IWin32Window Members

        /// <summary>
        /// Returns the handle of the outlook main window
        /// </summary>
        public IntPtr Handle
        {
            get { return handle; }
        }
        #endregion

        #region Fields & Constants

        private IntPtr handle = IntPtr.Zero;

        /// <summary>
        /// Outlook main window class name (Outlook 2010)
        /// </summary>
        private const string CLASSNAME = "rctrl_renwnd32\0";
        #endregion
    }
}
