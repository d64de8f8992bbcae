/*
 * Menu command that supplies the password change texts and icon and opens a PasswordChangeDialog
 * through the base class.
 */
using ZenneNor.Forms;
using ZenneNor.Properties;
using System.Windows.Forms;

namespace ZenneNor.AddInUI
{
    public class PasswordChangeCommand : AddInCommandBase
    {
        #region Public properties

		public override string Label
		{
			get { return Resources.LabelPasswordChange; }
		}

		public override string MenuLabel
		{
			get { return Resources.MenuEntryEditPassword; }
		}

		public override string Screentip
		{
			get { return Resources.TooltipTextEditPassword; }
		}
        #endregion Public properties

        protected override string ImageResourceName
        {
            get { return "changepassword16.png"; }
        }

        #region Public Methods

		public override void Invoke(IWin32Window owner)
		{
			// Opened without an explicit owner window, unlike the personal data and vacation
			// notice commands.
			this.ShowDialog( new PasswordChangeDialog() );
		}
		#endregion
	}
}
