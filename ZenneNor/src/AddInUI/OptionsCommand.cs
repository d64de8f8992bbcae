/*
 * Menu command for the options dialog that, once ShowDialog returns, displays any mail the dialog
 * composed.
 */
using ZenneNor.Forms;
using ZenneNor.Properties;
using System.Windows.Forms;
using ZenneNor;
using Microsoft.Office.Interop.Outlook;
using ZenneNor.Configuration;
using System;

namespace ZenneNor.AddInUI
{
	public class OptionsCommand : AddInCommandBase
	{
        #region Public properties

		public override string Label
		{
			get { return Resources.LabelOptions; }
		}

		public override string MenuLabel
		{
			get { return Resources.MenuEntryOptions; }
		}

		public override string Screentip
		{
            get 
            {
                // When the command is disabled, the tooltip says the add-in is deactivated and
                // names the product, instead of describing the settings.
                return ( Enabled ) ? Resources.TooltipTextSettings : string.Format( Resources.ToolTiptextAddinDeactivated, Settings.ProductName ); 
            }
		}
       
        #endregion Public properties



        protected override string ImageResourceName
        {
            // Outlook major version 14 or later gets the 32-pixel image; an unknown version falls
            // back to 16 pixels.
            get { return (ZenreNor.Globals.OutlookVersion != null && 14 <= ZenreNor.Globals.OutlookVersion.Major) ? "options32.png" : "options16.png"; }
        }

        #region Public Methods

		public override void Invoke(IWin32Window owner)
		{
            OptionsDialog _OptionsDialog = new OptionsDialog();
			ShowDialog( _OptionsDialog );

            if (_OptionsDialog != null)
			{
                if (_OptionsDialog.ComposedMail != null)
                {
                    try
                    {
                        // Display(false) opens the composed mail without blocking. Any failure is
                        // shown to the user rather than thrown back to the menu.
                        _OptionsDialog.ComposedMail.Display(false);
                    }
                    catch (System.Exception e)
                    {
                        Utils.ShowException(e);
                    }
                }
			}
		}
		#endregion
	}
}
