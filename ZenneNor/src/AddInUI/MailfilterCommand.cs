/*
 * Menu command that supplies the mail filter texts and icon and opens a MailFilterDialog through
 * the base class's ShowDialog.
 */
using ZenneNor.Forms;
using ZenneNor.Properties;
using System.Windows.Forms;

namespace ZenneNor.AddInUI
{
	public class MailfilterCommand : AddInCommandBase
	{
        #region Public properties

		public override string Label
		{
			get { return Resources.LabelMailfilter; }
		}

		public override string MenuLabel
		{
			get { return Resources.MenuEntryMailFilter; }
		}

		public override string Screentip
		{
			get { return Resources.TooltipTextMailFilter; }
		}

        #endregion Public properties

        protected override string ImageResourceName
        {
            get { return "mailfilter16.png"; }
        }

        #region Public Methods

		public override void Invoke(IWin32Window owner)
		{
			// No owner window is passed here, unlike the personal data and vacation notice
			// commands.
			this.ShowDialog( new MailFilterDialog() );
		}
		#endregion

	}
}
