/*
 * Adapts an Outlook Explorer or Inspector to IWin32Window by finding the top-level window with
 * Outlook's window class and the item's caption. This lets the window serve as a dialog owner.
 */
using System;
using System.Windows.Forms;

using ZenneNor;
using ZenneNor.Public;

namespace ZenneNor.Interop
{
	/// <summary>
	/// Allows to access COM-interfaces such as Outlook-Inspectors/Explorers in
	/// the same way like Windows Forms.
	/// </summary>
	public class WindowWrapper : IWin32Window
	{
		// Name of Outlook's window class.
		// The trailing '\0' is significant.
		const string CLASSNAME = "rctrl_renwnd32\0";

		/// <summary>
		/// Stays IntPtr.Zero when the lookup throws.
		/// </summary>
		IntPtr handle = IntPtr.Zero;
		
		#region Constructors

		public WindowWrapper(Microsoft.Office.Interop.Outlook.Explorer explorer)
		{
			if( explorer == null )
				throw new ArgumentNullException( "explorer" );

			LookupHandle( explorer.Caption );
		}

		public WindowWrapper(Microsoft.Office.Interop.Outlook.Inspector inspector)
		{
			if( inspector == null )
				throw new ArgumentNullException( "inspector" );

			LookupHandle( inspector.Caption );
		}

		#endregion Constructors

		#region Private methods

		void LookupHandle( string windowName ) 
		{
            try
            {
                // Uses the caption as it is at construction, so a later caption change is not
                // reflected in the stored handle. Exceptions are logged and swallowed.
                handle = User.FindWindow(CLASSNAME, windowName);
            }
            catch ( Exception ex )
            {
                Tools.LogException( ex, "Error looking up window handle" );
            }
		}

		#endregion Private methods

        #region IWin32Window Members

        public IntPtr Handle
		{
			get { return handle; }
		}

		#endregion IWin32Window Members
	}
}
