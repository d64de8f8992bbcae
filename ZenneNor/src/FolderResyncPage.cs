/*
 * Provides an Outlook folder property page that lets the user start a resync of one folder,
 * optionally including its subfolders. The constructor takes the folder wrapper and hides the
 * subfolder option for the root folder. The Load handler reads the folder's EntryID; when that
 * fails, it disables the page and shows an error text. It shows the subfolder option only when the
 * server version string held in Globals passes a version ladder. That ladder uses a local
 * comparison of version strings that understands "-Rev" and "Build" suffixes, and the button click
 * hands the stored EntryID and the checkbox state to Globals.OXSync.ResyncFolder.
 */
namespace ZenneNor
{
    using Microsoft.Office.Interop.Outlook;
    using ZenneNor.Interop;
    using ZenreNor;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    [ComVisible(true), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class FolderResyncPage : UserControl, PropertyPage
    {
        /// <summary>
        /// Folder shown by this page; the constructor rejects null, so the handlers below use it
        /// without further checks.
        /// </summary>
        private readonly OXSimpleFolder simpleFolder;
        private Button buttonResync;
        private CheckBox checkBoxKeepLocalData;
        private CheckBox checkBoxSubFolder;
        private bool dirty;
        /// <summary>
        /// Set only in the Load handler and null when reading the EntryID throws; both the Load and
        /// the click handler treat null or empty as "no resync possible".
        /// </summary>
        private string folderEntryID;
        private Label labelError;
        private Label labelInfo;

        public FolderResyncPage(OXSimpleFolder simpleFolder)
        {
            if (simpleFolder == null)
            {
                throw new System.ArgumentNullException("simpleFolder");
            }

            this.simpleFolder = simpleFolder;
            this.InitializeComponent();

            // to display right from the beginnung set text foeor the buttons
            this.Load += new System.EventHandler(this.FolderResyncPage_Load);

            // if selected folder is the root folder, no subfolder can be specified
            if (this.simpleFolder.IsIPMRoot)
            {
                // Load later only hides this box or changes its text and never makes it visible
                // again, so this choice holds for the root folder.
                this.checkBoxSubFolder.Visible = false;
            }
        }

        /// <summary>
        /// -518 is the standard OLE dispatch ID for a caption, which the hosting property sheet
        /// reads as the tab title.
        /// </summary>
        [DispId(-518)]
        public string Caption
        {
            get { return ZenneNor.Properties.Resources.ResyncPropertyPageTitle; }
        }

        /// <summary>
        /// Nothing is committed here; the resync starts directly from the button click.
        /// </summary>
        public void Apply()
        {
        }

        public bool Dirty
        {
            get { return this.dirty; }
        }

        public void GetPageInfo(ref string HelpFile, ref int HelpContext)
        {
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FolderResyncPage));
            this.buttonResync = new Button();
            this.checkBoxKeepLocalData = new CheckBox();
            this.labelInfo = new Label();
            this.checkBoxSubFolder = new CheckBox();
            this.labelError = new Label();
            base.SuspendLayout();

            resources.ApplyResources(this.buttonResync, "buttonResync");
            this.buttonResync.Name = "buttonResync";
            this.buttonResync.Text = ZenneNor.Properties.Resources.ResyncButton;
            this.buttonResync.UseVisualStyleBackColor = true;
            this.buttonResync.Click += new System.EventHandler(this.buttonResync_Click);

            resources.ApplyResources(this.checkBoxKeepLocalData, "checkBoxKeepLocalData");
            this.checkBoxKeepLocalData.Name = "checkBoxKeepLocalData";
            this.checkBoxKeepLocalData.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.labelInfo, "labelInfo");
            this.labelInfo.Name = "labelInfo";

            resources.ApplyResources(this.checkBoxSubFolder, "checkBoxSubFolder");
            this.checkBoxSubFolder.Name = "checkBoxSubFolder";
            this.checkBoxSubFolder.UseVisualStyleBackColor = true;

            this.labelError.ForeColor = Color.Red;
            resources.ApplyResources(this.labelError, "labelError");
            this.labelError.Name = "labelError";

            base.Controls.Add(this.labelError);
            base.Controls.Add(this.checkBoxSubFolder);
            base.Controls.Add(this.labelInfo);
            base.Controls.Add(this.checkBoxKeepLocalData);
            base.Controls.Add(this.buttonResync);
            base.Name = "FolderResyncPage";
            resources.ApplyResources(this, "$this");
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private PropertyPageSite GetPropertyPageSite()
        {
            // Under Mono the hosting property sheet is the parent (Utils.FormsWithoutOleObject).
            if (Utils.FormsWithoutOleObject)
                return Parent as PropertyPageSite;
            Type uType = typeof(object);
            // Get assembly of System.Object.
            string corlibAsmb = uType.Assembly.CodeBase;

            // Get the name of System.Windows.Forms.dll).            
            string wfName = corlibAsmb.Replace("mscorlib.dll", "System.Windows.Forms.dll");

            // Must trim out file protocol
            wfName = wfName.Replace("file:///", "");

            // Get the fully qualified name for the file.
            string wfAsmbName =
                    AssemblyName.GetAssemblyName(wfName).FullName;

            Type t = Type.GetType(Assembly.CreateQualifiedName(wfAsmbName,
        "System.Windows.Forms.UnsafeNativeMethods"));

            Type iOleObjectType = t.GetNestedType("IOleObject");

            MethodInfo getClientSiteMethodInfo =
                iOleObjectType.GetMethod("GetClientSite");

            object getClientSiteReturn =
              getClientSiteMethodInfo.Invoke(this, null);

            // getClientSiteReturn needs to be cast to PropertyPageSite.
            return (PropertyPageSite)getClientSiteReturn;
        }

        /// <summary>
        /// Works down from the newest threshold: 7.8.0 or later is true, below 7.6.1-12 is false,
        /// and 7.6.3 or later is true. Within the 7.6.2 and 7.6.1 series the build number after the
        /// dash decides. Example: "7.6.2-10" is below 7.8.0, not below 7.6.1-12, below 7.6.3, and
        /// at least 7.6.2 but below 7.6.2-15, so the result is false; "7.6.2-15" compares Equal
        /// there and gives true.
        /// </summary>
        private bool resyncSubfoldersSupported(string usmVersion)
        {
            Logger.Verbose("Checking USM version if including subfolders while resync is available...");
            OXVersionChecker.CompareResult resultResync = CompareVersionNumbers(usmVersion, "7.8.0");
            if (resultResync != OXVersionChecker.CompareResult.Smaller)
            {
                // i.e. USM version is 7.8.0 (or newer)
                Logger.Verbose("USM version ({0}) is equal or newer than 7.8.0 - icluding subfolders supported", new[] { usmVersion });
                return true;
            }

            // Because this lower bound is tested early, every version that reaches the 7.6.1
            // branch below is already at least 7.6.1-12.
            OXVersionChecker.CompareResult resultOpen = CompareVersionNumbers(usmVersion, "7.6.1-12");
            if (resultOpen == OXVersionChecker.CompareResult.Smaller)
            {
                // i.e. USM version is 7.6.0
                Logger.Verbose("USM version ({0}) is older than 7.6.1-12 - icluding subfolders not supported", new[] { usmVersion });
                return false;
            }

            OXVersionChecker.CompareResult result = CompareVersionNumbers(usmVersion, "7.6.3");
            if (result != OXVersionChecker.CompareResult.Smaller)
            {
                // i.e. USM version is 7.6.3 (or newer)
                Logger.Verbose("USM version ({0}) is equal or newer than 7.6.3 - icluding subfolders supported", new[] { usmVersion });
                return true;
            }

            OXVersionChecker.CompareResult result762 = CompareVersionNumbers(usmVersion, "7.6.2");
            if (result762 != OXVersionChecker.CompareResult.Smaller)
            {
                // Inside the 7.6.2 series only builds from 15 upward qualify, because the dash
                // part compares as a fourth version component.
                if (CompareVersionNumbers(usmVersion, "7.6.2-15") == OXVersionChecker.CompareResult.Smaller)
                {
                    Logger.Verbose("USM version ({0}) is older than than 7.6.2-15 - including subfolders not supported", new[] { usmVersion });
                    return false;
                }

                Logger.Verbose("USM version ({0}) is equal or newer than 7.6.2-15 - icluding subfolders supported", new[] { usmVersion });
                return true;
            }

            OXVersionChecker.CompareResult result1 = CompareVersionNumbers(usmVersion, "7.6.1");
            if (result1 != OXVersionChecker.CompareResult.Smaller)
            {
                if (CompareVersionNumbers(usmVersion, "7.6.1-12") == OXVersionChecker.CompareResult.Smaller)
                {
                    Logger.Verbose("USM version ({0}) is older than than 7.6.1-12 - including subfolders not supported", new[] { usmVersion });
                    return false;
                }

                Logger.Verbose("USM version ({0}) is equal or newer than 7.6.1-12 - icluding subfolders supported", new[] { usmVersion });
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills in the texts and the state that depend on the folder and on the server version, so
        /// the page shows them as soon as it appears.
        /// </summary>
        private void FolderResyncPage_Load(object sender, System.EventArgs e)
        {
            // The outer catch covers the DisplayName read in the log call and the inner one covers
            // the EntryId read. Either failure leaves folderEntryID null instead of breaking the
            // page.
            try
            {
                Logger.Verbose("trying to get EntryID for folder \"{0}\"...", new[] { this.simpleFolder.DisplayName });
                try
                {
                    this.folderEntryID = this.simpleFolder.EntryId;
                }
                catch (System.Exception exc)
                {
                    Logger.Error("Error getting EntryID (FolderResyncPage_Load): {0}", new[] { exc.Message });
                }
            }
            catch (System.Exception exc)
            {
                Logger.Error("Error getting display name (FolderResyncPage_Load): {0}", new[] { exc.Message });
            }

            // Without an EntryID nothing can be resynced, so the controls are disabled and the red
            // error label explains why; the texts below are still set.
            if (string.IsNullOrEmpty(this.folderEntryID))
            {
                this.labelInfo.Enabled = this.buttonResync.Enabled = this.checkBoxSubFolder.Enabled = false;
                this.labelError.Text = ZenneNor.Properties.Resources.Error_Folder_Resync;
            }

            this.labelInfo.Text = ZenneNor.Properties.Resources.ResyncFolderInfo;
            this.buttonResync.Text = ZenneNor.Properties.Resources.ResyncButton;

            // The version check runs on every load. An unparsable version string throws out of the
            // Load handler; without a version (VersionCheck off) the subfolder option stays hidden.
            string usmVersion = Globals.USMVersionClean;
            // Short-circuits on null, so the ladder never parses a missing version.
            bool subresync = usmVersion != null && this.resyncSubfoldersSupported(usmVersion);
            if (subresync)
            {
                this.checkBoxSubFolder.Text = ZenneNor.Properties.Resources.ResyncSubfolders;
            }
            else
            {
                this.checkBoxSubFolder.Visible = false;
            }
        }

        private void buttonResync_Click(object sender, System.EventArgs e)
        {
            // The button is disabled before anything starts and is not re-enabled here, so one
            // page instance starts at most one resync.
            this.buttonResync.Enabled = false;

            if (!string.IsNullOrEmpty(this.folderEntryID))
            {
                // When the subfolder box is hidden the user cannot tick it, so hidden states pass
                // its unchanged value.
                Globals.OXSync.ResyncFolder(this.folderEntryID, this.checkBoxSubFolder.Checked);
            }
            else
            {
                Logger.Warning("Resync of folder will not be started because EntryID is null...");
            }
        }

        /// <summary>
        /// Reports Version1 relative to Version2. A "-Rev&lt;n&gt;" suffix is cut off and n is kept
        /// as an integer; otherwise everything from the character before "Build" onward is dropped.
        /// The remaining dashes become dots and System.Version compares the result, which needs two
        /// to four numeric parts and throws otherwise.
        /// </summary>
        private OXVersionChecker.CompareResult CompareVersionNumbers(string Version1, string Version2)
        {
            int Version1Rev = 0;
            int Version2Rev = 0;
            string realVersion1 = null;
            string realVersion2 = null;
            bool foundRevVersion = false;
            bool wasBuild = false;

            if (Version1.IndexOf("-Rev") > -1)
            {
                Version1Rev = Convert.ToInt32(Version1.Substring(Version1.IndexOf("-Rev") + 4));
                realVersion1 = Version1.Substring(0, Version1.IndexOf("-Rev"));
                foundRevVersion = true;
            }
            else if (Version1.IndexOf("Build") > -1)
            {
                realVersion1 = Version1.Substring(0, Version1.IndexOf("Build") - 1);
                wasBuild = true;
            }
            else
            {
                realVersion1 = Version1;
            }

            if (Version2.IndexOf("-Rev") > -1)
            {
                Version2Rev = Convert.ToInt32(Version2.Substring(Version2.IndexOf("-Rev") + 4));
                realVersion2 = Version2.Substring(0, Version2.IndexOf("-Rev"));
                foundRevVersion = true;
            }
            else if (Version2.IndexOf("Build") > -1)
            {
                realVersion2 = Version2.Substring(0, Version2.IndexOf("Build") - 1);
                wasBuild = true;
            }
            else
            {
                realVersion2 = Version2;
            }

            if (realVersion1.Contains("-"))
            {
                realVersion1 = Regex.Replace(realVersion1, "-", ".");
            }

            if (realVersion2.Contains("-"))
            {
                realVersion2 = Regex.Replace(realVersion2, "-", ".");
            }

            Version V1 = new Version(realVersion1);
            Version V2 = new Version(realVersion2);

            int result = V1.CompareTo(V2);

            switch (result)
            {
                case -1:
                    // this version is smaller
                    return ZenneNor.OXVersionChecker.CompareResult.Smaller;

                case 0:
                    // Revisions decide only when the base versions are equal, and a string without
                    // "-Rev" counts as revision 0. Example: "7.6.1-Rev2" against "7.6.1" gives
                    // Larger, and "7.6.1-Rev3" against "7.6.1-Rev5" gives Smaller.
                    if (foundRevVersion)
                    {
                        result = Version1Rev.CompareTo(Version2Rev);
                        switch (result)
                        {
                            case -1:
                                return ZenneNor.OXVersionChecker.CompareResult.Smaller;

                            case 0:
                                return ZenneNor.OXVersionChecker.CompareResult.Equal;

                            case 1:
                                return ZenneNor.OXVersionChecker.CompareResult.Larger;
                        }
                    }
                    else if (wasBuild)
                    {
                        return OXVersionChecker.CompareResult.Equal;
                    }

                    break;

                case 1:
                    // this version is larger
                    return OXVersionChecker.CompareResult.Larger;
            }

            // Reached when the base versions are equal and neither string carried a revision or a
            // build.
            return OXVersionChecker.CompareResult.Equal;
        }
    }
}
