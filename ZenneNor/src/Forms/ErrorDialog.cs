/*
 * Shows a sync error to the user and records which ERRORACTION they choose in Action. When a sync
 * interface exists and the error carries the code "LGI-0006", the dialog instead becomes a
 * credentials prompt. The constructor decides that mode once, then fills the caption, message,
 * location lines, details box and action buttons from an ErrorWrapper built lazily around the
 * error. Action is set either by button clicks, which are matched by the button text that
 * SetActions or ApplyPasswordMode assigned, or by a custom window message handled in WndProc.
 * FormClosing cancels a user close while Action holds no defined ERRORACTION value.
 */
using JsonFx.Json;
using ZenneNor.AddInCall;
using ZenneNor.Configuration;
using ZenneNor.Forms;
using ZenneNor.Properties;
using SYTENOR;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
namespace ZenneNor.Forms
{
  /// <summary>
  /// Message box for a single Error. Its four buttons are relabelled per error, so a button's
  /// meaning is carried only by its current text.
  /// </summary>
  public class ErrorDialog : OXMessageBox
  {
    /// <summary>
    /// Window message number that WndProc intercepts. The message's wParam selects what the dialog
    /// does.
    /// </summary>
    private const int OXTEST = 1337;
    /// <summary>
    /// wParam value that asks whether this window is an ErrorDialog. WndProc answers by echoing the
    /// same value in the message result.
    /// </summary>
    private const int IS_ERRORDIALOG = 564;
    /// <summary>
    /// Fixed in the constructor and read again in OnButtonClick and SetPassword, so the dialog
    /// never switches modes while open.
    /// </summary>
    private bool passwordMode;
    private Error error;
    /// <summary>
    /// Backing field for wrapper. It stays null until the first read.
    /// </summary>
    private ErrorWrapper _wrapper;
    /// <summary>
    /// The choice handed back to the caller. It is set by button clicks or by the custom window
    /// message before the form closes.
    /// </summary>
    public ERRORACTION Action { get; private set; }
    /// <summary>
    /// Builds the wrapper from whatever error holds at the first read and never rebuilds it.
    /// Therefore error must be assigned before anything touches wrapper.
    /// </summary>
    private ErrorWrapper wrapper
    {
      get
      {
        if (_wrapper == null) { _wrapper = new ErrorWrapper(error); }
        return _wrapper;
      }
    }
    /// <summary>
    /// Starts at the configured delay time and is reset to 0 once a new password has been accepted.
    /// </summary>
    public long Delay = Settings.DelayTime;
    #region Constructors
    ///<summary>
    ///Constructor
    ///</summary>
    public ErrorDialog()
    {
      // Both constructors pass through here. This hides the credential fields, which only
      // ApplyPasswordMode shows again.
      this.InitializeComponent();
      linkLabelDetails.Text = Resources.ErrorDialogErrorDetails;
      labelPassword.Visible = false;
      textBoxPassword.Visible = false;
      labelUsername.Visible = false;
      textBoxUsername.Visible = false;
    }
    public ErrorDialog(ErrorDialogCall call)
      : this()
    {
      if (call == null)
      {
        throw new ArgumentNullException("call");
      }
      // Must come before CheckForPasswordMode, because that method reads wrapper, and wrapper
      // captures error on first access.
      error = call.Error;
      passwordMode = this.CheckForPasswordMode();
      this.Icon = MessageBoxIcon.Error;
      if (!passwordMode)
      {
        // Each setup step sits in its own try, so a failure in one is only logged and the
        // remaining steps still run.
        try { this.SetActions(call.Actions, wrapper.HasNoResolutions); }
        catch (Exception exception) { Public.Tools.LogException(exception, "error setting error actions"); }
        try { this.SetText(error); }
        catch (Exception exception) { Public.Tools.LogException(exception, "error setting error text"); }
        // When the wrapper reports no resolutions, the label stays empty. Otherwise it shows the
        // text for the exact combination of offered actions.
        try { labelResolution.Text = wrapper.HasNoResolutions ? string.Empty : GetResoulutionString(call.Actions); }
        catch (Exception exception) { Public.Tools.LogException(exception, "error setting resolution text"); }
      }
      else
      {
        // In password mode, no action buttons or location lines are set up from the call, and the
        // buttons are relabelled as Cancel and OK.
        try { ApplyPasswordMode(); }
        catch (Exception exception) { Public.Tools.LogException(exception, "error setting passowrd mode"); }
      }
    }
    /// <summary>
    /// Turns the dialog into a credentials prompt. button1 becomes Cancel and button2 becomes OK;
    /// OnButtonClick recognises them by exactly these resource texts.
    /// </summary>
    private void ApplyPasswordMode()
    {
      this.Icon = MessageBoxIcon.Question;
      this.Caption = wrapper.SyncStateError != null ? wrapper.SyncStateError.Trim() : Settings.ProductName;
      this.labelMessage.Text = wrapper.ErrorMessage != null ? wrapper.ErrorMessage.Trim() : Resources.GenericErrorMessage;
      button1.Text = Resources.ButtonTextCancel;
      button2.Text = Resources.ButtonTextOK;
      this.AcceptButton = button2;
      button3.Visible = false;
      button4.Visible = false;
      labelLocation1.Visible = true;
      labelLocation2.Text = String.Empty;
      labelLocation2.Visible = false;
      linkLabelLocation1.Text = String.Empty;
      linkLabelLocation1.Visible = false;
      linkLabelLocation2.Text = String.Empty;
      linkLabelLocation2.Visible = false;
      // Reuses the first location label for the prompt, with the server URL formatted into the
      // resource string.
      labelLocation1.Text = String.Format(Resources.InvalidCredentialsPleaseEnterPassword, Settings.ServerURL);
      labelResolution.Visible = false;
      textBoxDetails.Visible = false;
      labelPassword.Visible = true;
      labelPassword.Text = Resources.IDC_PASSWD;
      textBoxPassword.Visible = true;
      // Prefills the stored credentials. The username box is disabled in the designer, so only the
      // password can be edited.
      textBoxPassword.Text = Settings.Password;
      labelUsername.Visible = true;
      labelUsername.Text = Resources.IDC_USER;
      textBoxUsername.Text = Settings.Username;
      textBoxUsername.Visible = true;
    }
    /// <summary>
    /// Returns true only if the global OXSync object is present and at least one OX error in the
    /// wrapper has the code "LGI-0006". It returns false otherwise, including when the list is null
    /// or empty.
    /// </summary>
    private bool CheckForPasswordMode()
    {
      if (ZenreNor.Globals.OXSync != null)
      {
        if (wrapper != null)
        {
          if (wrapper.OXErrors != null && 0 < wrapper.OXErrors.Count)
          {
            foreach (Error.OXError oxerror in wrapper.OXErrors)
            {
              if ("LGI-0006" == oxerror.Code)
              {
                return true;
              }
            }
          }
        }
      }
      return false;
    }
    #endregion constructors
    /// <summary>
    /// Handles messages sent to the dialog from outside of the form.
    /// </summary>
    /// <param name="m">The Windows Message Objects</param>
    protected override void WndProc(ref System.Windows.Forms.Message m)
    {
      #region OXTEST
      // Handles the custom message before the base class sees it. Any other message goes straight
      // to base.WndProc.
      if (OXTEST == m.Msg)
      {
        Logger.Verbose("Received OXTEST message [{0}] (wParam {1} / lParam {2}).", m.Msg, m.WParam, m.LParam);
        #region check if ErrorDialog *exists*
        // The wParam selects the reply: IS_ERRORDIALOG is a query; 1, 8, 2 and 4 choose stop,
        // ignore, restore and delay. Any other value does nothing beyond the log line.
        int _wParam = (int)m.WParam;
        if (IS_ERRORDIALOG == _wParam)
        {
          Logger.Verbose("Confirming IS_ERRORDIALOG");
          // Answers the query and returns early, skipping base.WndProc for this message.
          m.Result = (IntPtr)IS_ERRORDIALOG;
          return;
        }
        #endregion check if ErrorDialog *exists*
        #region Stop
        else if (1 == _wParam)
        {
          // Sets Action before Close, so FormClosing already sees a chosen action. After the
          // branch, the message still reaches base.WndProc.
          Logger.Verbose("Using ERRORACTION.EA_STOP");
          this.Action = ERRORACTION.EA_STOP;
          this.Close();
        }
        #endregion Stop
        #region Ignore
        else if (8 == _wParam)
        {
          // Chosen by wParam 8.
          Logger.Verbose("Using ERRORACTION.EA_IGNORE");
          this.Action = ERRORACTION.EA_IGNORE;
          this.Close();
        }
        #endregion Ignore
        #region Restore
        else if (2 == _wParam)
        {
          // Chosen by wParam 2.
          Logger.Verbose("Using ERRORACTION.EA_RESTORE");
          this.Action = ERRORACTION.EA_RESTORE;
          this.Close();
        }
        #endregion Restore
        #region Delay
        else if (4 == _wParam)
        {
          // Chosen by wParam 4.
          Logger.Verbose("Using ERRORACTION.EA_DELAY");
          this.Action = ERRORACTION.EA_DELAY;
          this.Close();
        }
        #endregion Delay
      }
      #endregion OXTEST
      base.WndProc(ref m);
    }
    /// <summary>
    /// Places one location into the first of two slots whose label text is empty. It returns false
    /// when both slots are taken or the object is neither a Message nor a Folder. This depends on
    /// SetText clearing both labels first, because the designer text is not empty.
    /// </summary>
    private bool InsertLocation(object locationObject, string locationPrefix)
    {
      if (locationObject is Error.Message)
      {
        Error.Message locationMessage = (Error.Message)locationObject;
        // Message locations are plain text with no link and no prefix.
        string locationString = ErrorWrapper.GetErrorLocation(locationMessage);
        if (string.IsNullOrEmpty(labelLocation1.Text))
        {
          linkLabelLocation1.Visible = false;
          labelLocation1.Visible = true;
          labelLocation1.Text = locationString;
          return true;
        }
        else if (string.IsNullOrEmpty(labelLocation2.Text))
        {
          linkLabelLocation2.Visible = false;
          labelLocation2.Visible = true;
          labelLocation2.Text = locationString;
          return true;
        }
      }
      else if (locationObject is Error.Folder)
      {
        Error.Folder folder = (Error.Folder)locationObject;
        string folderString = folder.Path;
        // The folder travels with the link as LinkData, so linkLabelLocation_LinkClicked can find
        // the folder again.
        var linkInfo = new LinkLabel.Link();
        linkInfo.LinkData = folder;
        if (string.IsNullOrEmpty(labelLocation1.Text))
        {
          linkLabelLocation1.Visible = true;
          labelLocation1.Visible = true;
          labelLocation1.Text = locationPrefix;
          // Moves the link to the right edge of the prefix label, so it reads as one line: the
          // prefix followed by the clickable path.
          linkLabelLocation1.Location = new Point(labelLocation1.Right, linkLabelLocation1.Location.Y);
          linkLabelLocation1.Text = folderString;
          linkLabelLocation1.Links.Add(linkInfo);
          return true;
        }
        else if (string.IsNullOrEmpty(labelLocation2.Text))
        {
          linkLabelLocation2.Visible = true;
          labelLocation2.Visible = true;
          labelLocation2.Text = locationPrefix;
          linkLabelLocation2.Location = new Point(labelLocation2.Right, linkLabelLocation2.Location.Y);
          linkLabelLocation2.Text = folderString;
          linkLabelLocation2.Links.Add(linkInfo);
          return true;
        }
      }
      return false;
    }
    private void SetText(Error error)
    {
      #region ZenreNorMessage
      // Set dialog caption
      this.Caption = wrapper.SyncStateError != null ? wrapper.SyncStateError.Trim() : Settings.ProductName;
      // And now the message text: the error message, or a generic message if that's unavailable
      labelMessage.Text = wrapper.ErrorMessage != null ? wrapper.ErrorMessage.Trim() : Resources.GenericErrorMessage;
      #endregion ZenreNorMessage
      // Empty text is what InsertLocation takes as a free slot. Without this reset, the designer
      // placeholders would block both slots.
      labelLocation1.Text = string.Empty;
      labelLocation1.Visible = false;
      labelLocation2.Text = string.Empty;
      labelLocation2.Visible = false;
      linkLabelLocation1.Text = string.Empty;
      linkLabelLocation1.Visible = false;
      linkLabelLocation2.Text = string.Empty;
      linkLabelLocation2.Visible = false;
      // Locations are tried in a fixed order: erroneous folder, destination folder, then message.
      // If both folders take the two slots, the message is not shown.
      int count = 0;
      if (error.ErroneousFolder != null)
      {
        if (InsertLocation(error.ErroneousFolder, Resources.ErrorLocationFolder))
        {
          count++;
        }
      }
      if (error.FolderDestination != null)
      {
        if (InsertLocation(error.FolderDestination, Resources.ErrorLocationDestinationFolder))
        {
          count++;
        }
      }
      if (error.ErroneousMessage != null)
      {
        if (InsertLocation(error.ErroneousMessage, null))
        {
          count++;
        }
      }
      if (count == 0)
      {
        // With no location lines, the message label moves down by one line height into the unused
        // space.
        labelMessage.Top += labelLocation1.Height;
      }
      else if (1 == count)
      {
        // With one line, the slot shifts down by half a line to sit centred in the two-line area.
        // For example, a height of 13 shifts it by 6 because of integer division.
        labelLocation1.Location = new Point(labelLocation1.Location.X, labelLocation1.Location.Y + (labelLocation2.Height / 2));
        linkLabelLocation1.Location = new Point(linkLabelLocation1.Location.X, linkLabelLocation1.Location.Y + (linkLabelLocation2.Height / 2));
      }
      if (!string.IsNullOrEmpty(wrapper.ErrorDetails))
      {
        // Details longer than the box's MaxLength are cut to MaxLength characters.
        if (textBoxDetails.MaxLength >= wrapper.ErrorDetails.Length)
        {
          textBoxDetails.Text = wrapper.ErrorDetails.Trim();
        }
        else
        {
          textBoxDetails.Text = wrapper.ErrorDetails.Trim().Substring(0, textBoxDetails.MaxLength);
        }
      }
      else
      {
        // The code comparison uses the wrapper's error, while the rest of SetText reads the error
        // passed in as the parameter.
        if ((wrapper.Error.Code >= -2147012895 && wrapper.Error.Code <= -2147012740) || (wrapper.Error.Code >= 2148369408 && wrapper.Error.Code <= 2148369669))
        {
          // windows network error, suggest to get in touch with admin
          textBoxDetails.Text = Resources.AdminHelpNeeded;
        }
        else
        {
          textBoxDetails.Text = String.Empty;
        }
      }
      // Sizes the details box to its content, capped at 200. For example, a preferred height of
      // 260 gives 200, and with the designer height of 30 the form grows by 170. Empty text gives
      // 0, so the form shrinks by 30.
      Size preferredSize = this.textBoxDetails.GetPreferredSize(this.textBoxDetails.Size);
      int newHeight = string.IsNullOrEmpty(this.textBoxDetails.Text) ? 0 : Math.Min(200, preferredSize.Height);
      int delta = newHeight - this.textBoxDetails.Height;
      this.Height += delta;
      // Mono's anchoring does not resize the box with the form, and it draws the scroll bar of an
      // empty box: set its height too and hide it when empty (no change on .NET).
      this.textBoxDetails.Height = newHeight;
      this.textBoxDetails.Visible = newHeight > 0;
      // show scrollbar if we cut away lines
      if (preferredSize.Height > this.textBoxDetails.Height)
      {
        // Adds a vertical scroll bar only when the cap cut away content, and keeps any scroll bars
        // already set.
        this.textBoxDetails.ScrollBars |= ScrollBars.Vertical;
      }
    }
    /// <summary>
    /// Opens the clicked folder in Outlook's active explorer. It acts only for links that carry a
    /// Folder and only when the application object is present.
    /// </summary>
    private void linkLabelLocation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (e != null && e.Link != null && e.Link.LinkData != null && e.Link.LinkData is Error.Folder && ZenreNor.Globals.Application != null)
      {
        Error.Folder folder = (Error.Folder)e.Link.LinkData;
        Microsoft.Office.Interop.Outlook.Explorer explorer = null;
        Microsoft.Office.Interop.Outlook.MAPIFolder mapiFolder = null;
        try
        {
          mapiFolder = Utils.GetFolder(folder.EntryID);
          explorer = ZenreNor.Globals.Application.ActiveExplorer();
          if (explorer == null)
          {
            // Thrown so that a missing explorer goes through the same logging path as any other
            // failure.
            throw new ApplicationException("unable to access active explorer");
          }
          explorer.CurrentFolder = mapiFolder;
        }
        catch (Exception exception)
        {
          Public.Tools.LogException(exception, "error selecting folder in explorer");
        }
        finally
        {
          // Runs on success and failure alike. Both COM references obtained above are released
          // here.
          Utils.ReleaseComObject(explorer);
          Utils.ReleaseComObject(mapiFolder);
        }
      }
    }
    /// <summary>
    /// Maps each of the fifteen non-empty combinations of the four actions to its own resource
    /// text. Any other value, including none, gives an empty string.
    /// </summary>
    private static string GetResoulutionString(ERRORACTION actions)
    {
      switch (actions)
      {
        case ERRORACTION.EA_STOP:
          return Resources.Resolution_EA_STOP;
        case ERRORACTION.EA_RESTORE:
          return Resources.Resolution_EA_RESTORE;
        case ERRORACTION.EA_DELAY:
          return Resources.Resolution_EA_DELAY;
        case ERRORACTION.EA_IGNORE:
          return Resources.Resolution_EA_IGNORE;
        case ERRORACTION.EA_STOP | ERRORACTION.EA_RESTORE:
          return Resources.Resolution_EA_STOP_EA_RESTORE;
        case ERRORACTION.EA_STOP | ERRORACTION.EA_DELAY:
          return Resources.Resolution_EA_STOP_EA_DELAY;
        case ERRORACTION.EA_RESTORE | ERRORACTION.EA_DELAY:
          return Resources.Resolution_EA_RESTORE_EA_DELAY;
        case ERRORACTION.EA_STOP | ERRORACTION.EA_IGNORE:
          return Resources.Resolution_EA_STOP_EA_IGNORE;
        case ERRORACTION.EA_RESTORE | ERRORACTION.EA_IGNORE:
          return Resources.Resolution_EA_IGNORE_EA_RESTORE;
        case ERRORACTION.EA_DELAY | ERRORACTION.EA_IGNORE:
          return Resources.Resolution_EA_DELAY_EA_IGNORE;
        case ERRORACTION.EA_STOP | ERRORACTION.EA_RESTORE | ERRORACTION.EA_DELAY:
          return Resources.Resolution_EA_STOP_EA_RESTORE_EA_DELAY;
        case ERRORACTION.EA_STOP | ERRORACTION.EA_RESTORE | ERRORACTION.EA_IGNORE:
          return Resources.Resolution_EA_STOP_EA_RESTORE_EA_IGNORE;
        case ERRORACTION.EA_STOP | ERRORACTION.EA_DELAY | ERRORACTION.EA_IGNORE:
          return Resources.Resolution_EA_STOP_EA_DELAY_EA_IGNORE;
        case ERRORACTION.EA_RESTORE | ERRORACTION.EA_DELAY | ERRORACTION.EA_IGNORE:
          return Resources.Resolution_EA_DELAY_EA_IGNORE_EA_RESTORE;
        case ERRORACTION.EA_STOP | ERRORACTION.EA_RESTORE | ERRORACTION.EA_DELAY | ERRORACTION.EA_IGNORE:
          return Resources.Resolution_EA_STOP_EA_DELAY_EA_IGNORE_EA_RESTORE;
      }
      return String.Empty;
    }
    /// <summary>
    /// Returns true only in password mode with a non-empty password, a present OXSync object, and a
    /// SetPassword call that did not throw. On a throw, the exception is shown and the method
    /// returns false.
    /// </summary>
    private bool SetPassword()
    {
      #region validate / save password
      if (passwordMode)
      {
        if (!string.IsNullOrEmpty(this.textBoxPassword.Text))
        {
          if (ZenreNor.Globals.OXSync != null)
          {
            // The wait cursor is restored in the finally block, whether the call succeeds or not.
            Cursor.Current = Cursors.WaitCursor;
            Logger.Verbose("About to notify OXSync interface about the password change...");
            try
            {
              ZenreNor.Globals.OXSync.SetPassword(this.textBoxPassword.Text);
              Logger.Info("Successfully notified OXSync interface about the password change.");
              // force explicit logout of all HTTPClients
              Public.Ajax.Settings.SessionId = null;
              // just save password, not username 
              // because Username is already displayed and Password may be typed in a different language,
              // but Username must remain in its provider language
              Public.Ajax.Settings.Password = this.textBoxPassword.Text;
              // save change in the configuration
              Configuration.Settings.Password = textBoxPassword.Text;
              return true;
            }
            catch (Exception exception)
            {
              Utils.ShowException(this, exception, string.Format(Resources.ErrorSettingPassword, Settings.Username));
            }
            finally
            {
              Cursor.Current = Cursors.Default;
            }
          }
        }
      }
      #endregion validate / save password
      return false;
    }
    /// <summary>
    /// Decides Action from the clicked button's text and then always passes the click on to the
    /// base class.
    /// </summary>
    protected override void OnButtonClick(object sender, EventArgs e)
    {
      Button btn = sender as Button;
      if (btn != null)
      {
        if (passwordMode)
        {
          if (Resources.ButtonTextCancel == btn.Text)
          {
            Action = ERRORACTION.EA_STOP;
            // Cancel in password mode records stop and quits the host application.
            ZenreNor.Globals.Application.Quit();
          }
          else if (Resources.ButtonTextOK == btn.Text)
          {
            if (SetPassword())
            {
              Action = ERRORACTION.EA_DELAY;
              // A zero delay follows a successful password change. If SetPassword fails, Action is
              // left unchanged.
              Delay = 0;
            }
          }
        }
        else if (Resources.ButtonTextStop == btn.Text || (wrapper.HasNoResolutions && Resources.ButtonTextOK == btn.Text))
        {
          // With no resolutions, SetActions labels the stop button OK. That OK therefore means
          // stop here, outside password mode.
          Action = ERRORACTION.EA_STOP;
        }
        else if (Resources.ButtonTextRestore == btn.Text)
        {
          Action = ERRORACTION.EA_RESTORE;
        }
        else if (Resources.ButtonTextDelay == btn.Text)
        {
          Action = ERRORACTION.EA_DELAY;
        }
        else if (Resources.ButtonTextIgnore == btn.Text)
        {
          Action = ERRORACTION.EA_IGNORE;
        }
      }
      base.OnButtonClick(sender, e);
    }
    /// <summary>
    /// Hides all four buttons, then fills them in order from button1 in a fixed sequence: stop,
    /// restore, delay, ignore. For example, restore plus ignore puts Restore on button1 and Ignore
    /// on button2, leaving button3 and button4 hidden. The designer places button1 rightmost.
    /// </summary>
    private void SetActions(ERRORACTION actions, bool hasNoResolution)
    {
      int current = 0;
      var buttons = new Button[] { button1, button2, button3, button4 };
      foreach (var button in buttons)
      {
        button.Visible = false;
      }
      // Bit test: the action is offered if its flag is set in actions, whatever other flags are
      // also set.
      if ((int)ERRORACTION.EA_STOP == ((int)ERRORACTION.EA_STOP & (int)actions))
      {
        buttons[current].Visible = true;
        // When there are no resolutions, the stop button is labelled OK and gets no tooltip.
        if (hasNoResolution)
        {
          buttons[current].Text = Resources.ButtonTextOK;
        }
        else
        {
          buttons[current].Text = Resources.ButtonTextStop;
          toolTip.SetToolTip(buttons[current], String.Format(Resources.ErrorDialogTooltipStop, Environment.NewLine, Settings.ProductNameShort));
        }
        current++;
      }
      if ((int)ERRORACTION.EA_RESTORE == ((int)ERRORACTION.EA_RESTORE & (int)actions))
      {
        buttons[current].Visible = true;
        buttons[current].Text = Resources.ButtonTextRestore;
        toolTip.SetToolTip(buttons[current], string.Empty);
        current++;
      }
      if ((int)ERRORACTION.EA_DELAY == ((int)ERRORACTION.EA_DELAY & (int)actions))
      {
        buttons[current].Visible = true;
        buttons[current].Text = Resources.ButtonTextDelay;
        // The delay time is shown divided by 1000 using integer division. For example, 30000
        // appears as 30.
        toolTip.SetToolTip(buttons[current], String.Format(Resources.ErrorDialogTooltipDelay, Settings.DelayTime / 1000));
        current++;
      }
      if ((int)ERRORACTION.EA_IGNORE == ((int)ERRORACTION.EA_IGNORE & (int)actions))
      {
        buttons[current].Visible = true;
        buttons[current].Text = Resources.ButtonTextIgnore;
        toolTip.SetToolTip(buttons[current], Resources.ErrorDialogTooltipIgnore);
      }
    }
    /// <summary>
    /// Shows the full error in a modal ErrorDetailsDialog that shares this dialog's wrapper.
    /// </summary>
    private void linkLabelDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      try
      {
        ErrorDetailsDialog details = new ErrorDetailsDialog(wrapper);
        details.ShowDialog(this);
      }
      catch (Exception exception)
      {
        Public.Tools.LogException(exception, "Error showing error details");
      }
    }
    /// <summary>
    /// Serialises the error as JSON with two-space indentation. If writing throws, the exception is
    /// shown and whatever was written so far is returned.
    /// </summary>
    internal static string GetJSON(Error error)
    {
      StringBuilder sb = new StringBuilder();
      // Pre-sizes the buffer, so that a large error does not force repeated growth.
      sb.Capacity = 100000;
      JsonWriter writer = new JsonWriter(sb);
      writer.PrettyPrint = true;
      writer.Tab = "  ";
      try
      {
        writer.Write(error);
      }
      catch (Exception exception)
      {
        Utils.ShowException(exception);
      }
      return sb.ToString();
    }
    /// <summary>
    /// Only user-initiated closes are checked. Closes caused by this.Close(), the system or the
    /// application are not blocked here.
    /// </summary>
    private void ErrorDialog_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (CloseReason.UserClosing == e.CloseReason)
      {
        // Enum.IsDefined passes only values that are declared members of ERRORACTION, so an unset
        // Action blocks the close.
        if (!Enum.IsDefined(typeof(ERRORACTION), this.Action))
        {
          Logger.Warning("User is trying to close error dialog without error action, aborting.");
          e.Cancel = true;
        }
      }
    }
    #region Designer
    /// <summary>
    /// Disposes the designer container that owns the tooltip, then the base dialog.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #region Windows Form Designer generated code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorDialog));
      this.linkLabelDetails = new System.Windows.Forms.LinkLabel();
      this.labelResolution = new System.Windows.Forms.Label();
      this.textBoxDetails = new System.Windows.Forms.TextBox();
      this.button4 = new System.Windows.Forms.Button();
      this.textBoxPassword = new System.Windows.Forms.TextBox();
      this.labelPassword = new System.Windows.Forms.Label();
      this.labelUsername = new System.Windows.Forms.Label();
      this.textBoxUsername = new System.Windows.Forms.TextBox();
      this.linkLabelLocation1 = new System.Windows.Forms.LinkLabel();
      this.linkLabelLocation2 = new System.Windows.Forms.LinkLabel();
      this.labelLocation1 = new System.Windows.Forms.Label();
      this.labelLocation2 = new System.Windows.Forms.Label();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
      this.panelButtons.SuspendLayout();
      this.SuspendLayout();
      // 
      // button2
      // 
      this.button2.Location = new System.Drawing.Point(298, 9);
      // 
      // button1
      // 
      this.button1.Location = new System.Drawing.Point(394, 9);
      // 
      // button3
      // 
      this.button3.Location = new System.Drawing.Point(202, 9);
      // 
      // labelMessage
      // 
      this.labelMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.labelMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelMessage.Location = new System.Drawing.Point(72, 9);
      this.labelMessage.Size = new System.Drawing.Size(392, 26);
      this.labelMessage.Text = resources.GetString("labelMessage.Text");
      this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // panelButtons
      // 
      this.panelButtons.Controls.Add(this.button4);
      this.panelButtons.Location = new System.Drawing.Point(0, 157);
      this.panelButtons.Size = new System.Drawing.Size(494, 40);
      this.panelButtons.Controls.SetChildIndex(this.button1, 0);
      this.panelButtons.Controls.SetChildIndex(this.button2, 0);
      this.panelButtons.Controls.SetChildIndex(this.button3, 0);
      this.panelButtons.Controls.SetChildIndex(this.button4, 0);
      // 
      // linkLabelDetails
      // 
      this.linkLabelDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.linkLabelDetails.AutoSize = true;
      this.linkLabelDetails.Location = new System.Drawing.Point(20, 134);
      this.linkLabelDetails.Name = "linkLabelDetails";
      this.linkLabelDetails.Size = new System.Drawing.Size(71, 13);
      this.linkLabelDetails.TabIndex = 4;
      this.linkLabelDetails.TabStop = true;
      this.linkLabelDetails.Text = "Error details...";
      this.linkLabelDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDetails_LinkClicked);
      // 
      // labelResolution
      // 
      this.labelResolution.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.labelResolution.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelResolution.Location = new System.Drawing.Point(20, 102);
      this.labelResolution.Name = "labelResolution";
      this.labelResolution.Size = new System.Drawing.Size(444, 26);
      this.labelResolution.TabIndex = 6;
      this.labelResolution.Text = resources.GetString("labelResolution.Text");
      this.labelResolution.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // textBoxDetails
      // 
      this.textBoxDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.textBoxDetails.BackColor = System.Drawing.SystemColors.Window;
      this.textBoxDetails.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textBoxDetails.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.textBoxDetails.Location = new System.Drawing.Point(23, 69);
      this.textBoxDetails.Multiline = true;
      this.textBoxDetails.Name = "textBoxDetails";
      this.textBoxDetails.ReadOnly = true;
      this.textBoxDetails.Size = new System.Drawing.Size(441, 30);
      this.textBoxDetails.TabIndex = 7;
      this.textBoxDetails.Text = resources.GetString("textBoxDetails.Text");
      // 
      // button4
      // 
      this.button4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.button4.Location = new System.Drawing.Point(106, 9);
      this.button4.Name = "button4";
      this.button4.Size = new System.Drawing.Size(90, 23);
      this.button4.TabIndex = 6;
      this.button4.Text = "button4";
      this.button4.UseVisualStyleBackColor = true;
      this.button4.Click += new System.EventHandler(this.OnButtonClick);
      // 
      // textBoxPassword
      // 
      this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.textBoxPassword.Location = new System.Drawing.Point(202, 103);
      this.textBoxPassword.Name = "textBoxPassword";
      this.textBoxPassword.Size = new System.Drawing.Size(210, 20);
      this.textBoxPassword.TabIndex = 0;
      this.textBoxPassword.UseSystemPasswordChar = true;
      // 
      // labelPassword
      // 
      this.labelPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.labelPassword.Location = new System.Drawing.Point(72, 106);
      this.labelPassword.Name = "labelPassword";
      this.labelPassword.Size = new System.Drawing.Size(124, 13);
      this.labelPassword.TabIndex = 10;
      this.labelPassword.Text = "Password:";
      // 
      // labelUsername
      // 
      this.labelUsername.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.labelUsername.Location = new System.Drawing.Point(72, 80);
      this.labelUsername.Name = "labelUsername";
      this.labelUsername.Size = new System.Drawing.Size(124, 13);
      this.labelUsername.TabIndex = 12;
      this.labelUsername.Text = "Username:";
      // 
      // textBoxUsername
      // 
      this.textBoxUsername.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.textBoxUsername.Enabled = false;
      this.textBoxUsername.Location = new System.Drawing.Point(202, 77);
      this.textBoxUsername.Name = "textBoxUsername";
      this.textBoxUsername.Size = new System.Drawing.Size(210, 20);
      this.textBoxUsername.TabIndex = 11;
      // 
      // linkLabelLocation1
      // 
      this.linkLabelLocation1.AutoSize = true;
      this.linkLabelLocation1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.linkLabelLocation1.Location = new System.Drawing.Point(190, 37);
      this.linkLabelLocation1.Name = "linkLabelLocation1";
      this.linkLabelLocation1.Size = new System.Drawing.Size(96, 13);
      this.linkLabelLocation1.TabIndex = 13;
      this.linkLabelLocation1.TabStop = true;
      this.linkLabelLocation1.Text = "linkLabelLocation1";
      this.linkLabelLocation1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelLocation_LinkClicked);
      // 
      // linkLabelLocation2
      // 
      this.linkLabelLocation2.AutoSize = true;
      this.linkLabelLocation2.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.linkLabelLocation2.Location = new System.Drawing.Point(190, 51);
      this.linkLabelLocation2.Name = "linkLabelLocation2";
      this.linkLabelLocation2.Size = new System.Drawing.Size(96, 13);
      this.linkLabelLocation2.TabIndex = 14;
      this.linkLabelLocation2.TabStop = true;
      this.linkLabelLocation2.Text = "linkLabelLocation2";
      this.linkLabelLocation2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelLocation_LinkClicked);
      // 
      // labelLocation1
      // 
      this.labelLocation1.AutoSize = true;
      this.labelLocation1.Location = new System.Drawing.Point(72, 37);
      this.labelLocation1.Name = "labelLocation1";
      this.labelLocation1.Size = new System.Drawing.Size(76, 13);
      this.labelLocation1.TabIndex = 15;
      this.labelLocation1.Text = "labelLocation1";
      // 
      // labelLocation2
      // 
      this.labelLocation2.AutoSize = true;
      this.labelLocation2.Location = new System.Drawing.Point(72, 51);
      this.labelLocation2.Name = "labelLocation2";
      this.labelLocation2.Size = new System.Drawing.Size(76, 13);
      this.labelLocation2.TabIndex = 16;
      this.labelLocation2.Text = "labelLocation2";
      // 
      // ErrorDialog
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.ClientSize = new System.Drawing.Size(494, 196);
      this.Controls.Add(this.labelLocation2);
      this.Controls.Add(this.labelLocation1);
      this.Controls.Add(this.linkLabelLocation2);
      this.Controls.Add(this.linkLabelLocation1);
      this.Controls.Add(this.labelUsername);
      this.Controls.Add(this.textBoxUsername);
      this.Controls.Add(this.textBoxDetails);
      this.Controls.Add(this.labelPassword);
      this.Controls.Add(this.textBoxPassword);
      this.Controls.Add(this.labelResolution);
      this.Controls.Add(this.linkLabelDetails);
      this.Message = resources.GetString("$this.Message");
      this.Name = "ErrorDialog";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ErrorDialog_FormClosing);
      this.Controls.SetChildIndex(this.linkLabelDetails, 0);
      this.Controls.SetChildIndex(this.labelResolution, 0);
      this.Controls.SetChildIndex(this.textBoxPassword, 0);
      this.Controls.SetChildIndex(this.labelPassword, 0);
      this.Controls.SetChildIndex(this.textBoxDetails, 0);
      this.Controls.SetChildIndex(this.textBoxUsername, 0);
      this.Controls.SetChildIndex(this.labelUsername, 0);
      this.Controls.SetChildIndex(this.linkLabelLocation1, 0);
      this.Controls.SetChildIndex(this.linkLabelLocation2, 0);
      this.Controls.SetChildIndex(this.labelLocation1, 0);
      this.Controls.SetChildIndex(this.labelLocation2, 0);
      this.Controls.SetChildIndex(this.panelButtons, 0);
      this.Controls.SetChildIndex(this.pictureBoxIcon, 0);
      this.Controls.SetChildIndex(this.labelMessage, 0);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
      this.panelButtons.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.LinkLabel linkLabelDetails;
    private System.Windows.Forms.Label labelResolution;
    private System.Windows.Forms.TextBox textBoxDetails;
  /// <summary>
  /// The only action button declared here. button1 to button3 are used as members inherited from
  /// OXMessageBox.
  /// </summary>
  protected internal System.Windows.Forms.Button button4;
  private System.Windows.Forms.TextBox textBoxPassword;
  private System.Windows.Forms.Label labelPassword;
  private System.Windows.Forms.Label labelUsername;
  private System.Windows.Forms.TextBox textBoxUsername;
  private System.Windows.Forms.LinkLabel linkLabelLocation1;
  private System.Windows.Forms.LinkLabel linkLabelLocation2;
  private System.Windows.Forms.Label labelLocation1;
  private System.Windows.Forms.Label labelLocation2;
  /// <summary>
  /// Holds the per-button hints that SetActions sets or clears when it relabels the buttons.
  /// </summary>
  private System.Windows.Forms.ToolTip toolTip;
    #endregion
  }
}
