namespace ZenneNor.AddInUI
{
    /// <summary>
    /// Shows the change password dialog
    /// </summary>
    public class PasswordChangeCommand : AddInCommandBase
    {
        #region Overrides

        /// <summary>
        /// Returns the Label for the button
        /// </summary>
        public override string Label
        {
            get
            {
                return Properties.Resources.LabelPasswordChange;
            }
        }

        /// <summary>
        /// Returns the Label for the button in the context menu
        /// </summary>
        public override string MenuLabel
        {
            get
            {
                return Properties.Resources.MenuEntryEditPassword;
            }
        }

        /// <summary>
        /// Returns the tooltip text for the button
        /// </summary>
        public override string Screentip
        {
            get
            {
                return Properties.Resources.TooltipTextEditPassword;
            }
        }

        /// <summary>
        /// Returns the resourcename of the image icon for the buttona
        /// </summary>
        protected override string ImageResourceName
        {
            get
            {
                return "changepassword16.png";
            }
        }

        /// <summary>
        /// opens the password change dialog
        /// </summary>
        /// <param name="owner"></param>
        public override void Invoke(System.Windows.Forms.IWin32Window owner)
        {
            ShowDialog(new Forms.PasswordChangeDialog());
        }

        #endregion
    }
}
