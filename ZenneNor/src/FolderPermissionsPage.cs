/*
 * Outlook hosts this as a folder property page that lists the folder's permission entries and lets
 * the user edit each entry's rights through six combo boxes. On Load it fills the combo boxes,
 * fetches the Outlook page site, decides read-only mode and adds the folder's entries to the list,
 * sorted into a users group and a groups group. Selecting an entry copies its flags into the
 * detail combo boxes with their handlers detached; editing a detail box writes into that entry's
 * Permission object and recomputes the level box, while picking a level overwrites the whole flag
 * set. Each edit sets Dirty, which notifies the page site, and Apply validates the list and writes
 * it back to the folder only when dirty and writable.
 */
using System;
using ZenneNor.Properties;
using System.Collections.Generic;

namespace ZenneNor
{
	using System.Security.Permissions;
	using System.Windows.Forms;
	using MSOutlook = Microsoft.Office.Interop.Outlook;

	/// <summary>
	/// Exposed to COM so Outlook can host it through the PropertyPage interface; all edits stay on
	/// the Permission objects held by the list items until Apply pushes them to the folder.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class FolderPermissionsPage : UserControl, MSOutlook.PropertyPage
	{
		#region STATIC FIELDS.............................................................................................

		#endregion

		#region Construction/Cleanup

		/// <summary>
		/// A null folder is rejected at once because every later step reads it; loading is deferred
		/// to the Load event, after the control has a parent and a site.
		/// </summary>
		public FolderPermissionsPage(ZenneNor.Interop.OXSimpleFolder simpleFolder)
		{
			if (null == simpleFolder)
				throw new System.ArgumentNullException ("simpleFolder");

			this.simpleFolder = simpleFolder;
			InitializeComponent ();
			this.Load += new EventHandler (this.OnFolderPermissionsPageLoad);
		}

		#endregion

		#region Implementation
		
		#region Events

		/// <summary>
		/// Order matters here: combo boxes must hold their entries before LoadPermissions selects
		/// an item, and the site must exist before anything sets Dirty, because the Dirty setter
		/// calls the site.
		/// </summary>
		private void OnFolderPermissionsPageLoad (object sender, EventArgs e)
		{
			// The previous cursor is kept so the finally block can restore it whether or not
			// loading fails.
			Cursor c = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			this.SuspendLayout ();
			// BeginUpdate and SuspendLayout are paired with EndUpdate and ResumeLayout in the
			// finally block, so the list repaints once after all entries are added.
			this.listViewPermissions.BeginUpdate ();

			try
			{
				// Group index 0 holds users and index 1 holds groups; LoadPermissions and
				// OnButtonAddClick rely on the same order.
				this.listViewPermissions.SmallImageList = Forms.UserListViewItem.ImageListIcons;
				this.listViewPermissions.Groups[0].Header = ZenneNor.Properties.Resources.ListViewGroupUsers;
				this.listViewPermissions.Groups[1].Header = ZenneNor.Properties.Resources.ListViewGroupGroups;

				this.buttonAdd.Image = Utils.GetImage("userrights.png");
				this.buttonRemove.Image = Utils.GetImage("remove_userrights.png");

				// Mail folders get fewer choices, so this has to run before any entry is selected
				// and mapped onto the boxes.
				PopulateComboBoxes(simpleFolder.IsMailFolder);
				// Needed before LoadPermissions, whose selection handler restores Dirty and so
				// reaches the site.
				this.propertyPageSite = GetPropertyPageSite ();
				// Read-only mode is decided once per page load and then gates the buttons, the
				// combo boxes and Apply.
				this.readOnly = CheckReadOnly ();
				EnableComboBoxes(!readOnly);
				this.buttonAdd.Enabled = !readOnly;
				this.buttonRemove.Enabled = !readOnly;
				LoadPermissions ();
				// Marks the freshly loaded state as unchanged and tells the site so.
				this.Dirty = false;
			}
			catch(Exception ex)
			{
				// Any failure is shown to the user; the finally block still restores the list,
				// layout and cursor.
				Utils.ShowException (ex);
			}
			finally
			{
				this.listViewPermissions.EndUpdate ();
				Cursor.Current = c;
				this.ResumeLayout ();
			}

			// Runs after layout is resumed; failures here are only logged because the entries are
			// already loaded.
			if (this.listViewPermissions.Items != null && 0 < this.listViewPermissions.Items.Count)
			{
				try
				{
					this.listViewPermissions.Select ();
					this.listViewPermissions.Items[0].Selected = true;
					SendKeys.Send ("{.}");	// workaround horizontal scroll issue
				}
				catch(Exception exception)
				{
					// Selection and the key send are cosmetic, so an error is logged instead of
					// shown.
					Public.Tools.LogException (exception, "error refreshing listview");
				} 
			}
		}

		#endregion

		#region Private Helper

		/// <summary>
		/// Returns true for read-only. It is read-only when the folder is missing, denies
		/// permission changes, or is a public or shared folder; otherwise non-mail folders are
		/// editable and mail folders depend on the server's capability bits.
		/// </summary>
		private bool CheckReadOnly()
		{
			if (null == this.simpleFolder || false == this.simpleFolder.CanChangePermissions)
				return true;
			if (this.simpleFolder.IsPublicFolders || this.simpleFolder.IsSharedFolders)
				return true;

			if (this.simpleFolder.IsMailFolder)
			{
				// int.MinValue is the marker for capabilities that have not been fetched yet.
				int capabilities = this.simpleFolder.Capabilities;
				// mail capabilities not yet fetched -> try again!
				if (int.MinValue == capabilities)
				{
					try
					{
						// Caches a valid result on the folder so later pages skip the server
						// request.
						capabilities = LoadCapabilities (this.simpleFolder.Id);
						if (int.MinValue != capabilities)
							this.simpleFolder.Capabilities = capabilities;
					}
					catch(Exception e)
					{
						// A failed request is reported with the folder's display name and the page
						// falls back to read-only.
						Utils.ShowException (e, string.Format(Properties.Resources.ErrorLoadingMailFolderCapabilities, this.simpleFolder.DisplayName));
						return true;
					}
				}

                // Still the marker value, either because the server returned it or because nothing
                // was cached, so editing is refused.
                if (int.MinValue == capabilities)
                {
                    Logger.Warning ("Unable to get capabilities, assuming read only mode.");
                    return true;
                }
				else
				{
					// Only bit 0x0001 decides: capabilities 0x0003 gives 0x0003 & 0x0001 = 1, so
					// editable; 0x0002 gives 0, so read-only.
					if (0x0001 == (0x0001 & capabilities))
					{
						Logger.Verbose ("Mailfolder capabilities are '{0}', mailing system supports permissions.", capabilities);
	                    return false;
					}
					else
					{
						Logger.Verbose ("Mailfolder capabilities are '{0}', mailing system does not support permissions.", capabilities);
						return true;
					}
				}
			}

			// Non-mail folders that passed the checks above are editable.
			return false;  // default case
		}

		/// <summary>
		/// Asks the server for one folder and returns its Capabilities value; exceptions are not
		/// caught here and reach CheckReadOnly.
		/// </summary>
		private int LoadCapabilities(string folderID)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				Logger.Verbose ("About to get capabilities for folder '{0}'...", folderID);
				// The request is built from the folder id and the literal arguments "0" and "313"
				// as given.
				Public.Ajax.Folders.FolderGetRequest fgr = new Public.Ajax.Folders.FolderGetRequest (folderID, "0", "313");
				Public.Ajax.Folders.FolderGetResponse response = fgr.GetResponse();
				int capabilities = response.Folder.Capabilities;
				Logger.Verbose ("Successfully got capabilitites for for folder '{0}', value is '{1}'.", folderID, capabilities);
				return capabilities;
			}
			finally
			{
				// Resets to the default cursor, not the one that was showing before; the Load
				// handler restores its own saved cursor afterwards.
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Fills the six combo boxes with resource strings. Mail folders leave out levels 4 and 5
		/// and every own-objects option. The handlers and ReselectRole match entries by comparing
		/// text with these same resource strings, so each entry's text is what identifies its
		/// meaning.
		/// </summary>
		private void PopulateComboBoxes(bool isMailFolder)
		{
			this.comboBoxLevels.Items.Clear ();
			this.comboBoxLevels.Items.Add (ZenneNor.Properties.Resources.PermissionLevel0);
			this.comboBoxLevels.Items.Add (ZenneNor.Properties.Resources.PermissionLevel1);
			this.comboBoxLevels.Items.Add (ZenneNor.Properties.Resources.PermissionLevel2);
			this.comboBoxLevels.Items.Add (ZenneNor.Properties.Resources.PermissionLevel3);
			if (false == isMailFolder)
			{
				this.comboBoxLevels.Items.Add (ZenneNor.Properties.Resources.PermissionLevel4);
				this.comboBoxLevels.Items.Add (ZenneNor.Properties.Resources.PermissionLevel5);
			}
			this.comboBoxLevels.Items.Add (ZenneNor.Properties.Resources.PermissionLevel6);
			this.comboBoxLevels.Items.Add (ZenneNor.Properties.Resources.PermissionLevel7);
			this.comboBoxLevels.Items.Add (ZenneNor.Properties.Resources.PermissionLevel8);
			this.comboBoxLevels.Items.Add (ZenneNor.Properties.Resources.PermissionLevelCustom);

			this.comboBoxChangeRights.Items.Clear ();
			this.comboBoxChangeRights.Items.Add (ZenneNor.Properties.Resources.ChangeRightsNoPermission);
			this.comboBoxChangeRights.Items.Add (ZenneNor.Properties.Resources.ChangeRightsAdmin);

			this.comboBoxFolderRights.Items.Clear ();
			this.comboBoxFolderRights.Items.Add (ZenneNor.Properties.Resources.FolderRightsNone);
			this.comboBoxFolderRights.Items.Add (ZenneNor.Properties.Resources.FolderRightsFolderVisible);
			this.comboBoxFolderRights.Items.Add (ZenneNor.Properties.Resources.FolderRightsCreateObjects);
			this.comboBoxFolderRights.Items.Add (ZenneNor.Properties.Resources.FolderRightsCreateSubfolders);
			this.comboBoxFolderRights.Items.Add (ZenneNor.Properties.Resources.FolderRightsAdmin);

			this.comboBoxReadRights.Items.Clear ();
			this.comboBoxReadRights.Items.Add (ZenneNor.Properties.Resources.ReadRightsNone);
			if (false == isMailFolder)
				this.comboBoxReadRights.Items.Add (ZenneNor.Properties.Resources.ReadRightsOwnObjects);
			this.comboBoxReadRights.Items.Add (ZenneNor.Properties.Resources.ReadRightsAllObjects);
			this.comboBoxReadRights.Items.Add (ZenneNor.Properties.Resources.ReadRightsAdmin);

			this.comboBoxModifyRights.Items.Clear ();
			this.comboBoxModifyRights.Items.Add (ZenneNor.Properties.Resources.ModifyRightsNone);
			if (false == isMailFolder)
				this.comboBoxModifyRights.Items.Add (ZenneNor.Properties.Resources.ModifyRightsOwnObjects);
			this.comboBoxModifyRights.Items.Add (ZenneNor.Properties.Resources.ModifyRightsAllObjects);
			this.comboBoxModifyRights.Items.Add (ZenneNor.Properties.Resources.ModifyRightsAdmin);

			this.comboBoxDeleteRights.Items.Clear ();
			this.comboBoxDeleteRights.Items.Add (ZenneNor.Properties.Resources.DeleteRightsNone);
			if (false == isMailFolder)
				this.comboBoxDeleteRights.Items.Add (ZenneNor.Properties.Resources.DeleteRightsOwnObjects);
			this.comboBoxDeleteRights.Items.Add (ZenneNor.Properties.Resources.DeleteRightsAllObjects);
			this.comboBoxDeleteRights.Items.Add (ZenneNor.Properties.Resources.DeleteRightsAdmin);
		}

		#endregion


		#region Implementation PropertyPage
 
		/// <summary>
		/// Called by Outlook when the user confirms the sheet. Dirty is cleared before saving and
		/// set again if saving fails, so the site keeps the page marked as changed and a later
		/// Apply can retry; read-only pages never save.
		/// </summary>
		public void Apply()
		{
			if(Dirty && false == readOnly)
			{
				Dirty = false;
				if(false == SavePermissions())
				{
					Dirty = true;
					return;
				}
			}
		}

		/// <summary>
		/// The setter notifies the site on every assignment, even when the value is unchanged, and
		/// needs propertyPageSite to be set already.
		/// </summary>
		public bool Dirty
		{
			get { return dirty; }
			set
			{
				dirty = value;
				propertyPageSite.OnStatusChange();
			}
		}
 
		/// <summary>
		/// No help is offered; both ref arguments are left as passed in.
		/// </summary>
		public void GetPageInfo(ref string HelpFile, ref int HelpContext)
		{
		}

		/// <summary>
		/// -518 is the standard OLE caption dispatch id, which the host reads to get the page's tab
		/// title.
		/// </summary>
		[System.Runtime.InteropServices.DispId(-518)]
		public string Caption
		{
		   get
		   {
			  return ZenneNor.Properties.Resources.PermissionsPropertyPageTitle;
		   }
		}

		// This method returns the Property Page site when requested by Outlook.
		// The site pointer must be retrieved through reflection as it is otherwise unavailable.
		private MSOutlook.PropertyPageSite GetPropertyPageSite()
		{
			// Under Mono the hosting property sheet is the parent (Utils.FormsWithoutOleObject).
			if (Utils.FormsWithoutOleObject)
				return Parent as MSOutlook.PropertyPageSite;
			// Get assembly Qualified name for System.Windows.Forms,
			// building with the fully Qualified name for mscorlib,
			// replacing mscorlib.dll with System.Windows.Forms.dll.
			System.Type systemType = typeof(System.Object);
			string assemblyName = systemType.Assembly.CodeBase;
			assemblyName = assemblyName.Replace("mscorlib.dll", "System.Windows.Forms.dll");
			assemblyName = assemblyName.Replace("file:///", "");
			// Reads the full assembly name from that file so Type.GetType can resolve a type
			// inside it.
			assemblyName = System.Reflection.AssemblyName.GetAssemblyName(assemblyName).FullName;
			// The qualified name targets the internal UnsafeNativeMethods type, whose nested
			// IOleObject interface carries GetClientSite.
			System.Type compType = System.Type.GetType(System.Reflection.Assembly.CreateQualifiedName(assemblyName,
				"System.Windows.Forms.UnsafeNativeMethods"));

			// Gets the nested class IOleObject using reflection.
			System.Type oleObjType = compType.GetNestedType("IOleObject");

			// Get the GetClientSite method from IOleObject
			System.Reflection.MethodInfo info = oleObjType.GetMethod("GetClientSite");
			// Invoke the appropriate creation process using reflection (late binding).
			object siteObj = info.Invoke(this, null);
			// The direct cast throws InvalidCastException if the returned site is not an Outlook
			// PropertyPageSite.
			return (MSOutlook.PropertyPageSite)siteObj;
		}
		
		#endregion

		/// <summary>
		/// Adds one list item per permission of the folder and then shows the first one in the
		/// detail boxes. A null or empty array adds nothing and only logs the timing.
		/// </summary>
		private void LoadPermissions()
		{
			DateTime beginTime = DateTime.Now;
			Public.Ajax.Folders.Permission[] permissions = this.simpleFolder.Permissions;
			
			if (null != permissions && 0 < permissions.Length)
			{
				this.Cursor = Cursors.WaitCursor;
				
				try
				{
					int size = permissions.Length;
					Logger.Verbose ("Folder contains {0} permissions, resolving users and groups.", size);

					// Each entry goes to group 1 when its Group flag is set and to group 0
					// otherwise.
					for (int i = 0; i < size; i++)
						this.listViewPermissions.Items.Add(
							new Forms.UserListViewItem (permissions[i],
							this.listViewPermissions.Groups[permissions[i].Group ? 1 : 0]));

					this.listViewPermissions.Columns[0].AutoResize (ColumnHeaderAutoResizeStyle.ColumnContent);
					this.listViewPermissions.Columns[1].AutoResize (ColumnHeaderAutoResizeStyle.ColumnContent);
					this.listViewPermissions.Items[0].Selected = true;
					this.listViewPermissions.Select();

					// Runs the selection handler directly so the detail boxes show the first entry
					// and the read-only enabling is applied.
					OnListViewPermissionsSelectedIndexChanged (this.listViewPermissions, null);
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
			}
			
			Logger.Verbose ("LoadPermissions complete, {0} ms elapsed", DateTime.Now.Subtract (beginTime).TotalMilliseconds); 
		}

		/// <summary>
		/// Builds the array from the Permission object of each item in list order, so removed
		/// entries are simply absent. The array is checked first and only assigned to the folder if
		/// the check does not throw; any exception is shown and reported as false to Apply.
		/// </summary>
		private bool SavePermissions()
		{
			Logger.Info ("About to store changed permissions for folder '{0}'", this.simpleFolder.DisplayName);
			List<Public.Ajax.Folders.Permission> permissions = new List<Public.Ajax.Folders.Permission> ();

			foreach (Forms.UserListViewItem uli in this.listViewPermissions.Items)
			{
				permissions.Add(uli.Permission);
			}

			Public.Ajax.Folders.Permission[] permissionsToSave = permissions.ToArray();

			try
			{
				Interop.PermissionHelper.CheckPermissions(this.simpleFolder, permissionsToSave);
				this.simpleFolder.Permissions = permissionsToSave;
				return true;
			}
			catch(Exception e)
			{
				Utils.ShowException (e, string.Format (ZenneNor.Properties.Resources.ErrorStoringPermissions, this.simpleFolder.DisplayName));
				return false;
			}
		}

		/// <summary>
		/// Creates the controls, applies sizes and texts from resources and wires every event
		/// handler; the two list groups are loaded from resources in the order the code indexes
		/// them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderPermissionsPage));
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.listViewPermissions = new System.Windows.Forms.ListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderEMail = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxDeleteRights = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.comboBoxModifyRights = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBoxReadRights = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.comboBoxFolderRights = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBoxChangeRights = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.labelLine = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.comboBoxLevels = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonAdd
			// 
			resources.ApplyResources(this.buttonAdd, "buttonAdd");
			this.buttonAdd.Name = "buttonAdd";
			this.toolTip.SetToolTip(this.buttonAdd, resources.GetString("buttonAdd.ToolTip"));
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.OnButtonAddClick);
			// 
			// buttonRemove
			// 
			resources.ApplyResources(this.buttonRemove, "buttonRemove");
			this.buttonRemove.Name = "buttonRemove";
			this.toolTip.SetToolTip(this.buttonRemove, resources.GetString("buttonRemove.ToolTip"));
			this.buttonRemove.UseVisualStyleBackColor = true;
			this.buttonRemove.Click += new System.EventHandler(this.OnButtonRemoveClick);
			// 
			// listViewPermissions
			// 
			resources.ApplyResources(this.listViewPermissions, "listViewPermissions");
			this.listViewPermissions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderEMail});
			this.listViewPermissions.FullRowSelect = true;
			this.listViewPermissions.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewPermissions.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewPermissions.Groups1")))});
			this.listViewPermissions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewPermissions.HideSelection = false;
			this.listViewPermissions.MultiSelect = false;
			this.listViewPermissions.Name = "listViewPermissions";
			this.listViewPermissions.ShowItemToolTips = true;
			this.listViewPermissions.UseCompatibleStateImageBehavior = false;
			this.listViewPermissions.View = System.Windows.Forms.View.Details;
			this.listViewPermissions.SelectedIndexChanged += new System.EventHandler(this.OnListViewPermissionsSelectedIndexChanged);
			// 
			// columnHeaderName
			// 
			resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
			// 
			// columnHeaderEMail
			// 
			resources.ApplyResources(this.columnHeaderEMail, "columnHeaderEMail");
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// comboBoxDeleteRights
			// 
			resources.ApplyResources(this.comboBoxDeleteRights, "comboBoxDeleteRights");
			this.comboBoxDeleteRights.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDeleteRights.FormattingEnabled = true;
			this.comboBoxDeleteRights.Name = "comboBoxDeleteRights";
			this.comboBoxDeleteRights.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxDeleteRightsSelectedIndexChanged);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// comboBoxModifyRights
			// 
			resources.ApplyResources(this.comboBoxModifyRights, "comboBoxModifyRights");
			this.comboBoxModifyRights.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxModifyRights.FormattingEnabled = true;
			this.comboBoxModifyRights.Name = "comboBoxModifyRights";
			this.comboBoxModifyRights.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxModifyRightsSelectedIndexChanged);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// comboBoxReadRights
			// 
			resources.ApplyResources(this.comboBoxReadRights, "comboBoxReadRights");
			this.comboBoxReadRights.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxReadRights.FormattingEnabled = true;
			this.comboBoxReadRights.Name = "comboBoxReadRights";
			this.comboBoxReadRights.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxReadRightsSelectedIndexChanged);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// comboBoxFolderRights
			// 
			resources.ApplyResources(this.comboBoxFolderRights, "comboBoxFolderRights");
			this.comboBoxFolderRights.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFolderRights.FormattingEnabled = true;
			this.comboBoxFolderRights.Name = "comboBoxFolderRights";
			this.comboBoxFolderRights.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxFolderRightsSelectedIndexChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// comboBoxChangeRights
			// 
			resources.ApplyResources(this.comboBoxChangeRights, "comboBoxChangeRights");
			this.comboBoxChangeRights.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChangeRights.FormattingEnabled = true;
			this.comboBoxChangeRights.Name = "comboBoxChangeRights";
			this.comboBoxChangeRights.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxChangeRightsSelectedIndexChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// labelLine
			// 
			resources.ApplyResources(this.labelLine, "labelLine");
			this.labelLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelLine.Name = "labelLine";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label7.Name = "label7";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label8.Name = "label8";
			// 
			// comboBoxLevels
			// 
			resources.ApplyResources(this.comboBoxLevels, "comboBoxLevels");
			this.comboBoxLevels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLevels.FormattingEnabled = true;
			this.comboBoxLevels.Name = "comboBoxLevels";
			this.comboBoxLevels.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxLevelsSelectedIndexChanged);
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// FolderPermissionsPage
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.comboBoxLevels);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.comboBoxDeleteRights);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.comboBoxModifyRights);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.comboBoxReadRights);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.comboBoxFolderRights);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.comboBoxChangeRights);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.listViewPermissions);
			this.Controls.Add(this.labelLine);
			this.Name = "FolderPermissionsPage";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Mirrors the selected entry into the detail boxes. Each box's handler is detached while
		/// its SelectedItem is set, so showing an entry never writes back into it. The chains test
		/// the highest right first, so an entry with both Folder_Admin and Folder_SeeFolder shows
		/// Admin; if no flag matches, the box keeps its previous choice.
		/// </summary>
		private void OnListViewPermissionsSelectedIndexChanged(object sender, EventArgs e)
		{
			bool prevDirty = this.Dirty;
			this.SuspendLayout();
			try
			{
				// Zero selected items, as after a removal, disables every edit control.
				if (1 != this.listViewPermissions.SelectedItems.Count)
				{
					this.EnableComboBoxes(false);
					this.buttonRemove.Enabled = false;
					return;
				}

				this.EnableComboBoxes(!readOnly);
				this.buttonRemove.Enabled = !readOnly;
				
				Forms.UserListViewItem uli = this.listViewPermissions.SelectedItems[0] as ZenneNor.Forms.UserListViewItem;
				Public.Ajax.Folders.Permission permission = uli.Permission;

				this.comboBoxChangeRights.SelectedIndexChanged -= this.OnComboBoxChangeRightsSelectedIndexChanged;
				if (permission.Admin_ModifyPermissions)
					this.comboBoxChangeRights.SelectedItem = ZenneNor.Properties.Resources.ChangeRightsAdmin;
				else if (permission.Admin_NoPermissions)
					this.comboBoxChangeRights.SelectedItem = ZenneNor.Properties.Resources.ChangeRightsNoPermission;
				this.comboBoxChangeRights.SelectedIndexChanged += this.OnComboBoxChangeRightsSelectedIndexChanged;

				this.comboBoxFolderRights.SelectedIndexChanged -= this.OnComboBoxFolderRightsSelectedIndexChanged;
				if (permission.Folder_Admin)
					this.comboBoxFolderRights.SelectedItem = ZenneNor.Properties.Resources.FolderRightsAdmin;
				else if (permission.Folder_CreateSubfolders)
					this.comboBoxFolderRights.SelectedItem = ZenneNor.Properties.Resources.FolderRightsCreateSubfolders;
				else if (permission.Folder_CreateObjects)
					this.comboBoxFolderRights.SelectedItem = ZenneNor.Properties.Resources.FolderRightsCreateObjects;
				else if (permission.Folder_SeeFolder)
					this.comboBoxFolderRights.SelectedItem = ZenneNor.Properties.Resources.FolderRightsFolderVisible;
				else if (permission.Folder_NoPermissions)
					this.comboBoxFolderRights.SelectedItem = ZenneNor.Properties.Resources.FolderRightsNone;
				this.comboBoxFolderRights.SelectedIndexChanged += this.OnComboBoxFolderRightsSelectedIndexChanged;

				this.comboBoxReadRights.SelectedIndexChanged -= this.OnComboBoxReadRightsSelectedIndexChanged;
				if (permission.Read_Admin)
					this.comboBoxReadRights.SelectedItem = ZenneNor.Properties.Resources.ReadRightsAdmin;
				else if (permission.Read_AllObjects)
					this.comboBoxReadRights.SelectedItem = ZenneNor.Properties.Resources.ReadRightsAllObjects;
				else if (permission.Read_OwnObjects)
					this.comboBoxReadRights.SelectedItem = ZenneNor.Properties.Resources.ReadRightsOwnObjects;
				else if (permission.Read_NoPermissions)
					this.comboBoxReadRights.SelectedItem = ZenneNor.Properties.Resources.ReadRightsNone;
				this.comboBoxReadRights.SelectedIndexChanged += this.OnComboBoxReadRightsSelectedIndexChanged;

				this.comboBoxModifyRights.SelectedIndexChanged -= this.OnComboBoxModifyRightsSelectedIndexChanged;
				if (permission.Modify_Admin)
					this.comboBoxModifyRights.SelectedItem = ZenneNor.Properties.Resources.ModifyRightsAdmin;
				else if (permission.Modify_AllObjects)
					this.comboBoxModifyRights.SelectedItem = ZenneNor.Properties.Resources.ModifyRightsAllObjects;
				else if (permission.Modify_OwnObjects)
					this.comboBoxModifyRights.SelectedItem = ZenneNor.Properties.Resources.ModifyRightsOwnObjects;
				else if (permission.Modify_NoPermissions)
					this.comboBoxModifyRights.SelectedItem = ZenneNor.Properties.Resources.ModifyRightsNone;
				this.comboBoxModifyRights.SelectedIndexChanged += this.OnComboBoxModifyRightsSelectedIndexChanged;

				this.comboBoxDeleteRights.SelectedIndexChanged -= this.OnComboBoxDeleteRightsSelectedIndexChanged;
				if (permission.Delete_Admin)
					this.comboBoxDeleteRights.SelectedItem = ZenneNor.Properties.Resources.DeleteRightsAdmin;
				else if (permission.Delete_AllObjects)
					this.comboBoxDeleteRights.SelectedItem = ZenneNor.Properties.Resources.DeleteRightsAllObjects;
				else if (permission.Delete_OwnObjects)
					this.comboBoxDeleteRights.SelectedItem = ZenneNor.Properties.Resources.DeleteRightsOwnObjects;
				else if (permission.Delete_NoPermissions)
					this.comboBoxDeleteRights.SelectedItem = ZenneNor.Properties.Resources.DeleteRightsNone;
				this.comboBoxDeleteRights.SelectedIndexChanged += this.OnComboBoxDeleteRightsSelectedIndexChanged;
			}
			finally
			{
				// The finally block also runs after the early return; ReselectRole then returns at
				// once because the selection count is not one.
				this.ReselectRole ();
				this.InvalidateComboBoxes ();
				// Restored after ReselectRole because setting the level box there can fire its
				// handler, which sets Dirty to true; merely viewing an entry must not mark the
				// page changed.
				this.Dirty = prevDirty;
				this.ResumeLayout ();
			}
		}

		/// <summary>
		/// Asks each combo box to repaint; each null check skips a box that has not been created.
		/// </summary>
		private void InvalidateComboBoxes()
		{
			if (null != this.comboBoxChangeRights)
				this.comboBoxChangeRights.Invalidate ();
			if (null != this.comboBoxDeleteRights)
				this.comboBoxDeleteRights.Invalidate ();
			if (null != this.comboBoxFolderRights)
				this.comboBoxFolderRights.Invalidate ();
			if (null != this.comboBoxLevels)
				this.comboBoxLevels.Invalidate ();
			if (null != this.comboBoxModifyRights)
				this.comboBoxModifyRights.Invalidate ();
			if (null != this.comboBoxReadRights)
				this.comboBoxReadRights.Invalidate ();
		}

		private void InvalidateListview()
		{
			if (null != this.listViewPermissions)
				this.listViewPermissions.Invalidate ();
		}

		/// <summary>
		/// Sets exactly one of the two admin flags to true, the one whose text matches the chosen
		/// entry, then recomputes the level box.
		/// </summary>
		private void OnComboBoxChangeRightsSelectedIndexChanged(object sender, EventArgs e)
		{
			if (1 != this.listViewPermissions.SelectedItems.Count)
				return;

			Forms.UserListViewItem uli = this.listViewPermissions.SelectedItems[0] as ZenneNor.Forms.UserListViewItem;
			Public.Ajax.Folders.Permission permission = uli.Permission;

			permission.Admin_NoPermissions = ZenneNor.Properties.Resources.ChangeRightsNoPermission == this.comboBoxChangeRights.SelectedItem.ToString();
			permission.Admin_ModifyPermissions = ZenneNor.Properties.Resources.ChangeRightsAdmin == this.comboBoxChangeRights.SelectedItem.ToString();

			this.ReselectRole ();
			this.Dirty = true;
		}

		/// <summary>
		/// Choosing an entry sets its matching folder flag and clears the other four; choosing the
		/// subfolders entry, for example, leaves only Folder_CreateSubfolders true among them.
		/// </summary>
		private void OnComboBoxFolderRightsSelectedIndexChanged(object sender, EventArgs e)
		{
			if (1 != this.listViewPermissions.SelectedItems.Count)
				return;

			Forms.UserListViewItem uli = this.listViewPermissions.SelectedItems[0] as ZenneNor.Forms.UserListViewItem;
			Public.Ajax.Folders.Permission permission = uli.Permission;

			permission.Folder_NoPermissions = ZenneNor.Properties.Resources.FolderRightsNone == this.comboBoxFolderRights.SelectedItem.ToString();
			permission.Folder_SeeFolder = ZenneNor.Properties.Resources.FolderRightsFolderVisible == this.comboBoxFolderRights.SelectedItem.ToString();
			permission.Folder_CreateObjects = ZenneNor.Properties.Resources.FolderRightsCreateObjects == this.comboBoxFolderRights.SelectedItem.ToString();
			permission.Folder_CreateSubfolders = ZenneNor.Properties.Resources.FolderRightsCreateSubfolders == this.comboBoxFolderRights.SelectedItem.ToString();
			permission.Folder_Admin = ZenneNor.Properties.Resources.FolderRightsAdmin == this.comboBoxFolderRights.SelectedItem.ToString();
			
			this.ReselectRole ();
			this.Dirty = true;
		}

		/// <summary>
		/// For mail folders the own-objects entry is absent, so after an edit Read_OwnObjects ends
		/// up false.
		/// </summary>
		private void OnComboBoxReadRightsSelectedIndexChanged(object sender, EventArgs e)
		{
			if (1 != this.listViewPermissions.SelectedItems.Count)
				return;

			Forms.UserListViewItem uli = this.listViewPermissions.SelectedItems[0] as ZenneNor.Forms.UserListViewItem;
			Public.Ajax.Folders.Permission permission = uli.Permission;

			permission.Read_NoPermissions = ZenneNor.Properties.Resources.ReadRightsNone == this.comboBoxReadRights.SelectedItem.ToString();
			permission.Read_OwnObjects = ZenneNor.Properties.Resources.ReadRightsOwnObjects == this.comboBoxReadRights.SelectedItem.ToString();
			permission.Read_AllObjects = ZenneNor.Properties.Resources.ReadRightsAllObjects == this.comboBoxReadRights.SelectedItem.ToString();
			permission.Read_Admin = ZenneNor.Properties.Resources.ReadRightsAdmin == this.comboBoxReadRights.SelectedItem.ToString();

			this.ReselectRole ();
			this.Dirty = true;
		}

		/// <summary>
		/// Same pattern as the read rights: one modify flag true and the rest cleared.
		/// </summary>
		private void OnComboBoxModifyRightsSelectedIndexChanged(object sender, EventArgs e)
		{
			if (1 != this.listViewPermissions.SelectedItems.Count)
				return;

			Forms.UserListViewItem uli = this.listViewPermissions.SelectedItems[0] as ZenneNor.Forms.UserListViewItem;
			Public.Ajax.Folders.Permission permission = uli.Permission;

			permission.Modify_NoPermissions = ZenneNor.Properties.Resources.ModifyRightsNone == this.comboBoxModifyRights.SelectedItem.ToString();
			permission.Modify_OwnObjects = ZenneNor.Properties.Resources.ModifyRightsOwnObjects == this.comboBoxModifyRights.SelectedItem.ToString();
			permission.Modify_AllObjects = ZenneNor.Properties.Resources.ModifyRightsAllObjects == this.comboBoxModifyRights.SelectedItem.ToString();
			permission.Modify_Admin = ZenneNor.Properties.Resources.ModifyRightsAdmin == this.comboBoxModifyRights.SelectedItem.ToString();

			this.ReselectRole ();
			this.Dirty = true;
		}

		/// <summary>
		/// Same pattern for delete rights; ReselectRole afterwards may switch the level box to
		/// Custom.
		/// </summary>
		private void OnComboBoxDeleteRightsSelectedIndexChanged(object sender, EventArgs e)
		{
			if (1 != this.listViewPermissions.SelectedItems.Count)
				return;

			Forms.UserListViewItem uli = this.listViewPermissions.SelectedItems[0] as ZenneNor.Forms.UserListViewItem;
			Public.Ajax.Folders.Permission permission = uli.Permission;

			permission.Delete_NoPermissions = ZenneNor.Properties.Resources.DeleteRightsNone == this.comboBoxDeleteRights.SelectedItem.ToString();
			permission.Delete_OwnObjects = ZenneNor.Properties.Resources.DeleteRightsOwnObjects == this.comboBoxDeleteRights.SelectedItem.ToString();
			permission.Delete_AllObjects = ZenneNor.Properties.Resources.DeleteRightsAllObjects == this.comboBoxDeleteRights.SelectedItem.ToString();
			permission.Delete_Admin = ZenneNor.Properties.Resources.DeleteRightsAdmin == this.comboBoxDeleteRights.SelectedItem.ToString();

			this.ReselectRole ();
			this.Dirty = true;
		}

		/// <summary>
		/// Picks the level whose flag set equals the entry's flags exactly; any extra or missing
		/// bit gives Custom. For example, Folder_CreateObjects | Read_AllObjects selects level 3,
		/// while adding Modify_OwnObjects to that set matches no level and selects Custom. The
		/// table must stay in step with OnComboBoxLevelsSelectedIndexChanged.
		/// </summary>
		private void ReselectRole()
		{
			if (1 != this.listViewPermissions.SelectedItems.Count)
				return;

			Forms.UserListViewItem uli = this.listViewPermissions.SelectedItems[0] as ZenneNor.Forms.UserListViewItem;
			Public.Ajax.Folders.PermissionFlags permissionFlags = uli.Permission.PermissionFlags;

			if (Public.Ajax.Folders.PermissionFlags.Folder_NoPermissions == permissionFlags)
				this.comboBoxLevels.SelectedItem = ZenneNor.Properties.Resources.PermissionLevel0;
			else if (Public.Ajax.Folders.PermissionFlags.Folder_CreateObjects == permissionFlags)
				this.comboBoxLevels.SelectedItem = ZenneNor.Properties.Resources.PermissionLevel1;
			else if ((Public.Ajax.Folders.PermissionFlags.Folder_SeeFolder
				| Public.Ajax.Folders.PermissionFlags.Read_AllObjects) == permissionFlags)
				this.comboBoxLevels.SelectedItem = ZenneNor.Properties.Resources.PermissionLevel2;
			else if ((Public.Ajax.Folders.PermissionFlags.Folder_CreateObjects
				| Public.Ajax.Folders.PermissionFlags.Read_AllObjects) == permissionFlags)
				this.comboBoxLevels.SelectedItem = ZenneNor.Properties.Resources.PermissionLevel3;
			else if ((Public.Ajax.Folders.PermissionFlags.Folder_CreateObjects
				| Public.Ajax.Folders.PermissionFlags.Read_AllObjects
				| Public.Ajax.Folders.PermissionFlags.Modify_OwnObjects
				| Public.Ajax.Folders.PermissionFlags.Delete_OwnObjects) == permissionFlags)
				this.comboBoxLevels.SelectedItem = ZenneNor.Properties.Resources.PermissionLevel4;
			else if ((Public.Ajax.Folders.PermissionFlags.Folder_CreateSubfolders
				| Public.Ajax.Folders.PermissionFlags.Read_AllObjects
				| Public.Ajax.Folders.PermissionFlags.Modify_OwnObjects
				| Public.Ajax.Folders.PermissionFlags.Delete_OwnObjects) == permissionFlags)
				this.comboBoxLevels.SelectedItem = ZenneNor.Properties.Resources.PermissionLevel5;
			else if ((Public.Ajax.Folders.PermissionFlags.Folder_CreateObjects
				| Public.Ajax.Folders.PermissionFlags.Read_AllObjects
				| Public.Ajax.Folders.PermissionFlags.Modify_AllObjects
				| Public.Ajax.Folders.PermissionFlags.Delete_AllObjects) == permissionFlags)
				this.comboBoxLevels.SelectedItem = ZenneNor.Properties.Resources.PermissionLevel6;
			else if ((Public.Ajax.Folders.PermissionFlags.Folder_CreateSubfolders
				| Public.Ajax.Folders.PermissionFlags.Read_AllObjects
				| Public.Ajax.Folders.PermissionFlags.Modify_AllObjects
				| Public.Ajax.Folders.PermissionFlags.Delete_AllObjects) == permissionFlags)
				this.comboBoxLevels.SelectedItem = ZenneNor.Properties.Resources.PermissionLevel7;
			else if ((Public.Ajax.Folders.PermissionFlags.Folder_Admin
				| Public.Ajax.Folders.PermissionFlags.Read_Admin
				| Public.Ajax.Folders.PermissionFlags.Modify_Admin
				| Public.Ajax.Folders.PermissionFlags.Delete_Admin
				| Public.Ajax.Folders.PermissionFlags.Admin_ModifyPermissions) == permissionFlags)
				this.comboBoxLevels.SelectedItem = ZenneNor.Properties.Resources.PermissionLevel8;
			else
				this.comboBoxLevels.SelectedItem = ZenneNor.Properties.Resources.PermissionLevelCustom;
		}

		/// <summary>
		/// Shows the user picker and adds each returned item whose Id is not already in the list,
		/// placing it in the groups group when IsGroup is set. Dirty is set whenever the dialog
		/// returns a non-empty selection, even if every item was a duplicate; any exception is
		/// shown to the user.
		/// </summary>
		private void OnButtonAddClick(object sender, EventArgs e)
		{
			try
			{
				Forms.SelectUsersDialog dialog = new ZenneNor.Forms.SelectUsersDialog();
				if (DialogResult.OK == dialog.ShowDialog (this))
				{
					List<Forms.UserListViewItem> selectedUsers = dialog.SelectedItems;
					if (null != selectedUsers && 0 < selectedUsers.Count)
					{
						this.SuspendLayout ();
						try
						{
							foreach(Forms.UserListViewItem uli in selectedUsers)
							{
								// Duplicate check is a linear scan by Id over the current items.
								bool found = false;
								foreach (Forms.UserListViewItem item in this.listViewPermissions.Items)
								{
									if (item.Id == uli.Id)
									{
										found = true;
										break;
									}
								}

								if (false == found)
								{
									uli.Group = this.listViewPermissions.Groups[uli.IsGroup ? 1 : 0];
									this.listViewPermissions.Items.Add (uli);
								}
							}

							this.listViewPermissions.Columns[0].AutoResize (ColumnHeaderAutoResizeStyle.ColumnContent);
							this.listViewPermissions.Columns[1].AutoResize (ColumnHeaderAutoResizeStyle.ColumnContent);

							this.Dirty = true;
						}
						finally
						{
							this.InvalidateListview ();
							// Passing true makes the deferred layout run right away.
							this.ResumeLayout (true);
						}
					}
				}
			}
			catch(Exception ex)
			{
				Utils.ShowException (ex, "Error displaying Select Users dialog");
			}
		}

		/// <summary>
		/// All six boxes are switched together so none can be edited on its own.
		/// </summary>
		private void EnableComboBoxes(bool enabled)
		{
			this.comboBoxLevels.Enabled = enabled;
			this.comboBoxChangeRights.Enabled = enabled;
			this.comboBoxFolderRights.Enabled = enabled;
			this.comboBoxReadRights.Enabled = enabled;
			this.comboBoxModifyRights.Enabled = enabled;
			this.comboBoxDeleteRights.Enabled = enabled;
		}

		/// <summary>
		/// Only one entry can be removed at a time; the folder itself changes only on Apply.
		/// </summary>
		private void OnButtonRemoveClick(object sender, EventArgs e)
		{
			if (1 != this.listViewPermissions.SelectedItems.Count)
				return;

			this.listViewPermissions.Items.Remove (this.listViewPermissions.SelectedItems[0]);
			InvalidateListview ();
			this.Dirty = true;
		}

		/// <summary>
		/// Replaces the selected entry's whole flag set with the chosen level's set, mirroring
		/// ReselectRole. Custom has no branch, so choosing it leaves the flags as they are. Level
		/// 8, for example, grants the admin flag in every category plus Admin_ModifyPermissions.
		/// </summary>
		private void OnComboBoxLevelsSelectedIndexChanged(object sender, EventArgs e)
		{
			if (1 != this.listViewPermissions.SelectedItems.Count)
				return;

			Forms.UserListViewItem uli = this.listViewPermissions.SelectedItems[0] as ZenneNor.Forms.UserListViewItem;

			if (this.comboBoxLevels.SelectedItem.ToString() == ZenneNor.Properties.Resources.PermissionLevel0)
				uli.Permission.PermissionFlags = Public.Ajax.Folders.PermissionFlags.Folder_NoPermissions;
			else if (this.comboBoxLevels.SelectedItem.ToString() == ZenneNor.Properties.Resources.PermissionLevel1)
				uli.Permission.PermissionFlags = Public.Ajax.Folders.PermissionFlags.Folder_CreateObjects;
			else if (this.comboBoxLevels.SelectedItem.ToString() == ZenneNor.Properties.Resources.PermissionLevel2)
				uli.Permission.PermissionFlags
					= Public.Ajax.Folders.PermissionFlags.Folder_SeeFolder
					| Public.Ajax.Folders.PermissionFlags.Read_AllObjects;
			else if (this.comboBoxLevels.SelectedItem.ToString() == ZenneNor.Properties.Resources.PermissionLevel3)
                uli.Permission.PermissionFlags
					= Public.Ajax.Folders.PermissionFlags.Folder_CreateObjects
					| Public.Ajax.Folders.PermissionFlags.Read_AllObjects;
			else if (this.comboBoxLevels.SelectedItem.ToString() == ZenneNor.Properties.Resources.PermissionLevel4)
                uli.Permission.PermissionFlags
					= Public.Ajax.Folders.PermissionFlags.Folder_CreateObjects
					| Public.Ajax.Folders.PermissionFlags.Read_AllObjects
					| Public.Ajax.Folders.PermissionFlags.Modify_OwnObjects
					| Public.Ajax.Folders.PermissionFlags.Delete_OwnObjects;
			else if (this.comboBoxLevels.SelectedItem.ToString() == ZenneNor.Properties.Resources.PermissionLevel5)
                uli.Permission.PermissionFlags
					= Public.Ajax.Folders.PermissionFlags.Folder_CreateSubfolders
					| Public.Ajax.Folders.PermissionFlags.Read_AllObjects
					| Public.Ajax.Folders.PermissionFlags.Modify_OwnObjects
					| Public.Ajax.Folders.PermissionFlags.Delete_OwnObjects;
			else if (this.comboBoxLevels.SelectedItem.ToString() == ZenneNor.Properties.Resources.PermissionLevel6)
                uli.Permission.PermissionFlags
					= Public.Ajax.Folders.PermissionFlags.Folder_CreateObjects
					| Public.Ajax.Folders.PermissionFlags.Read_AllObjects
					| Public.Ajax.Folders.PermissionFlags.Modify_AllObjects
					| Public.Ajax.Folders.PermissionFlags.Delete_AllObjects;
			else if (this.comboBoxLevels.SelectedItem.ToString() == ZenneNor.Properties.Resources.PermissionLevel7)
                uli.Permission.PermissionFlags
					= Public.Ajax.Folders.PermissionFlags.Folder_CreateSubfolders
					| Public.Ajax.Folders.PermissionFlags.Read_AllObjects
					| Public.Ajax.Folders.PermissionFlags.Modify_AllObjects
					| Public.Ajax.Folders.PermissionFlags.Delete_AllObjects;
			else if (this.comboBoxLevels.SelectedItem.ToString() == ZenneNor.Properties.Resources.PermissionLevel8)
                uli.Permission.PermissionFlags
					= Public.Ajax.Folders.PermissionFlags.Folder_Admin
					| Public.Ajax.Folders.PermissionFlags.Read_Admin
					| Public.Ajax.Folders.PermissionFlags.Modify_Admin
					| Public.Ajax.Folders.PermissionFlags.Delete_Admin
					| Public.Ajax.Folders.PermissionFlags.Admin_ModifyPermissions;

			// Re-reads the new flags into the detail boxes; when ReselectRole sets the same level
			// again no index change occurs, so the nested calls stop.
			this.OnListViewPermissionsSelectedIndexChanged (null, null);
			this.Dirty = true;
		}

		#endregion

		#region INSTANCE FIELDS...........................................................................................

		/// <summary>
		/// Obtained on Load and used by every Dirty assignment.
		/// </summary>
		private MSOutlook.PropertyPageSite propertyPageSite;
		/// <summary>
		/// Set once by the constructor and never null afterwards.
		/// </summary>
		private ZenneNor.Interop.OXSimpleFolder simpleFolder;
		/// <summary>
		/// Backing field for Dirty; write through the property so the site is told.
		/// </summary>
		private bool dirty = false;
		/// <summary>
		/// Computed on Load by CheckReadOnly and read by the edit controls and Apply.
		/// </summary>
		private bool readOnly = false;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.ListView listViewPermissions;
		private System.Windows.Forms.ColumnHeader columnHeaderName;
		private System.Windows.Forms.ColumnHeader columnHeaderEMail;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxDeleteRights;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox comboBoxModifyRights;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBoxReadRights;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox comboBoxFolderRights;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox comboBoxChangeRights;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox comboBoxLevels;
        private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label labelLine;

		#endregion

	}
}
