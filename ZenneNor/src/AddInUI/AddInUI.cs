/*
 * Builds the Outlook add-in's ribbon and toolbar UI and routes each control callback to a command
 * object inherited from AddInUIBase. AddInUIFactory chooses the class by Outlook version.
 * AddInUI2010 answers ribbon callbacks by mapping a control id to a command through GetCommand and
 * reading its label, image, tips and state. AddInUI2002 builds a toolbar and a menu popup in Init
 * and asks each enabled command to add its own buttons to both. AddInCommandBase is the shared
 * command base: it keeps its buttons in step with Enabled and Visible, falls back from menu label
 * to label and from supertip to screentip, and shows dialogs under a wait cursor.
 */
using System;
using System.Reflection;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Microsoft.Office.Core;
using stdole;

using ZenneNor.Public;

namespace ZenneNor.AddInUI
{
	/// <summary>
	/// Ribbon-based UI: Office calls the overrides below with an IRibbonControl, and most of them
	/// answer by looking up the command bound to the control id.
	/// </summary>
	public class AddInUI2010 : AddInUIBase
	{
		public AddInUI2010()
		{
		}

		/// <summary>
		/// Decides whether the 'Private' flag may be set, based on the folder of the first selected
		/// item that has a readable parent folder. folderType starts as Private and keeps that
		/// value when there is no application, explorer, selection or folder, or when reading the
		/// type fails, so those cases count as allowed. subject receives the subject of the
		/// selected item that was examined, so the caller can name it in an error message.
		/// </summary>
		private bool IsPrivateEnabled(out ZenneNor.Public.Ajax.Folders.FolderType folderType, out string subject)
		{
            bool result = true;
            subject = String.Empty;
            folderType = ZenneNor.Public.Ajax.Folders.FolderType.Private;
			try
			{
				if (null != ZenreNor.Globals.Application)
				{
					Microsoft.Office.Interop.Outlook.Explorer activeExplorer =  ZenreNor.Globals.Application.ActiveExplorer();
					if (null != activeExplorer)
					{
						Microsoft.Office.Interop.Outlook.Selection explorerSelection = activeExplorer.Selection;
						if (null != explorerSelection)
						{
							Microsoft.Office.Interop.Outlook.MAPIFolder folder = null;
							// Outlook collections are 1-based; the loop ends as soon as a parent
							// folder has been found, so later items are not inspected.
							for (int i = 1; i <= explorerSelection.Count && null == folder; ++i)
							{
								object item = null;
								try
								{
									item = explorerSelection[i];
									Type itemType = item.GetType();
									// Properties are read by late binding so the same code works
									// for mail, appointment, contact and other item types without
									// casting to each one.
									folder = itemType.InvokeMember("Parent", System.Reflection.BindingFlags.GetProperty, null, item, null) as Microsoft.Office.Interop.Outlook.MAPIFolder;
									// Read on every pass, so subject belongs to the last item
									// visited, which is the one whose folder was found when the
									// loop stops early.
									subject = itemType.InvokeMember("Subject", System.Reflection.BindingFlags.GetProperty, null, item, null) as string;
								}
								catch (Exception ex)
								{
									Tools.LogException(ex, "error inspecting selection");
								}
								finally
								{
									Utils.ReleaseComObject(item);
								}
							}

							Utils.ReleaseComObject(explorerSelection);

							if (null != folder)
							{
                                try
                                {
                                    // The folder type comes from a MAPI property on the folder and
                                    // is cast straight to FolderType; if this throws, the Private
                                    // default stays in place.
                                    folderType = (ZenneNor.Public.Ajax.Folders.FolderType)ZenneNor.Interop.MAPI.GetPropertyLong(folder, ZenneNor.Interop.MAPI.PR_OXFOLDER_TYPE);
                                }
                                catch (Exception ex)
                                {
                                    Tools.LogException(ex, "error getting folder type");
                                }
                                finally
                                {
                                    Utils.ReleaseComObject(folder);
                                }
							}

                            // Public folders always refuse the flag; shared folders refuse it only
                            // when the server is older than 7.4. For example, a Shared folder on a
                            // 7.4 server passes and the method returns true.
                            if(ZenneNor.Public.Ajax.Folders.FolderType.Public == folderType
                                || (ZenneNor.Public.Ajax.Folders.FolderType.Shared == folderType
                                    && !ZenreNor.Globals.ServerVersionBiggerOrEqual7Dot4))
                            {
                                return false;
                            }
						}
						
						Utils.ReleaseComObject(activeExplorer);
					}
				}
			}
			catch (Exception ex)
			{
				Tools.LogException(ex, "error checking if 'private' is enabled");
			}

            // Forcing a collection and waiting for finalizers lets the runtime wrappers of the COM
            // objects released above let go of their Outlook references now rather than at some
            // later collection.
            GC.Collect();
            GC.WaitForPendingFinalizers();

			return result;
		}

		/// <summary>
		/// Maps a ribbon control id to one of the inherited command fields. An unknown id throws
		/// ArgumentException, so the null checks in the callers only catch a command field that has
		/// not been set.
		/// </summary>
		private IAddInCommand GetCommand(string controlId)
		{
			switch (controlId)
			{
				case "OptionsButton":
					return optionsCommand;
				case "MailfilterButton":
					return mailfilterCommand;
				case "VacationNoticeButton":
					return vacationNoticeCommand;
				case "PersonalDataButton":
					return personalDataCommand;
				case "PasswordChangeButton":
					return passwordChangeCommand;
				case "PSTInfoButton":
					return pstInfoCommand;
				default:
					throw new ArgumentException(string.Format("unknown control id '{0}'", controlId));
			}
		}

		#region IRibbonExtensibility Members

		/// <summary>
		/// Supplies the ribbon XML for the explorer window from resources, using the offline layout
		/// when the feature is disabled. Other ribbon ids, a missing resource entry (which yields
		/// null) or an exception during lookup fall through to the base implementation.
		/// </summary>
		public override string GetCustomUI(string RibbonID)
		{
			try
			{
				if ("Microsoft.Outlook.Explorer" == RibbonID)
				{
					if (ZenreNor.Globals.IsSYTEVAN2Disabled)
					{
 						return Properties.Resources.ResourceManager.GetObject("UI_Outlook_Explorer_Offline") as string;
					}
					else
					{
						return Properties.Resources.ResourceManager.GetObject("UI_Outlook_Explorer") as string;
					}
				}
			}
			catch (Exception ex)
			{
				Tools.LogException(ex, "error getting custom ui");
			}
			
			return base.GetCustomUI(RibbonID);
		}

		#endregion

		#region IRibbonControlExtensibility Members

		/// <summary>
		/// The tab is always visible and the plugins group follows PluginsEnabled; every other id
		/// is answered by its command, and ids that GetCommand does not know throw.
		/// </summary>
		public override bool GetVisible(IRibbonControl control)
		{
			if (null != control && null != control.Id)
			{
				if ("OXtender2Explorer" == control.Id)
				{
					return true;
				}
				else if ("PluginsGroup" == control.Id)
				{
                    return this.PluginsEnabled;
				}
			}

			IAddInCommand command = GetCommand(control.Id);


			if (null == command)
			{
				return false;
			}

			return command.Visible;
		}

		/// <summary>
		/// Only the 'Private' toggle is checked here. When integrity checks are disabled the method
		/// returns at once and the base handler is not called; otherwise a refused toggle sets
		/// cancelDefault before the base handler runs.
		/// </summary>
		public override void OnToggleAction(IRibbonControl control, bool pressed, ref bool cancelDefault)
		{
			if (null != control && null != control.Id)
			{
				if ("ToggleOnline" == control.Id)
				{
				}
				else if ("Private" == control.Id)
				{
                    if (ZenneNor.Configuration.Settings.DisableIntegrityChecks)
                    {
                        return;
                    }
                    else
                    {
                        ZenneNor.Logger.Verbose("'Private' action invoked.");
                        ZenneNor.Public.Ajax.Folders.FolderType folderType;
                        string itemName;
                        // Only switching the flag on is checked; releasing it is never blocked.
                        if (pressed && !IsPrivateEnabled(out folderType, out itemName))
                        {
                            ZenneNor.Logger.Error("AddInUI2010: Detected private flag in public/shared folder, cancelling 'Private' command toggle.");
                            cancelDefault = true;
                            // The message is the item error with the subject filled in, a blank
                            // line, then the reason. For example a public folder item gives
                            // ErrorSavingItem text, two newlines, then
                            // ErrorNoPrivateInPublicFolder; every other refused type gets the
                            // shared-folder text.
                            string message = String.Format("{0}{1}{1}{2}", String.Format(Properties.Resources.ErrorSavingItem, itemName), Environment.NewLine, (ZenneNor.Public.Ajax.Folders.FolderType.Public == folderType ? Properties.Resources.ErrorNoPrivateInPublicFolder : Properties.Resources.ErrorNoPrivateInSharedFolder));
                            MessageBox.Show(message, ZenneNor.Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
				}
			}
			
			base.OnToggleAction(control, pressed, ref cancelDefault);
		}

		/// <summary>
		/// Runs the command bound to the clicked control, passing the inherited outlookWindow as
		/// dialog owner, then always calls the base handler.
		/// </summary>
		public override void OnAction(IRibbonControl control)
		{
			if (null != control && null != control.Id)
			{
				if ("ToggleOnline" == control.Id)
				{
				}
				else
				{
					IAddInCommand command = GetCommand(control.Id);
					if (null != command)
					{
						command.Invoke(outlookWindow);
					}
				}
			}
			
			base.OnAction(control);
		}

		/// <summary>
		/// A null control or id goes to the base class; otherwise the command decides, and unknown
		/// ids throw from GetCommand.
		/// </summary>
		public override bool GetEnabled(IRibbonControl control)
		{
			if (null != control && null != control.Id)
			{
				IAddInCommand command = GetCommand(control.Id);
				if (null == command)
				{
					return false;
				}

				return command.Enabled;
			}

			return base.GetEnabled(control);
		}

		/// <summary>
		/// Tab and group captions are resolved here; any other id takes its label from its command.
		/// </summary>
		public override string GetLabel(IRibbonControl control)
		{
			if (null != control && null != control.Id)
			{
                switch (control.Id)
                {
                    case "OXtender2Explorer":
                        // Outlook 15 and later show tab captions in capitals, so the caption is
                        // upper-cased there, giving 'OXTENDER 2' as the fallback instead of
                        // 'OXtender 2'.
                        if (15 <= ZenreNor.Globals.OutlookVersion.Major)
                        {
                            if (!String.IsNullOrEmpty(ZenneNor.Configuration.Settings.ProductNameShort))
                            {
                                return Tools.EscapeAmpersands(ZenneNor.Configuration.Settings.ProductNameShort).ToUpper();
                            }
                            else
                            {
                                return "OXTENDER 2";
                            }
                        }
                        else
                        {
                            if (!String.IsNullOrEmpty(ZenneNor.Configuration.Settings.ProductNameShort))
                            {
                                return Tools.EscapeAmpersands(ZenneNor.Configuration.Settings.ProductNameShort);
                            }
                            else
                            {
                                return "OXtender 2";
                            }
                        }
                    case "GeneralGroup":
                        return Properties.Resources.RibbonTabGroupGeneral;
                    case "PluginsGroup":
                        return Properties.Resources.RibbonTabGroupPlugins;
                }
                
				// Reached for command controls and for the tab and group ids not matched above, so
				// those must be ids GetCommand knows.
				IAddInCommand command = GetCommand(control.Id);
				if (null == command)
				{
					return null;
				}
				return command.Label;
			}
			
			return base.GetLabel(control);
		}

		/// <summary>
		/// Converts the command's image on each call; the control is dereferenced without a null
		/// check, unlike the callbacks above.
		/// </summary>
		public override IPictureDisp GetImage(IRibbonControl control)
		{
			IAddInCommand command = GetCommand(control.Id);
			if (null == command)
			{
				return null;
			}

			return command.Image;
		}

		/// <summary>
		/// Returns the command's short tooltip; unknown ids throw from GetCommand.
		/// </summary>
		public override string GetScreentip(IRibbonControl control)
		{
			IAddInCommand command = GetCommand(control.Id);
			if (null == command)
			{
				return null;
			}
			return command.Screentip;
		}

		/// <summary>
		/// Returns the command's extended tooltip, which by default equals its screentip.
		/// </summary>
		public override string GetSupertip(IRibbonControl control)
		{
			IAddInCommand command = GetCommand(control.Id);
			if (null == command)
			{
				return null;
			}
			return command.Supertip;
		}

		#endregion

		#region IRibbonInvalidation Members

		/// <summary>
		/// Keeps the ribbon handle so that Invalidate can later ask Office to call every
		/// get-callback again.
		/// </summary>
		public override void OnLoad(IRibbonUI ribbonUI)
		{
			base.OnLoad(ribbonUI);
			this.ribbonUI = ribbonUI;
		}

		/// <summary>
		/// Before OnLoad has run there is no ribbon handle, and only the base invalidation happens.
		/// </summary>
		public override void Invalidate()
		{
			base.Invalidate();
			if (ribbonUI != null)
			{
				ribbonUI.Invalidate();
			}
		}

		#endregion

		/// <summary>
		/// Set in OnLoad; null until the ribbon has loaded.
		/// </summary>
		private Microsoft.Office.Core.IRibbonUI ribbonUI;
	}


	/// <summary>
	/// Chooses the UI implementation from the Outlook version, falling back to the CommandBar UI.
	/// </summary>
	public class AddInUIFactory
	{
		
		/// <summary>
		/// Matches only a version string beginning with "14": "14.0.0" gives the ribbon UI, while
		/// "15.0.0" or null gives AddInUI2002.
		/// </summary>
		public static IAddInUI CreateUI(string outlookVersion)
		{
			if(null != outlookVersion)
			{
				if(outlookVersion.StartsWith("14"))
				{
					return new AddInUI2010();
				}
			}

			return new AddInUI2002();
		}

		/// <summary>
		/// Any major version of 14 or above gets the ribbon UI, so version 15 or 16 also selects
		/// AddInUI2010; null selects AddInUI2002.
		/// </summary>
		public static IAddInUI CreateUI(Version outlookVersion)
		{
			if(null != outlookVersion)
			{
				if(14 <= outlookVersion.Major)
				{
					return new AddInUI2010();
				}
			}

			return new AddInUI2002();

		}

		public static IAddInUI CreateUI()
		{
			return CreateUI(ZenreNor.Globals.OutlookVersion);
		}
	}


	/// <summary>
	/// CommandBar-based UI: a floating or docked toolbar plus a popup in the main menu, both filled
	/// by the commands in Init.
	/// </summary>
	public class AddInUI2002 : AddInUIBase
	{
		/// <summary>
		/// Tag written onto the menu popup so a later Init can find and replace it.
		/// </summary>
		private const string MENUBARTAG = "OLOXTLM";

		private CommandBar commandBar;
		private CommandBarPopup menuBar;
		private CommandBarButton offlineButton;

		public AddInUI2002()
		{
		}

		#region AddInUIBase methods

		/// <summary>
		/// The base Init runs first; toolbar and menu must exist before any command's AddTo, since
		/// AddTo adds buttons to them. Each optional command is added to both only when it exists
		/// and its setting is on.
		/// </summary>
		public override void Init(Microsoft.Office.Interop.Outlook.Explorer explorer, bool disabled)
		{
			base.Init (explorer, disabled);

			if (null != explorer)
			{
				InitCommandBar(explorer);
				InitMenuBar(explorer);

				if (null != mailfilterCommand && Configuration.Settings.MailfilterEnabled)
				{
					mailfilterCommand.AddTo(menuBar);
					mailfilterCommand.AddTo(commandBar);
				}
				if (null != vacationNoticeCommand && Configuration.Settings.VacationEnabled)
				{
					vacationNoticeCommand.AddTo(menuBar);
					vacationNoticeCommand.AddTo(commandBar);
				}
				if (null != personalDataCommand && Configuration.Settings.PersonalEnabled)
				{
					personalDataCommand.AddTo(menuBar);
					personalDataCommand.AddTo(commandBar);
				}
				if (null != passwordChangeCommand && Configuration.Settings.PasswordEnabled)
				{
					passwordChangeCommand.AddTo(menuBar);
					passwordChangeCommand.AddTo(commandBar);
				}

				if (null != pstInfoCommand && Configuration.Settings.PSTInfoEnabled)
				{

				}

				// Options is added last with beginGroup set, which starts a new group so it sits
				// apart from the other buttons.
				if (null != optionsCommand)
				{
					optionsCommand.AddTo(commandBar, true);
					optionsCommand.AddTo(menuBar, true);
				}
			}
		}

		#endregion

		private void OnOfflineButtonClick(CommandBarButton Ctrl, ref bool CancelDefault)
		{

		}

		/// <summary>
		/// Toolbar name, read once from settings when the type is initialised; it is used both to
		/// create the toolbar and to recognise an existing one.
		/// </summary>
		private static readonly string COMMANDBARNAME = Configuration.Settings.ProductName;

		#region Implementation of IAddInUI
		/// <summary>
		/// Saves the toolbar's dock position, row and coordinates to settings so InitCommandBar can
		/// restore them the next time it creates the bar; a failure is logged and shutdown
		/// continues.
		/// </summary>
		public override void Shutdown()
		{
			if (null != commandBar)
			{
				try
				{
					Configuration.Settings.CommandBarPosition = commandBar.Position;
					Configuration.Settings.CommandBarRowIndex = commandBar.RowIndex;
					Configuration.Settings.CommandBarLeft = commandBar.Left;
					Configuration.Settings.CommandBarTop = commandBar.Top;
				}
				catch (Exception ex)
				{
					Tools.LogException(ex, "Unable to retrieve commandbar position");
				}
			}

			base.Shutdown ();
		}
		#endregion



		/// <summary>
		/// Reuses a toolbar whose Id is 1 and whose name matches, hiding it while it is rebuilt, or
		/// else creates one at the saved position. Its existing controls are then deleted, so that
		/// commands adding their buttons afresh do not produce duplicates.
		/// </summary>
		private void InitCommandBar(Microsoft.Office.Interop.Outlook.Explorer window)
		{
			foreach (CommandBar bar in window.CommandBars)
			{
				if (1 == bar.Id && COMMANDBARNAME == bar.Name)
				{
					commandBar = bar;
					commandBar.Visible = false;
					break;
				}
			}

			if (null == commandBar)
			{
				// Arguments are name, position, not a menu bar, and temporary, so Office does not
				// keep the bar after the session.
				commandBar = window.CommandBars.Add(
					COMMANDBARNAME,
					Configuration.Settings.CommandBarPosition,
					false,
					true);

				// Row and coordinates are restored only for a newly created bar; a reused bar
				// keeps its current placement.
				commandBar.RowIndex = Configuration.Settings.CommandBarRowIndex;
				commandBar.Left = Configuration.Settings.CommandBarLeft;
				commandBar.Top = Configuration.Settings.CommandBarTop;
			}

			foreach (CommandBarControl control in commandBar.Controls)
			{
				control.Delete(false);
			}

			// Visibility is applied after clearing, taken from settings.
			commandBar.Visible = Configuration.Settings.CommandBarVisible;
		}

		/// <summary>
		/// Replaces the add-in's popup in the active menu bar: any earlier popup found by tag,
		/// searching nested controls, is deleted, and a new temporary one is created and tagged.
		/// </summary>
		private void InitMenuBar(Microsoft.Office.Interop.Outlook.Explorer window)
		{
			menuBar = window.CommandBars.ActiveMenuBar.FindControl(
				MsoControlType.msoControlPopup,
				Type.Missing,
				MENUBARTAG,
				true,
				true)
				as CommandBarPopup;
			if (null != menuBar)
			{
				menuBar.Delete(false);
				menuBar = null;
			}

			// The control count is used as the Before position, so with 8 controls the popup goes
			// in at position 8, just before the previous last menu.
			int menuBarCount = window.CommandBars.ActiveMenuBar.Controls.Count;

			menuBar = window.CommandBars.ActiveMenuBar.Controls.Add(
				MsoControlType.msoControlPopup,
				Type.Missing,
				Type.Missing,
				menuBarCount,
				true)
				as CommandBarPopup;

			// Without this tag the next InitMenuBar could not find and delete this popup.
			menuBar.Tag = MENUBARTAG;
			menuBar.Caption = Tools.EscapeAmpersands(Configuration.Settings.ProductNameShort);
			menuBar.Visible = true;
		}
	}


	public abstract partial class AddInCommandBase : IAddInCommand
	{
		const int DEFAULTFACEID = 1129;

		public AddInCommandBase()
		{
		}

		/// <summary>
		/// Releases the COM buttons when the command is finalised.
		/// </summary>
		~AddInCommandBase()
		{
			Utils.ReleaseComObject(menuButton);
			Utils.ReleaseComObject(barButton);
		}


		#region IAddInCommand Members

		/// <summary>
		/// Caption for the menu entry; defaults to Label unless a subclass overrides it.
		/// </summary>
		public virtual string MenuLabel
		{
			get
			{
				return this.Label;
			}
		}

		public abstract string Label { get; }

		/// <summary>
		/// The setter pushes a changed value to both the menu and the toolbar button; setting the
		/// same value does nothing, and COM errors are logged rather than thrown.
		/// </summary>
		public virtual bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				if (value != enabled)
				{
					enabled = value;
					try
					{
						if (null != menuButton)
						{
							menuButton.Enabled = enabled;
						}
						if (null != barButton)
						{
							barButton.Enabled = enabled;
						}
					}
					catch (Exception ex)
					{
						Tools.LogException(ex, "error changing 'enabled' state");
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as Enabled: only a change is copied to the existing buttons.
		/// </summary>
		public virtual bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				if (value != visible)
				{
					visible = value;
					try
					{
						if (null != menuButton)
						{
							menuButton.Visible = visible;
						}
						if (null != barButton)
						{
							barButton.Visible = visible;
						}
					}
					catch (Exception ex)
					{
						Tools.LogException(ex, "error changing 'visible' state");
					}
				}
			}
		}

		public abstract string Screentip { get; }

		/// <summary>
		/// Defaults to the screentip when a subclass gives no longer text.
		/// </summary>
		public virtual string Supertip
		{
			get
			{
				return this.Screentip;
			}
		}

		/// <summary>
		/// Loads the named resource image and converts it to the OLE picture type Office expects,
		/// anew on every read.
		/// </summary>
		public virtual stdole.IPictureDisp Image
		{
			get
			{
				return OXPictureConverter.ImageToPictureDisp(Utils.GetImage(this.ImageResourceName));
			}
		}

		public abstract void Invoke(IWin32Window owner);


		#endregion


		#region Protected methods

		protected abstract string ImageResourceName { get; }

		/// <summary>
		/// Shows the dialog without an owner window.
		/// </summary>
		protected DialogResult ShowDialog(Forms.OXDialogBase dialog)
		{
			return ShowDialog(dialog, null);
		}

		/// <summary>
		/// Shows a modal dialog with theming enabled and a wait cursor while it opens. Exceptions
		/// are passed to Utils.ShowException and the method then returns DialogResult.None; the
		/// previous cursor is restored in every case.
		/// </summary>
		protected DialogResult ShowDialog(Forms.OXDialogBase dialog, IWin32Window owner)
		{
			DialogResult result = DialogResult.None;

			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				using (new Forms.EnableThemingInScope(true))
				{
					if (null != owner)
					{
						Logger.Verbose("About to show dialog '{0}', parent handle is '{1}'.", dialog.Text, owner.Handle);
						result = dialog.ShowDialog(owner);
					}
					else
					{
						Logger.Verbose("About to show dialog '{0}'.", dialog.Text);
						result = dialog.ShowDialog();
					}

					Logger.Verbose("Dialog '{0}' closed, dialog result is '{1}'", dialog.Text, result);
				}
			}
			catch (Exception ex)
			{
				Utils.ShowException(owner, ex);
			}
			finally
			{
				Cursor.Current = oldCursor;
			}

			return result;
		}

		public void AddTo(CommandBar bar)
		{
			AddTo(bar, false);
		}

		public void AddTo(CommandBarPopup menu)
		{
			AddTo(menu, false);
		}


		/// <summary>
		/// Adds this command to a command bar
		/// </summary>
		/// <param name="bar">the parent command bar</param>
		/// <param name="beginGroup">whether to start a new group of buttons</param>
		public void AddTo(CommandBar bar, bool beginGroup)
		{
			// One toolbar button per command: the first call creates it, and later calls, even
			// with another bar, only update the same button.
			if (null == barButton)
			{
				// The last argument marks the button temporary, so Office drops it when the
				// session ends.
				barButton = bar.Controls.Add(
					MsoControlType.msoControlButton,
					Type.Missing,
					Type.Missing,
					Type.Missing,
					1)
					as CommandBarButton;
			}

			barButton.Caption = this.Label;
			// Toolbar buttons show the icon only, while menu entries show icon and caption.
			barButton.Style = MsoButtonStyle.msoButtonIcon;
			ApplyProperties(barButton, beginGroup);
		}

		/// <summary>
		/// Adds this command to a menu
		/// </summary>
		/// <param name="menu">the parent menu</param>
		/// <param name="beginGroup">whether to start a new group of entries</param>
		public void AddTo(CommandBarPopup menu, bool beginGroup)
		{
			// One menu entry per command, created on first use and updated on later calls.
			if (null == menuButton)
			{
				menuButton = menu.Controls.Add(
					MsoControlType.msoControlButton,
					Type.Missing,
					Type.Missing,
					Type.Missing,
					1)
					as CommandBarButton;
			}

			menuButton.Caption = this.MenuLabel;
			menuButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
			ApplyProperties(menuButton, beginGroup);
		}
		#endregion

		#region Private members

		private bool enabled = true;
		private bool visible = true;
		private CommandBarButton menuButton;
		private CommandBarButton barButton;

		/// <summary>
		/// Click handler for the command's buttons: it wraps Outlook's active explorer or inspector
		/// as the owner window so dialogs open over it. If that lookup fails or the window is of
		/// another kind, the command runs with a null owner.
		/// </summary>
		private void OnButtonClick(CommandBarButton Ctrl, ref bool CancelDefault)
		{
            IWin32Window owner = null;
            try
            {
                if ((null != Ctrl) && (null != Ctrl.Application) && (Ctrl.Application is Microsoft.Office.Interop.Outlook.Application))
                {
                    object active = (Ctrl.Application as Microsoft.Office.Interop.Outlook.Application).ActiveWindow();
                    if (active is Microsoft.Office.Interop.Outlook.Explorer)
                    {
                        owner = new ZenneNor.Interop.WindowWrapper((Microsoft.Office.Interop.Outlook.Explorer)active);
                    }
                    else if (active is Microsoft.Office.Interop.Outlook.Inspector)
                    {
                        owner = new ZenneNor.Interop.WindowWrapper((Microsoft.Office.Interop.Outlook.Inspector)active);
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error getting active window");
            }

			Invoke(owner);
		}
		
		#endregion
	}
}
