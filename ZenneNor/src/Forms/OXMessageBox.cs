/*
 * Shows a custom message dialog. The static ShowDialog overloads fill in the message, caption,
 * buttons and icon through property setters, and those setters relabel the three buttons and pick
 * a system icon at once. Every instance Show or ShowDialog runs Init before the base call. Init
 * places the form inside the owner's bottom-right corner, or centres it, and starts the fade-in. A
 * click maps the button's label back to a DialogResult and closes the form. The parent window
 * handle is resolved lazily and used by Init, its log line and the tick handler, which keeps the
 * box at the corner and minimizes it along with the owner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenneNor.Interop;
using ZenneNor.Public;
using ZenneNor.AddInCall;

namespace ZenneNor.Forms {
	/// <summary>
	/// Message box with its own buttons, optional fade-in, and placement at the owner's
	/// bottom-right corner.
	/// </summary>
	public class OXMessageBox : System.Windows.Forms.Form {
		/// <summary>
		/// Init reads this when the box is shown, so FadeIn must be set false before Show or
		/// ShowDialog to skip the fade.
		/// </summary>
		private bool fadeIn = true;
		protected internal System.Windows.Forms.Button button2;
		protected internal System.Windows.Forms.Button button1;
		protected internal System.Windows.Forms.Button button3;
		protected internal System.Windows.Forms.Label labelMessage;
		protected internal System.Windows.Forms.PictureBox pictureBoxIcon;
		protected internal System.Windows.Forms.Timer fadeInTimer;
		protected internal System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.MessageBoxIcon icon;
		private System.Windows.Forms.MessageBoxButtons buttons;
		private System.Windows.Forms.Timer tickTimer;
		/// <summary>
		/// Backing field for parentHandle; zero means no parent has been found yet, so the getter
		/// searches again.
		/// </summary>
		private IntPtr _parentHandle = IntPtr.Zero;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Each static overload fills in the missing arguments (no caption, the OK button, no icon)
		/// and passes on to one of the two five-argument overloads.
		/// </summary>
		public static System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner, string text) {
			return ShowDialog(owner, text, null);
		}

		public static System.Windows.Forms.DialogResult ShowDialog(string text) {
			return ShowDialog(text, null);
		}

		public static System.Windows.Forms.DialogResult ShowDialog(string text, string caption) {
			return ShowDialog(text, caption, System.Windows.Forms.MessageBoxButtons.OK);
		}

		public static System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner, string text, string caption) {
			return ShowDialog(owner, text, caption, System.Windows.Forms.MessageBoxButtons.OK);
		}

		public static System.Windows.Forms.DialogResult ShowDialog(string text, string caption,
			System.Windows.Forms.MessageBoxButtons buttons) {
			return ShowDialog(text, caption, buttons, System.Windows.Forms.MessageBoxIcon.None);
		}

		public static System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner, string text, string caption,
			System.Windows.Forms.MessageBoxButtons buttons) {
			return ShowDialog(owner, text, caption, buttons, System.Windows.Forms.MessageBoxIcon.None);
		}

		public static System.Windows.Forms.DialogResult ShowDialog(string text, string caption,
			System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon) {
			// Text here is the hiding property, so the text argument becomes the message and
			// Caption becomes the title.
			OXMessageBox mb = new OXMessageBox() {
				Text = text,
				Caption = caption,
				Buttons = buttons,
				Icon = icon
			};
			return mb.ShowDialog();
		}

		public static System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner,
			string text, string caption,
			System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon) {
			OXMessageBox mb = new OXMessageBox() {
				Text = text,
				Caption = caption,
				Buttons = buttons,
				Icon = icon
			};
			// Goes through the hiding instance ShowDialog, so Init gets the owner and can place
			// the box at the owner's corner.
			return mb.ShowDialog(owner);
		}

		public string Caption {
			get { return base.Text; }
			set { base.Text = value; }
		}

		public string Message {
			get { return labelMessage.Text; }
			set { labelMessage.Text = value; }
		}

		/// <summary>
		/// Text hides Form.Text and sets the message, not the title; the title is Caption. The
		/// static ShowDialog overloads rely on this, so their text argument becomes the message.
		/// </summary>
		public string Text {
			get { return Message; }
			set { Message = value; }
		}

		public System.Windows.Forms.MessageBoxIcon Icon {
			get { return icon; }
			set {
				icon = value;
				SetImage(icon);
			}
		}

		public bool FadeIn {
			get { return fadeIn; }
			set { fadeIn = value; }
		}

		public System.Windows.Forms.MessageBoxButtons Buttons {
			get { return buttons; }
			set {
				buttons = value;
				SetButtons(buttons);
			}
		}

		public OXMessageBox() {
			InitializeComponent();
		}

		/// <summary>
		/// Each value goes through its property setter, so Icon and Buttons also update the picture
		/// and the button labels.
		/// </summary>
		public OXMessageBox(MessageBoxCall call) : this() {
			Message = call.Message;
			Caption = call.Caption;
			Icon = call.Icon;
			Buttons = call.Buttons;
		}

		public void Show(IWin32Window owner) {
			Init(owner);
			base.Show(owner);
		}

		public new void Show() {
			Init();
			base.Show();
		}

		public new DialogResult ShowDialog(IWin32Window owner) {
			Init(owner);
			return base.ShowDialog(owner);
		}


		public new DialogResult ShowDialog() {
			Init();
			return base.ShowDialog();
		}

		private void Init() {
			Init(null);
		}

		/// <summary>
		/// With a usable owner, the box sits 25 px inside the owner's bottom-right corner. Example:
		/// owner right 1000 and bottom 800, box 400×150, gives location (575, 625).
		/// </summary>
		private void Init(IWin32Window owner) {
			// The owner branch needs a nonzero handle and runtime use; a null owner, a zero handle
			// or design mode centres the box instead.
			if (null != owner && IntPtr.Zero != owner.Handle && !DesignMode) {
				// Storing the handle here means the later parentHandle reads return the owner
				// without searching again.
				parentHandle = owner.Handle;
				RECT rc;
				// A left edge of -32000 is where Windows keeps a minimized window. In that case
				// the box is centred on the parent instead.
				if (User.GetWindowRect(parentHandle, out rc) && -32000 != rc.left) {
					// The coordinates from GetWindowRect are in screen space and become the form's
					// Location.
					Point location = new Point(rc.right - 25 - Width, rc.bottom - 25 - Height);
					Location = location;
				}
				else {
					StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				}
			}
			else {
				StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			}
			// Starts at 10% opacity and adds 10% every 25 ms, reaching full opacity after about 9
			// to 10 ticks, roughly a quarter second. This overrides the designer interval of 50.
			if (FadeIn) {
				Opacity = .1;
				fadeInTimer.Interval = 25;
				fadeInTimer.Start();
			}
			// Logging reads the parentHandle property, so without an owner this line runs the
			// Parent, ParentForm and native-parent search.
			Logger.Verbose("OXMessageBox initialized, parent handle is {0}, window location is {1}",
				parentHandle, Location);
		}

		/// <summary>
		/// button1 is rightmost (x 360), then button2 (264) and button3 (168). OnButtonClick maps
		/// each button's text back to a DialogResult, so the text set here decides the result.
		/// </summary>
		private void SetButtons(System.Windows.Forms.MessageBoxButtons buttons) {
			// Read from left to right, three buttons appear as button3, button2, button1, e.g.
			// Abort, Retry, Ignore or Yes, No, Cancel; with two buttons, button2 holds the
			// positive choice left of button1.
			switch (buttons) {
				case System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore:
					button1.Visible = true;
					button1.Text = ZenneNor.Properties.Resources.ButtonTextIgnore;
					button2.Visible = true;
					button2.Text = ZenneNor.Properties.Resources.ButtonTextRetry;
					button3.Visible = true;
					button3.Text = ZenneNor.Properties.Resources.ButtonTextAbort;
					break;
				case System.Windows.Forms.MessageBoxButtons.OKCancel:
					button1.Visible = true;
					button1.Text = ZenneNor.Properties.Resources.ButtonTextCancel;
					button2.Visible = true;
					button2.Text = ZenneNor.Properties.Resources.ButtonTextOK;
					button3.Visible = false;
					break;
				case System.Windows.Forms.MessageBoxButtons.RetryCancel:
					button1.Visible = true;
					button1.Text = ZenneNor.Properties.Resources.ButtonTextCancel;
					button2.Visible = true;
					button2.Text = ZenneNor.Properties.Resources.ButtonTextRetry;
					button3.Visible = false;
					break;
				case System.Windows.Forms.MessageBoxButtons.YesNo:
					button1.Visible = true;
					button1.Text = ZenneNor.Properties.Resources.ButtonTextNo;
					button2.Visible = true;
					button2.Text = ZenneNor.Properties.Resources.ButtonTextYes;
					button3.Visible = false;
					break;
				case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
					button1.Visible = true;
					button1.Text = ZenneNor.Properties.Resources.ButtonTextCancel;
					button2.Visible = true;
					button2.Text = ZenneNor.Properties.Resources.ButtonTextNo;
					button3.Visible = true;
					button3.Text = ZenneNor.Properties.Resources.ButtonTextYes;
					break;
				case System.Windows.Forms.MessageBoxButtons.OK:
				// OK and any value not listed get a single OK button in the rightmost slot.
				default:
					button1.Visible = true;
					button1.Text = ZenneNor.Properties.Resources.ButtonTextOK;
					button2.Visible = false;
					button3.Visible = false;
					break;
			}
		}

		/// <summary>
		/// Error and Stop share Hand's value, Information shares Asterisk's and Warning shares
		/// Exclamation's, so they are covered. None clears the image.
		/// </summary>
		private void SetImage(System.Windows.Forms.MessageBoxIcon icon) {
			// Any icon value not matched below leaves image null, which clears the picture box.
			System.Drawing.Icon image = null;
			switch (icon) {
				case System.Windows.Forms.MessageBoxIcon.Hand: image = System.Drawing.SystemIcons.Error; break;
				case System.Windows.Forms.MessageBoxIcon.Asterisk: image = System.Drawing.SystemIcons.Information; break;
				case System.Windows.Forms.MessageBoxIcon.Question: image = System.Drawing.SystemIcons.Question; break;
				case System.Windows.Forms.MessageBoxIcon.Exclamation: image = System.Drawing.SystemIcons.Warning; break;
			}
			// PictureBox.Image needs an Image, so the system icon is turned into a bitmap.
			pictureBoxIcon.Image = (image != null) ? image.ToBitmap() : null;
		}

		private void OnFadeInTimerTick(object sender, EventArgs e) {
			// Each tick adds 0.1 to the opacity that Init set to 0.1; the check below stops the
			// timer once the form reaches full opacity.
			Opacity += .1;
			if (1.0 <= Opacity) fadeInTimer.Stop();
		}

		/// <summary>
		/// The result comes from comparing the button text with the resource strings, and the first
		/// match wins. Text that matches none closes the form with whatever DialogResult is already
		/// set.
		/// </summary>
		protected virtual void OnButtonClick(object sender, EventArgs e) {
			// A null sender or a sender that is not a Button sets no result, but the form still
			// closes below.
			if (null != sender) {
				Button button = sender as Button;
				if (null != button) {
					string btnText = button.Text;
					if (ZenneNor.Properties.Resources.ButtonTextOK == btnText) {
						DialogResult = System.Windows.Forms.DialogResult.OK;
					}
					else if (ZenneNor.Properties.Resources.ButtonTextAbort == btnText) {
						DialogResult = System.Windows.Forms.DialogResult.Abort;
					}
					else if (ZenneNor.Properties.Resources.ButtonTextCancel == btnText) {
						DialogResult = System.Windows.Forms.DialogResult.Cancel;
					}
					else if (ZenneNor.Properties.Resources.ButtonTextIgnore == btnText) {
						DialogResult = System.Windows.Forms.DialogResult.Ignore;
					}
					else if (ZenneNor.Properties.Resources.ButtonTextNo == btnText) {
						DialogResult = System.Windows.Forms.DialogResult.No;
					}
					else if (ZenneNor.Properties.Resources.ButtonTextRetry == btnText) {
						DialogResult = System.Windows.Forms.DialogResult.Retry;
					}
					else if (ZenneNor.Properties.Resources.ButtonTextYes == btnText) {
						DialogResult = System.Windows.Forms.DialogResult.Yes;
					}
				}
			}
			// Close runs after every click. When no label matched, the form closes with the
			// DialogResult it already had.
			Close();
		}

		/// <summary>
		/// Found lazily and cached once nonzero. The order is: the owner handle set in Init, then
		/// Parent, then ParentForm, then the native parent of this window. Reading Handle creates
		/// the window handle if it does not exist yet.
		/// </summary>
		private IntPtr parentHandle {
			get {
				if (IntPtr.Zero == _parentHandle) {
					// Reading Parent.Handle or ParentForm.Handle can create that control's handle.
					// Only GetParent is wrapped in try, so a failure there is logged and leaves
					// zero, and the search runs again on the next read.
					if (null != Parent && IntPtr.Zero != Parent.Handle)
						_parentHandle = Parent.Handle;
					else if (null != ParentForm && IntPtr.Zero != ParentForm.Handle)
						_parentHandle = ParentForm.Handle;
					else if (IntPtr.Zero != Handle) try { _parentHandle = ZenneNor.Interop.User.GetParent(Handle); } catch (Exception ex) {
							Public.Tools.LogException(ex, "error getting parent handle");
						}
				}
				return _parentHandle;
			}
			set {
				_parentHandle = value;
			}
		}

		/// <summary>
		/// Follows the owner every 250 ms. The box minimizes along with the owner, and is restored
		/// and placed back at the corner otherwise.
		/// </summary>
		private void tickTimer_Tick(object sender, EventArgs e) {
			// Does nothing while no parent handle can be found.
			if (IntPtr.Zero != parentHandle) {
				try {
					// get the parent window rect
					RECT rc;
					if (User.GetWindowRect(parentHandle, out rc)) {
						// if the parent is minimized, we minimize as well
						if (-32000 == rc.left) {
							WindowState = FormWindowState.Minimized;
						}
						// otherwise we restore and adjust our location
						else {
							WindowState = FormWindowState.Normal;
							// The same corner formula as Init, so the box keeps 25 px from the
							// owner's right and bottom edges.
							Point location = new Point(rc.right - 25 - Width, rc.bottom - 25 - Height);
							Location = location;
						}
					}
				}
				catch (Exception ex) {
					// A failed lookup is logged and the box keeps its place until the next tick.
					Public.Tools.LogException(ex, "error getting parent window rect");
				}
			}
		}

		/// <summary>
		/// Stops the timer so it no longer moves or resizes a form that is closing.
		/// </summary>
		private void OXMessageBox_FormClosing(object sender, FormClosingEventArgs e) {
			if (null != tickTimer && tickTimer.Enabled) tickTimer.Enabled = false;
		}

		/// <summary>
		/// components holds both timers, which InitializeComponent creates with it, so they are
		/// disposed along with the form.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a 454×126 client area with the message at (72, 20), the 32 px icon at (20, 20)
		/// and the button panel along the bottom. The form starts at Manual position so the
		/// Location set in Init takes effect. The three 90 px buttons sit 96 px apart, anchored
		/// bottom-right, and all share OnButtonClick.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.labelMessage = new System.Windows.Forms.Label();
			this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
			this.fadeInTimer = new System.Windows.Forms.Timer(this.components);
			this.panelButtons = new System.Windows.Forms.Panel();
			this.button3 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.tickTimer = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.labelMessage.BackColor = System.Drawing.SystemColors.Window;
			this.labelMessage.Location = new System.Drawing.Point(72, 20);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(360, 65);
			this.labelMessage.TabIndex = 0;
			// 
			// pictureBoxIcon
			// 
			this.pictureBoxIcon.Location = new System.Drawing.Point(20, 20);
			this.pictureBoxIcon.Name = "pictureBoxIcon";
			this.pictureBoxIcon.Size = new System.Drawing.Size(32, 32);
			this.pictureBoxIcon.TabIndex = 1;
			this.pictureBoxIcon.TabStop = false;
			// 
			// fadeInTimer
			// 
			this.fadeInTimer.Interval = 50;
			this.fadeInTimer.Tick += new System.EventHandler(this.OnFadeInTimerTick);
			// 
			// panelButtons
			// 
			this.panelButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.panelButtons.BackColor = System.Drawing.SystemColors.Control;
			this.panelButtons.Controls.Add(this.button3);
			this.panelButtons.Controls.Add(this.button2);
			this.panelButtons.Controls.Add(this.button1);
			this.panelButtons.Location = new System.Drawing.Point(-2, 88);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(460, 40);
			this.panelButtons.TabIndex = 2;
			// 
			// button3
			// 
			this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button3.Location = new System.Drawing.Point(168, 9);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(90, 23);
			this.button3.TabIndex = 5;
			this.button3.Text = "button3";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.OnButtonClick);
			// 
			// button2
			// 
			this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button2.Location = new System.Drawing.Point(264, 9);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(90, 23);
			this.button2.TabIndex = 4;
			this.button2.Text = "button2";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.OnButtonClick);
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.Location = new System.Drawing.Point(360, 9);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(90, 23);
			this.button1.TabIndex = 3;
			this.button1.Text = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.OnButtonClick);
			// 
			// tickTimer
			// 
			this.tickTimer.Interval = 250;
			this.tickTimer.Tick += new System.EventHandler(this.tickTimer_Tick);
			// 
			// OXMessageBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(454, 126);
			this.Controls.Add(this.panelButtons);
			this.Controls.Add(this.pictureBoxIcon);
			this.Controls.Add(this.labelMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OXMessageBox";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OXMessageBox_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
