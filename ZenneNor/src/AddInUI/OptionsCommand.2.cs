using System;
using ZenneNor;
using ZenneNor.Configuration;
using ZenneNor.Forms;

namespace ZenneNor.AddInUI
{
    /// <summary>
    /// displays the options dialog
    /// </summary>
    public class OptionsCommand : AddInCommandBase
    {
        #region Overrides

        /// <summary>
        /// Returns the Label for the button
        /// </summary>
        public override string Label
        {
            get
            {
                return Properties.Resources.LabelOptions;
            }
        }

        /// <summary>
        /// Returns the Label for the button in the context menu
        /// </summary>
        public override string MenuLabel
        {
            get
            {
                return Properties.Resources.MenuEntryOptions;
            }
        }

        /// <summary>
        /// Returns the tooltip text for the button
        /// </summary>
        public override string Screentip
        {
            get
            {
                return (base.Enabled) ? Properties.Resources.TooltipTextSettings
                                      : string.Format(Properties.Resources.ToolTiptextAddinDeactivated, Settings.ProductName);
            }
        }

        /// <summary>
        /// Returns the resourcename of the image icon for the buttona
        /// </summary>
        protected override string ImageResourceName
        {
            get
            {
                if (ZenreNor.Globals.OutlookVersion != null && 14 <= ZenreNor.Globals.OutlookVersion.Major)
                {
                    return "options32.png";
                }
                return "options16.png";
            }
        }
        /// <summary>
        /// Opens the options dialog
        /// </summary>
        /// <param name="owner"></param>
        public override void Invoke(System.Windows.Forms.IWin32Window owner)
        {
            OptionsDialog dialog = new ZenneNor.Forms.OptionsDialog();
            
            ShowDialog(dialog);

            if (dialog != null && dialog.ComposedMail != null)
            {
                try
                {
                    dialog.ComposedMail.Display(false);
                }
                catch (Exception ex)
                {
                    Utils.ShowException(ex);
                }

            }
        }

        #endregion
    }
}
