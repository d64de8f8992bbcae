namespace ZenneNor.AddInUI
{
    /// <summary>
    /// Displays the vacations notice dialog
    /// </summary>
    public class VacationNoticeCommand : AddInCommandBase
    {

        #region Overrides

        /// <summary>
        /// Returns the Label for the button
        /// </summary>
        public override string Label
        {
            get
            {
                return Properties.Resources.LabelVacationNotice;
            }
        }

        /// <summary>
        /// Returns the Label for the button in the context menu
        /// </summary>
        public override string MenuLabel
        {
            get
            {
                return Properties.Resources.MenuEntryVacationNotice;
            }
        }

        /// <summary>
        /// Returns the tooltip text for the button
        /// </summary>
        public override string Screentip
        {
            get
            {
                return Properties.Resources.TooltipTextVactionNotice;
            }
        }

        /// <summary>
        /// Returns the resourcename of the image icon for the buttona
        /// </summary>
        protected override string ImageResourceName
        {
            get
            {
                return "vacationnotice16.png";
            }
        }

        /// <summary>
        /// Opens the vacation notice dialog
        /// </summary>
        /// <param name="owner"></param>
        public override void Invoke(System.Windows.Forms.IWin32Window owner)
        {
            ShowDialog(new Forms.VacationNoticeDialog(), owner);
        }

        #endregion
    }
}
