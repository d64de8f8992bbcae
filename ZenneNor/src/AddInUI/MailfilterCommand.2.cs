namespace ZenneNor.AddInUI
{
    /// <summary>
    /// Shows the mail filter dialog
    /// </summary>
    public class MailfilterCommand : AddInCommandBase
    {

        #region Overrides

        /// <summary>
        /// Returns the Label for the button
        /// </summary>
        public override string Label
        {
            get
            {
                return Properties.Resources.LabelMailfilter;
            }
        }

        /// <summary>
        /// Returns the Label for the button in the context menu
        /// </summary>
        public override string MenuLabel
        {
            get
            {
                return Properties.Resources.MenuEntryMailFilter;
            }
        }

        /// <summary>
        /// Returns the tooltip text for the button
        /// </summary>
        public override string Screentip
        {
            get
            {
                return Properties.Resources.TooltipTextMailFilter;
            }
        }

        /// <summary>
        /// Returns the resourcename of the image icon for the buttona
        /// </summary>
        protected override string ImageResourceName
        {
            get
            {
                return "mailfilter16.png";
            }
        }

        /// <summary>
        /// Opens the mail filter dialog
        /// </summary>
        /// <param name="owner"></param>
        public override void Invoke(System.Windows.Forms.IWin32Window owner)
        {
            ShowDialog(new Forms.MailFilterDialog());
        }

        #endregion
    }
}
