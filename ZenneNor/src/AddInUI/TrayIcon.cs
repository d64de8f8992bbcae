/*
 * Owns the add-in's notification area icon and maps sync state labels to its icon, tooltip and
 * context menu. SetStatusText writes a tooltip of up to 127 characters through reflection. For
 * known labels it switches among the idle, active, offline and error icons and starts or stops a
 * 250 ms timer that alternates idle and active. It also reveals the Continue or Start menu items.
 * ShowBalloonTip remembers an update notice so clicking it launches the updater, and Dispose
 * releases the icons and timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.Timers;

using ZenneNor.Properties;
using ZenneNor.Configuration;
using ZenneNor.Public;
using ZenreNor;



namespace ZenneNor.AddInUI
{
    /// <summary>
    /// Handles the main system tray icon including the animations and icons
    /// </summary>
    public class TrayIcon : IDisposable
    {
        private Icon iconActive;
        private Icon iconError;
        private Icon iconIdle;
        private Icon iconOffline;

        private NotifyIcon trayIcon;
        /// <summary>
        /// No SynchronizingObject is set, so System.Timers.Timer raises Elapsed on a thread-pool
        /// thread, not the UI thread.
        /// </summary>
        private System.Timers.Timer animationTimer;
        /// <summary>
        /// Starts true when the profile already has specifics, which suppresses the first-sync
        /// balloon. It becomes true after the first attempt to show that balloon.
        /// </summary>
        bool initialSyncInfoShown;
        /// <summary>
        /// Set in ShowBalloonTip and cleared only by the click handler.
        /// </summary>
        bool isUpdateBalloonTip = false; // detects balloon ToolTips showing an update available information

        public TrayIcon()
        {
            // Ticks every 250 ms and repeats until disabled; SetStatusText enables it for active
            // sync labels.
            animationTimer = new System.Timers.Timer(250);
            animationTimer.Elapsed += new ElapsedEventHandler(animationTimer_Elapsed);
            animationTimer.AutoReset = true;
            animationTimer.Enabled = false;

            initialSyncInfoShown = Settings.HasProfileSpecifics;

            trayIcon = new NotifyIcon();
            trayIcon.BalloonTipClicked += new EventHandler(trayIcon_BalloonTipClicked);
            trayIcon.ContextMenu = new ContextMenu();
            // Item 0 is Continue and item 1 is Start. SetStatusText, ContinueSync and StartSync
            // address them by these indexes, so the order must stay as is.
            trayIcon.ContextMenu.MenuItems.Add(new MenuItem(Resources.MenuEntryContinueSync, new EventHandler( ContinueSync ) ) );
            trayIcon.ContextMenu.MenuItems.Add(new MenuItem(Resources.MenuEntryStartSync, new EventHandler( StartSync ) ) );
            trayIcon.ContextMenu.MenuItems[0].Visible = false;
            trayIcon.ContextMenu.MenuItems[1].Visible = false;

            // If any icon fails to load, the later ones stay null and the tray icon is never made
            // visible.
            try
            {
                iconIdle = Utils.GetIcon("idle.ico");
                iconActive = Utils.GetIcon("active.ico");
                iconError = Utils.GetIcon("error.ico");
                iconOffline = Utils.GetIcon("offline.ico");
                trayIcon.Icon = iconIdle;
                trayIcon.Visible = true;
            }
            catch (Exception ex)
            {
                // Fail silently since these icons cannot be shown
                Tools.LogException(ex,"Error initialzing tray icon");
            }
        }

        /// <summary>
        /// Used as a prefix on the status bar's tooltip
        /// </summary>
        private string prefixText
        {
            // Puts the product name on its own line followed by "- ", so the status text reads as
            // the tooltip's second line.
            get{ return string.Format("{0}{1}- ", Settings.ProductName, System.Environment.NewLine); }
        }

        /// <summary>
        /// Makes the tray icon visible or invisible
        /// </summary>
        public bool Visible
        {
            get
            {
                // After Dispose trayIcon is null, so the getter reports false and the setter does
                // nothing.
                if (trayIcon == null) return false;
                return trayIcon.Visible;
            }
            set 
            {
                
                if (trayIcon != null) trayIcon.Visible = value;
            }
        }

        #region Dispose

        public void Dispose() 
        {
            // clean up
            Dispose(true);
            // Dispose(true) has already released everything, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        #endregion Dispose     
 
        #region Event handlers

        private void trayIcon_BalloonTipClicked(object sender, EventArgs e)
        {

            // Acts only while an update notice is flagged. The flag is cleared first, so the
            // updater starts once per notice.
            if (isUpdateBalloonTip)
            {
                isUpdateBalloonTip = false;

                // Each value goes through QuoteArgument so spaces or quotes cannot split it. The
                // password is encrypted with OXCrypt before it goes on the command line.
                string Argument = "-username " + QuoteArgument(Configuration.Settings.Username) + " -password " +

                                        QuoteArgument(OXCrypt.EncryptString(Configuration.Settings.Password, "UPDATER_KEY_PLACEHOLDER")) +

                                        " -downloadurl " + QuoteArgument(ZenreNor.Globals.updateDownloadURL) + " -availableaddinversion " + QuoteArgument(ZenreNor.Globals.updateAvailableVersion) +
                                        " -profilename " + QuoteArgument(Settings.ProfileName) + " -productname " + QuoteArgument(Configuration.Settings.ProductName) + " -md5 " + QuoteArgument(ZenreNor.Globals.updateMD5);

                Utils.RunUpdater(Argument);
            }
        }

        private void ShowInitialSyncInfoIfNeeded()
        {
            try
            {

                if (!initialSyncInfoShown)
                {
                    // Shown for 5000 ms, at most once per instance: the finally block marks it
                    // shown even when showing throws.
                    this.ShowBalloonTip(5000, Settings.ProductName,
                        String.Format(Properties.Resources.InitialSyncInformation, Settings.ProductNameShort),
                        ToolTipIcon.Info);
                }
            }
            catch (Exception ex) 
            {
                Tools.LogException( ex, "error showing inital sync info" );
            }
            finally
            {
                initialSyncInfoShown = true;
            }
        }

        public void SetStatusText(string syncLabel, string text)
        {
            // Null text becomes empty, so the tooltip still shows the prefix.
            if (text == null) text = string.Empty;
            
            Logger.Verbose("TrayIcon: setting text to '{0}'", text);

            // tray icon text must not be more than 127 chars
            string notifyText = string.Format("{0}{1}", Tools.EscapeAmpersandsForTray(prefixText), text);       
            // SetNotifyIconText throws at 128 characters or more. For example, a 30-character
            // prefix plus 120 characters of text gives 150, which is cut to 127. Only the prefix
            // is passed through EscapeAmpersandsForTray.
            if (notifyText.Length > 127)
                notifyText = notifyText.Substring(0, 127); // 127 well-tested

            SetNotifyIconText(trayIcon, notifyText);

            if (syncLabel != null)
			{
				if (trayIcon != null){
                    // Active sync phases show the active icon, start blinking and may show the
                    // first-sync balloon. Idle, offline, delayed, stopped and error stop the timer
                    // and set Globals.isTrayiconOffline, which is true only for offline and
                    // delayed.
                    switch( syncLabel )
                    {
                        case "MSG_SYNC_CONTENTS":
                        case "MSG_SYNC_GROUPS":                          
                        case "MSG_SYNC_HIERARCHY":                          
                        case "MSG_SYNC_OUTGOING":
                        case "MSG_SYNC_RESOURCES":
                            trayIcon.Icon = iconActive;
                            animationTimer.Enabled = true;
                            this.ShowInitialSyncInfoIfNeeded();
                            break;
                        case "MSG_SYNC_IDLE":
                            ZenreNor.Globals.isTrayiconOffline = false;
                            animationTimer.Enabled = false;
                            trayIcon.Icon = iconIdle;
                            break;
                        case "MSG_SYNC_OFFLINE":
                        case "MSG_SYNC_DELAYED":
                            ZenreNor.Globals.isTrayiconOffline = true;
                            animationTimer.Enabled = false;
                            trayIcon.Icon = iconOffline;
                            // Only delayed, not offline, reveals the Continue item.
                            if (syncLabel == "MSG_SYNC_DELAYED")
                                trayIcon.ContextMenu.MenuItems[0].Visible = true;
                            break;
                        case "MSG_SYNC_STOPPED":
                            ZenreNor.Globals.isTrayiconOffline = false;
                            animationTimer.Enabled = false;
                            // Stopped reveals the Start item but leaves the icon as it was.
                            trayIcon.ContextMenu.MenuItems[1].Visible = true;
                            break;
                        case "MSG_SYNC_ERROR":
                            ZenreNor.Globals.isTrayiconOffline = false;
                            animationTimer.Enabled = false;
                            trayIcon.Icon = iconError;
                            break;
                        default:
                            // Unknown labels only stop the blinking and keep the current icon.
                            animationTimer.Enabled = false;
                            break;
                    } // switch (stateText)			
                } // is not null
                else // is null
                {
                    animationTimer.Enabled = false;
                    
                }

			} // synclabel !=null
        } // END of SetStatusText()

        public void ShowBalloonTip(int timeout, string tipTitle, string tipText, ToolTipIcon tipIcon)
        {
            if (trayIcon != null)
            {
                Logger.Verbose("TrayIcon: showing balloon tip '{0}' | '{1}'.", tipTitle, tipText);
                // An update notice is recognised by containing the ClientUpdateAvailable text
                // formatted with the available version.
                if (tipText.Contains(String.Format( Properties.Resources.ClientUpdateAvailable, Globals.updateAvailableVersion)))
                {
                    isUpdateBalloonTip = true;
                }
                trayIcon.ShowBalloonTip(timeout, tipTitle, tipText, tipIcon);
            }
        }

        #endregion Event handlers



        #region Private memebers

        /// <summary>
        /// Encloses a value in quotes so that it is read back as a single command line argument
        /// </summary>
        private static string QuoteArgument(object value)
        {
            // Follows Windows command-line parsing: backslashes matter only before a quote, where
            // they are doubled and one more escapes the quote. For example, a\"b becomes "a\\\"b"
            // and C:\dir\ becomes "C:\dir\\". Null gives an empty quoted argument.
            string text = value == null ? string.Empty : value.ToString();
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in text)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);
                sb.Append(c);
                backslashes = 0;
            }
            // Trailing backslashes are doubled because the closing quote follows them.
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        /// <summary>
        /// Sets the NotifyIcon.text of a specific instance refering to its internal fields
        /// Hackish, but only way to set the text > 64 chars
        /// </summary>
        /// <param name="ni"></param>
        /// <param name="text"></param>
        private static void SetNotifyIconText( NotifyIcon ni, string text )
        {
            // Callers must truncate first, as SetStatusText does.
            if ( text.Length >= 128 ) throw new ArgumentOutOfRangeException( "Text limited to 127 characters" );

            // Copy text into private field
            Type t = typeof( NotifyIcon );
            BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
            // Writes NotifyIcon's private text field directly, bypassing the public Text setter
            // and its shorter limit. This depends on the private field names of the runtime's
            // NotifyIcon.
            t.GetField( "text", hidden ).SetValue( ni, text );

            // if not null (that is, visible), call method to update text
            // (Mono's NotifyIcon has no "added" field: there its Text setter's Recalculate updates it)
            FieldInfo added = t.GetField( "added", hidden );
            // Where an added field exists, UpdateIcon(true) pushes the text to the shell only
            // while the icon is currently added.
            if ( null == added )
                t.GetMethod( "Recalculate", hidden ).Invoke( ni, null );
            else if ( (bool)added.GetValue( ni ) )
                t.GetMethod( "UpdateIcon", hidden ).Invoke( ni, new object[] { true } );
        }

        #endregion Private memebers

        #region Context Menu
        private void HideIconClick(object sender, EventArgs e)
        {
            // Stops blinking, hides the icon and persists the choice in Settings.ShowStatusInTray.
            if (animationTimer.Enabled)
            {
                animationTimer.Enabled = false;
            }
            Visible = false;
            Settings.ShowStatusInTray = false;
        }

        private void ContinueSync(object sender, EventArgs e)
        {
            trayIcon.ContextMenu.MenuItems[0].Visible = false;
            // Setting SyncOn to 0 and then 1 switches sync off and on again. The idle icon stays
            // until the next status label arrives.
            ZenreNor.Globals.OXSync.SyncOn = 0;
            ZenreNor.Globals.OXSync.SyncOn = 1;
            trayIcon.Icon = iconIdle;

        }

        private void StartSync(object sender, EventArgs e)
        {
            // Same restart as ContinueSync, but hides the Start item instead.
            trayIcon.ContextMenu.MenuItems[1].Visible = false;
            ZenreNor.Globals.OXSync.SyncOn = 0;
            ZenreNor.Globals.OXSync.SyncOn = 1;
            trayIcon.Icon = iconIdle;
        }

        #endregion Context Menu

        #region Animation
        private void animationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Toggles only between idle and active; while the error or offline icon shows, a tick
            // changes nothing.
            if (trayIcon.Icon == iconIdle)
            {
                trayIcon.Icon = iconActive;
            }
            else if (trayIcon.Icon == iconActive)
            {
                trayIcon.Icon = iconIdle;
            }
        }
        #endregion Animation

        /// <summary>
        /// Dispose(false) releases nothing, since resources are freed only when disposing is true.
        /// </summary>
        ~TrayIcon(){ Dispose(false); }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (trayIcon != null)
                {
                    // Hidden before disposal so the icon leaves the notification area. Each field
                    // is nulled, so a second Dispose does nothing.
                    if (trayIcon.Visible)
                        trayIcon.Visible = false;
                    trayIcon.Dispose();
                    trayIcon = null;
                }
                if (iconActive != null)
                {
                    iconActive.Dispose();
                    iconActive = null;
                }
                if (iconError != null)
                {
                    iconError.Dispose();
                    iconError = null;
                }
                if (iconIdle != null)
                {
                    iconIdle.Dispose();
                    iconIdle = null;
                }
                if (iconOffline != null)
                {
                    iconOffline.Dispose();
                    iconOffline = null;
                }
                if (animationTimer != null){
                    animationTimer.Dispose();
                    animationTimer = null;
                }
            }
        }
    }
}
