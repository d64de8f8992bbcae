using System;
using ZenneNor.Configuration;

namespace ZenneNor.AddInUI
{
    /// <summary>
    /// Displays some important information regarding the PST files
    /// </summary>
    public class PSTInfoCommand : AddInCommandBase
    {
        #region Overrides

        /// <summary>
        /// Returns the Label for the button
        /// </summary>
        public override string Label
        {
            get
            {
                return Properties.Resources.LabelPSTInfo;
            }
        }

        /// <summary>
        /// Returns the Label for the button in the context menu
        /// </summary>
        public override string MenuLabel
        {
            get
            {
                return Properties.Resources.MenuEntryPSTInfo;
            }
        }

        /// <summary>
        /// Returns the tooltip text for the button
        /// </summary>
        public override string Screentip
        {
            get
            {
                return Properties.Resources.TooltipTextPSTInfo;
            }
        }

        /// <summary>
        /// Returns the resourcename of the image icon for the buttona
        /// </summary>
        protected override string ImageResourceName
        {
            get
            {
                return "pstinfo16.png";
            }
        }

        /// <summary>
        /// Shows the PSTInfo dialog and displays a composed mail, if any
        /// </summary>
        /// <param name="owner"></param>
        public override void Invoke(System.Windows.Forms.IWin32Window owner)
        {
            // ShowDialog is called without the owner argument, so this dialog is not explicitly
            // parented to the window passed in.
            Forms.PSTInfoDialog dialog = new Forms.PSTInfoDialog();
            ShowDialog(dialog);

            // The composed mail is shown only after the modal dialog has closed, so the dialog
            // never competes with the mail window for focus.
            if (dialog != null && dialog.ComposedMail != null)
            {
                try
                {
                    // Display(false) opens the mail non-modally, so Invoke returns while the user
                    // keeps editing it.
                    dialog.ComposedMail.Display(false);
                }
                catch (Exception ex)
                {
                    // A failure to display the mail is reported to the user but does not propagate
                    // out of the toolbar command.
                    Utils.ShowException(ex);
                }
            }
        }

        #endregion
    }
}
