/*
 * Menu command that supplies the vacation notice texts and icon and opens a VacationNoticeDialog
 * through the base class.
 */
using ZenneNor.Forms;
using ZenneNor.Properties;
using System.Windows.Forms;

namespace ZenneNor.AddInUI
{
    public class VacationNoticeCommand : AddInCommandBase
    {
        #region Public properties

		public override string Label
		{
			get { return Resources.LabelVacationNotice; }
		}

		public override string MenuLabel
		{
			get { return Resources.MenuEntryVacationNotice; }
		}

		public override string Screentip
		{
			get { return Resources.TooltipTextVactionNotice; }
		}

        #endregion Public properties

        protected override string ImageResourceName
        {
            get { return "vacationnotice16.png"; }
        }

        #region Public Methods

		public override void Invoke(IWin32Window owner)
		{
			// Passes the owner window it receives on to ShowDialog; the mail filter and password
			// commands do not.
			this.ShowDialog( new VacationNoticeDialog(),owner );
		}
		#endregion
	}
}
