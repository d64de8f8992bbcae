namespace ZenneNor.AddInUI
{
    /// <summary>
    /// shows the personal data dialog
    /// </summary>
    public class PersonalDataCommand : AddInCommandBase
    {
        #region Overrides

        /// <summary>
        /// Returns the Label for the button
        /// </summary>
        public override string Label
        {
            get
            {
                return Properties.Resources.LabelPersonalData;
            }
        }

        /// <summary>
        /// Returns the Label for the button in the context menu
        /// </summary>
        public override string MenuLabel
        {
            get
            {
                return Properties.Resources.MenuEntryPersonalInformation;
            }
        }

        /// <summary>
        /// Returns the tooltip text for the button
        /// </summary>
        public override string Screentip
        {
            get
            {
                return Properties.Resources.TooltipTextPersonalInformation;
            }
        }

        /// <summary>
        /// Returns the resourcename of the image icon for the buttona
        /// </summary>
        protected override string ImageResourceName
        {
            get
            {
                return "personalinformation16.png";
            }
        }

        /// <summary>
        /// Opens the personal data dialog
        /// </summary>
        /// <param name="owner"></param>
        public override void Invoke(System.Windows.Forms.IWin32Window owner)
        {
            ShowDialog(new Forms.PersonalDataDialog(), owner);
        }

        #endregion
    }
}
