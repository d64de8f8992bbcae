/*
 * Menu command that opens the PST information dialog and afterwards displays any mail that dialog
 * composed.
 */
using System.Windows.Forms;
using ZenneNor.Forms;
using ZenneNor.Properties;
using Microsoft.Office.Interop.Outlook;

namespace ZenneNor.AddInUI
{
    public class PSTInfoCommand : AddInCommandBase
    {
        #region Public properties

		public override string Label
		{
			get { return Resources.LabelPSTInfo; }
		}

		public override string MenuLabel
		{
			get { return Resources.MenuEntryPSTInfo; }
		}

		public override string Screentip
		{
			get { return Resources.TooltipTextPSTInfo; }
		}

        #endregion Public properties

        protected override string ImageResourceName
        {
            // Always the 16-pixel image, unlike OptionsCommand, which picks one by Outlook
            // version.
            get { return "pstinfo16.png"; }
        }

        #region Public Methods

		public override void Invoke(IWin32Window owner)
		{
            PSTInfoDialog _PSTInfoDialog = new PSTInfoDialog();
			ShowDialog( _PSTInfoDialog );

            if (_PSTInfoDialog != null)
			{
                if (_PSTInfoDialog.ComposedMail != null)
                {
                    try
                    {
                        // The mail is displayed non-modally after ShowDialog returns. Failures are
                        // reported through Utils.ShowException instead of propagating.
                        _PSTInfoDialog.ComposedMail.Display(false);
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
