/*
 * Menu command that supplies the personal information texts and icon and opens a
 * PersonalDataDialog through the base class.
 */
using ZenneNor.Forms;
using ZenneNor.Properties;
using System.Windows.Forms;

namespace ZenneNor.AddInUI
{
    public class PersonalDataCommand : AddInCommandBase
    {
        #region Public properties

		public override string Label
		{
			get { return Resources.LabelPersonalData; }
		}

		public override string MenuLabel
		{
			get { return Resources.MenuEntryPersonalInformation; }
		}

		public override string Screentip
		{
			get { return Resources.TooltipTextPersonalInformation; }
		}
        #endregion Public properties

        protected override string ImageResourceName
        {
            get { return "personalinformation16.png"; }
        }


        #region Public Methods

        public override void Invoke(IWin32Window owner)
		{
			// Passes the owner window it receives on to ShowDialog; the mail filter and password
			// commands do not.
			this.ShowDialog( new PersonalDataDialog(),owner );
		}

		#endregion
	}
}
