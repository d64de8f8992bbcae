using System;
using System.Drawing;
using System.Windows.Forms;

using ZenneNor.Properties;

namespace ZenneNor.Forms
{
	/// <summary>
	/// Dialog for changing a password.
	/// </summary>
	public class PasswordChangeDialog : OXDialogBase
	{
		#region Private Fields

		private System.ComponentModel.IContainer components = null;
		private PasswordStrengthBar pbPW;
		private System.Windows.Forms.Label lblPWStrength;
		private System.Windows.Forms.Label lblConfirmPW;
		private System.Windows.Forms.Label lblNewPW;
		private System.Windows.Forms.Label lblOldPW;
		private System.Windows.Forms.TextBox tbConfirmPW;
		private System.Windows.Forms.TextBox tbNewPW;
		private System.Windows.Forms.TextBox tbOldPW;

		#endregion

		#region Constructor / Destructor

		/// <summary>
		/// Dialog for changing a password.
		/// </summary>
		public PasswordChangeDialog()
		{
			InitializeComponent();
		}

		#endregion

		#region Event Handlers

		private void OnPasswordChangeDialogLoad(object sender, System.EventArgs e)
		{
			Cursor crsr = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			SuspendLayout();

			try
			{
				// Set dialog's Icon
				Image image = Utils.GetImage("changepassword16.png");
				if (image != null)
				{
					// GetHicon creates a new icon handle from the copy, so the Icon stays usable
					// after the bitmap is disposed.
					using (Bitmap img = new Bitmap(image))
					{
						Icon = Icon.FromHandle(img.GetHicon());
					}
				}
			}
			catch (Exception ex)
			{
				Utils.ShowException(ex, Resources.GenericErrorMessage);
				// If the icon cannot be set up, the dialog is closed instead of being shown.
				Close();
			}
			finally
			{
				ResumeLayout();
				Cursor.Current = crsr;
			}
		}

		private void OnButtonCancelClick(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void OnButtonOKClick(object sender, System.EventArgs e)
		{
			// The current password is checked against the locally stored setting, not the server,
			// before anything is sent.
			if (tbOldPW.Text != ZenneNor.Configuration.Settings.Password)
			{
				MessageBox.Show(this,
					Resources.PasswordChangeInvalidCurrent,
					this.Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk);
				return;
			}


			if (tbNewPW.Text != tbConfirmPW.Text)
			{
				MessageBox.Show(this,
					Resources.PasswordChangePasswordMismatch,
					this.Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk);
				return;
			}

			Cursor crsr = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				if (ZenreNor.Globals.OXSync != null)
				{
					Logger.Verbose("Setting new password on ox server...");

					// If this throws, none of the local credential updates below run. The catch
					// block decides whether to apply them anyway.
					Public.HttpAPI.ChangePassword(tbOldPW.Text, tbNewPW.Text);

					Logger.Info("Successfully set new password on ox server.");

					// Make sure the old ajax creds are gone and replace the password.
					// We don't bother attempting to set the credentials if this don't work.
					Public.Ajax.Settings.SessionId = null;
					Public.Ajax.Settings.Password = tbNewPW.Text;

					Logger.Verbose("About to notify OXSync interface about the password change...");

					// This also sets the new password in the local credentials store.
					ZenreNor.Globals.OXSync.SetPassword(tbNewPW.Text);

					Logger.Info("Successfully notified OXSync interface about the password change.");

					// Ensures the static settings class is up-to-date.
					ZenneNor.Configuration.Settings.Password = tbNewPW.Text;
				}
				else
				{
					// Thrown into the catch below, where the error is shown to the user and the
					// dialog stays open.
					throw new ApplicationException("Unable to change password in OXSync interface.");
				}

				#region OXSafe

				try
				{
					// A failure to store the password here is only logged. The server and local
					// credentials are already changed, so the dialog still closes with OK.
					OXSafe safe = new OXSafe(ZenneNor.Configuration.Settings.Username);
					safe.Password = tbNewPW.Text;
				}
				catch (Exception ex)
				{
					Logger.Error("[OXSafe] Error saving password after change: {0}", ex.Message);
				}
				
				#endregion

				// Success!
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				// If the server reports error PSW-0005, the change is treated
				// as successful and the new password is still set in the
				// local store, so that the Outlook client does not fail to
				// communicate with the OX server due to an incorrect password.
				if (ex.Message.Contains("PSW-0005"))
				{
					Logger.Info("Successfully set new password on ox server.");

					// Make sure the old ajax creds are gone and replace the password.
					// We don't bother attempting to set the credentials if this don't work.
					Public.Ajax.Settings.SessionId = null;
					Public.Ajax.Settings.Password = tbNewPW.Text;

					Logger.Verbose("About to notify OXSync interface about the password change...");

					// This also sets the new password in the local credentials store.
					ZenreNor.Globals.OXSync.SetPassword(tbNewPW.Text);

					Logger.Info("Successfully notified OXSync interface about the password change.");

					// Ensures the static settings class is up-to-date.
					ZenneNor.Configuration.Settings.Password = tbNewPW.Text;

					#region OXSafe

					try
					{
						OXSafe safe = new OXSafe(ZenneNor.Configuration.Settings.Username);
						safe.Password = tbNewPW.Text;
					}
					catch (Exception ox)
					{
						Logger.Error("[OXSafe] Error saving password after change: {0}", ox.Message);
					}

					#endregion

					// Success!
					DialogResult = DialogResult.OK;
					Close();
				}
				else
				{
					// For any other failure, the dialog stays open so the user can correct the
					// input or retry.
					Utils.ShowException(ex);
				}				
			}
			finally
			{
				// The cursor is restored even when the dialog has already been closed or an error
				// was shown.
				Cursor.Current = crsr;
			}
		}

		private void tbNewPW_TextChanged(object sender, System.EventArgs e)
		{
			PasswordChangeDialog.PasswordStrengthManager psm =
				PasswordChangeDialog.PasswordStrengthManager.Instance;

			int    pScore = psm.GetPasswordScore(ZenneNor.Configuration.Settings.Username, tbNewPW.Text);
			string pStrg  = psm.GetPasswordStrength(ZenneNor.Configuration.Settings.Username, tbNewPW.Text);
			Color  pColor = psm.GetPasswordColor(ZenneNor.Configuration.Settings.Username, tbNewPW.Text);

			// Show password strength
			pbPW.Value		= pScore;
			pbPW.ForeColor	= pColor;
			
			// The score for an empty password would show "Short", so the label is blanked instead
			// while the bar keeps the score of 1.
			if (tbNewPW.Text == "")
				pbPW.PasswordStrength = "";
			else
				pbPW.PasswordStrength = pStrg;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordChangeDialog));
			this.pbPW = new PasswordStrengthBar();
			this.lblPWStrength = new System.Windows.Forms.Label();
			this.lblConfirmPW = new System.Windows.Forms.Label();
			this.lblNewPW = new System.Windows.Forms.Label();
			this.lblOldPW = new System.Windows.Forms.Label();
			this.tbConfirmPW = new System.Windows.Forms.TextBox();
			this.tbNewPW = new System.Windows.Forms.TextBox();
			this.tbOldPW = new System.Windows.Forms.TextBox();
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			resources.ApplyResources(this.panelTop, "panelTop");
			// 
			// labelHorizLine
			// 
			resources.ApplyResources(this.labelHorizLine, "labelHorizLine");
			// 
			// labelHorizLine2
			// 
			resources.ApplyResources(this.labelHorizLine2, "labelHorizLine2");
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Click += new System.EventHandler(this.OnButtonCancelClick);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Click += new System.EventHandler(this.OnButtonOKClick);
			// 
			// labelHeader
			// 
			resources.ApplyResources(this.labelHeader, "labelHeader");
			// 
			// labelSubHeader
			// 
			resources.ApplyResources(this.labelSubHeader, "labelSubHeader");
			// 
			// pbPW
			// 
			resources.ApplyResources(this.pbPW, "pbPW");
			this.pbPW.Name = "pbPW";
			// 
			// lblPWStrength
			// 
			resources.ApplyResources(this.lblPWStrength, "lblPWStrength");
			this.lblPWStrength.Name = "lblPWStrength";
			// 
			// lblConfirmPW
			// 
			resources.ApplyResources(this.lblConfirmPW, "lblConfirmPW");
			this.lblConfirmPW.Name = "lblConfirmPW";
			// 
			// lblNewPW
			// 
			resources.ApplyResources(this.lblNewPW, "lblNewPW");
			this.lblNewPW.Name = "lblNewPW";
			// 
			// lblOldPW
			// 
			resources.ApplyResources(this.lblOldPW, "lblOldPW");
			this.lblOldPW.Name = "lblOldPW";
			// 
			// tbConfirmPW
			// 
			resources.ApplyResources(this.tbConfirmPW, "tbConfirmPW");
			this.tbConfirmPW.Name = "tbConfirmPW";
			this.tbConfirmPW.UseSystemPasswordChar = true;
			// 
			// tbNewPW
			// 
			resources.ApplyResources(this.tbNewPW, "tbNewPW");
			this.tbNewPW.Name = "tbNewPW";
			this.tbNewPW.UseSystemPasswordChar = true;
			this.tbNewPW.TextChanged += new System.EventHandler(this.tbNewPW_TextChanged);
			// 
			// tbOldPW
			// 
			resources.ApplyResources(this.tbOldPW, "tbOldPW");
			this.tbOldPW.Name = "tbOldPW";
			this.tbOldPW.UseSystemPasswordChar = true;
			// 
			// PasswordChangeDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.pbPW);
			this.Controls.Add(this.lblPWStrength);
			this.Controls.Add(this.lblConfirmPW);
			this.Controls.Add(this.lblNewPW);
			this.Controls.Add(this.lblOldPW);
			this.Controls.Add(this.tbConfirmPW);
			this.Controls.Add(this.tbNewPW);
			this.Controls.Add(this.tbOldPW);
			this.Name = "PasswordChangeDialog";
			this.Load += new System.EventHandler(this.OnPasswordChangeDialogLoad);
			this.Controls.SetChildIndex(this.panelTop, 0);
			this.Controls.SetChildIndex(this.labelHorizLine, 0);
			this.Controls.SetChildIndex(this.labelHorizLine2, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.tbOldPW, 0);
			this.Controls.SetChildIndex(this.tbNewPW, 0);
			this.Controls.SetChildIndex(this.tbConfirmPW, 0);
			this.Controls.SetChildIndex(this.lblOldPW, 0);
			this.Controls.SetChildIndex(this.lblNewPW, 0);
			this.Controls.SetChildIndex(this.lblConfirmPW, 0);
			this.Controls.SetChildIndex(this.lblPWStrength, 0);
			this.Controls.SetChildIndex(this.pbPW, 0);
			this.panelTop.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region PasswordStrengthMeter handling
		/// <summary>
		/// This class is used to rate the strength of a password.
		/// </summary>
		public class PasswordStrengthManager
		{
			#region Singleton implementation
			static PasswordStrengthManager instance;						// instance of singleton

			public static PasswordStrengthManager Instance
			{
				get {
						// The instance is created on first access and then reused for every
						// keystroke.
						if (instance == null) 
							instance = new PasswordStrengthManager();
					return instance;
					}
			}
			#endregion

			#region Password Strength
			/// <summary>
			/// Return the text (Short, Weak, Good, Strong) which represents the
			/// password strength
			/// </summary>
			/// <param name="username">The username</param>
			/// <param name="password">The password to check</param>
			/// <returns>The strength text</returns>
			public string GetPasswordStrength(String username, String password)
			{
				return GetStrengthText(GetPasswordScore(username, password));
			}
			#endregion

			#region Password Color
			/// <summary>
			/// Get a color corresponding with the password strength.
			/// The color is used in the progress bar control.
			/// </summary>
			/// <param name="username">The username</param>
			/// <param name="password">The password to check</param>
			/// <returns>The progressbar color</returns>
			public System.Drawing.Color GetPasswordColor(String username, String password)
			{

				int result = GetPasswordScore(username, password);
			
				// These bands match GetStrengthText: 1 is Red/Short, 2-44 Orange/Weak, 45-74
				// YellowGreen/Good, and 75 and above Green/Strong. Change both together.
				if(result == 0)
				{return Color.Red;}
				if(result <  2)
				{return Color.Red;}
				if(result < 45)
				{return Color.Orange;}
				if(result < 75)
				{return Color.YellowGreen;}

				return Color.Green;
			}

			#endregion

			#region Password Score
			/// <summary>
			/// Get a score for a chosen password.
			/// </summary>
			/// <param name="username">The username to check</param>
			/// <param name="password">The password to check</param>
			/// <returns>The score, from 1 to 100</returns>
			public int GetPasswordScore(String username, String password)
			{
				int score = 0;

				// An empty password scores 1 before any other rule runs, so the meter shows its
				// lowest "Short" state; the dialog then blanks that label itself.
				if(password.Length < 1)
				{return 1;}

				// The comparison with the username ignores case, so "Alice" against user "alice"
				// returns 2, which falls in the Orange/Weak band.
				if(password.ToLower().Equals(username.ToLower()))
				{return 2;}
			
				// Length adds 4 points per character, so a 10-character password starts at 40
				// before bonuses and penalties.
				score += password.Length * 4;
				// Each CheckRepetition pass can only shorten the string, so these four lines never
				// add to the score. They only subtract one point per character removed as a repeat
				// of length 1 to 4.
				score += CheckRepetition(1,password).Length - password.Length;
				score += CheckRepetition(2,password).Length - password.Length;
				score += CheckRepetition(3,password).Length - password.Length;
				score += CheckRepetition(4,password).Length - password.Length;

				System.Text.RegularExpressions.Regex regEx;

				regEx = new System.Text.RegularExpressions.Regex("(.*[\\d].*[\\d].*)");
				if(regEx.IsMatch(password))
				{score += 5;}

				regEx = new System.Text.RegularExpressions.Regex("(.*[\\W].*[\\W].*)");
				if(regEx.IsMatch(password))
				{score += 5;}

				regEx = new System.Text.RegularExpressions.Regex("(.*[a-z].*[A-Z].*)|(.*[A-Z].*[a-z].*)");
				if(regEx.IsMatch(password))
				{score += 10;}

				bool alpha = false, number = false;
				regEx = new System.Text.RegularExpressions.Regex(".*[a-zA-Z].*");
				alpha = regEx.IsMatch(password);
				regEx = new System.Text.RegularExpressions.Regex(".*[0-9].*");
				number = regEx.IsMatch(password);
				if(number)
				{if(alpha)
					{score += 10;}
				}
				regEx = new System.Text.RegularExpressions.Regex(".*[\\W].*");
				alpha = regEx.IsMatch(password);
				if(number)
				{if(alpha)
					{score += 10;}
				}
				regEx = new System.Text.RegularExpressions.Regex("(.*[a-zA-Z].*)");
				number = regEx.IsMatch(password);
				if(number)
				{if(alpha)
					{score += 10;}
				}



				regEx = new System.Text.RegularExpressions.Regex("[0-9]*");
				alpha = regEx.IsMatch(password);
				if(alpha || number)
				{score -= 10;}

				// Unlike the equality test above, this containment test is case sensitive.
				if(password.IndexOf(username) >= 0)
				{score -= 10;}

				// The score is clamped to 1..100, so GetStrengthText never returns the empty
				// string for a computed score.
				if(score < 1)
				{score = 1;}

				if(score > 100)
				{score = 100;}

				return score;
			}
			#endregion

			#region Check Repetition
			/// <summary>
			/// Builds a copy of str with repeated chunks removed. At position i, if the pLen
			/// characters there equal the next pLen characters, the first copy is skipped.
			/// Otherwise str[i] is kept. Example: pLen 1, "aaab" keeps only "ab", costing the score
			/// 4 - 2 = 2 points.
			/// </summary>
			private static String CheckRepetition(int pLen, String str)
			{
				String res = "";
				int repInd = 0;
				int i;
				
				for (i = 0; i < str.Length; i++)
				{ 
					
					Boolean repeated = true;
			
					for (repInd = 0; repInd < pLen && (repInd+i+pLen) < str.Length; repInd++)
					{repeated = (repeated && (str[repInd+i] == str[repInd+i+pLen]));}
					
					// The inner loop stops early when too few characters remain for a full
					// comparison. The chunk then counts as not repeated and is kept.
					if(repInd < pLen)
					{repeated = false;}
			
					if(repeated) 
					{i += pLen-1;repeated = false;}
			
					else
					{res += str[i];}                 
				}
			
				return res;
			}
			#endregion

			#region Widget Helpers
			private string GetStrengthText(int result)
			{
				// Writes the text for the indicator text label.
				// Maps from 1-100 to 4 named strengths.
				if (result == 0)
				{ return "";}

				if(result < 2)
				{ return Resources.PasswordStrengthShort;}

				if(result < 45)
				{ return Resources.PasswordStrengthWeak;}

				if(result < 75)
				{ return Resources.PasswordStrengthGood;}

				return Resources.PasswordStrengthStrong;
			}
			#endregion
		}

		#endregion
	}
}
