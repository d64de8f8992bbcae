namespace ZenneNor.Forms
{
    partial class OptionsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsDialog));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageAddInSettings = new System.Windows.Forms.TabPage();
            this.groupBoxConfig = new System.Windows.Forms.GroupBox();
            this.numericUpDownSyncMsgMax = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBoxResync = new System.Windows.Forms.GroupBox();
            this.buttonResyncResources = new System.Windows.Forms.Button();
            this.buttonResyncGroups = new System.Windows.Forms.Button();
            this.groupBoxPolling = new System.Windows.Forms.GroupBox();
            this.numericUpDownPollingInterval = new System.Windows.Forms.NumericUpDown();
            this.labelPollingInterval = new System.Windows.Forms.Label();
            this.checkBoxPollingEnabled = new System.Windows.Forms.CheckBox();
            this.groupBoxUI = new System.Windows.Forms.GroupBox();
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxLogger = new System.Windows.Forms.GroupBox();
            this.checkBoxProviderAppendLog = new System.Windows.Forms.CheckBox();
            this.comboBoxLogLevel = new System.Windows.Forms.ComboBox();
            this.labelLogLevel = new System.Windows.Forms.Label();
            this.tabPageProviderSettings = new System.Windows.Forms.TabPage();
            this.tabPageDebug = new System.Windows.Forms.TabPage();
            this.logFilesControl = new LogFilesControl();
            this.textBoxSystemInformation = new System.Windows.Forms.TextBox();
            this.linkLabelCopySysemInformation = new System.Windows.Forms.LinkLabel();
            this.label5 = new System.Windows.Forms.Label();
            this.tabPageSyncIssues = new System.Windows.Forms.TabPage();
            this.tabPageFeedback = new System.Windows.Forms.TabPage();
            this.labelFeedbackExplanation = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBoxProviderLogfiles = new System.Windows.Forms.CheckBox();
            this.checkBzenreNorLogfiles = new System.Windows.Forms.CheckBox();
            this.checkBoxGeneralInformation = new System.Windows.Forms.CheckBox();
            this.buttonSendFeedback = new System.Windows.Forms.Button();
            this.tabPageAbout = new System.Windows.Forms.TabPage();
            this.labelUpdateInformation = new System.Windows.Forms.Label();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.labelUpToDate = new System.Windows.Forms.Label();
            this.labelServerTitle = new System.Windows.Forms.Label();
            this.labelServerAbout = new System.Windows.Forms.Label();
            this.linkLabelCopyToClipboard = new System.Windows.Forms.LinkLabel();
            this.labelProviderTitle = new System.Windows.Forms.Label();
            this.labelProviderAbout = new System.Windows.Forms.Label();
            this.labelAddInTitle = new System.Windows.Forms.Label();
            this.labelAboutOXtender = new System.Windows.Forms.Label();
            this.labelAddInAbout = new System.Windows.Forms.Label();
            this.panelTop.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageAddInSettings.SuspendLayout();
            this.groupBoxConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSyncMsgMax)).BeginInit();
            this.groupBoxResync.SuspendLayout();
            this.groupBoxPolling.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPollingInterval)).BeginInit();
            this.groupBoxUI.SuspendLayout();
            this.groupBoxLogger.SuspendLayout();
            this.tabPageDebug.SuspendLayout();
            this.tabPageFeedback.SuspendLayout();
            this.tabPageAbout.SuspendLayout();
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
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPageAddInSettings);
            this.tabControl.Controls.Add(this.tabPageProviderSettings);
            this.tabControl.Controls.Add(this.tabPageDebug);
            this.tabControl.Controls.Add(this.tabPageSyncIssues);
            this.tabControl.Controls.Add(this.tabPageFeedback);
            this.tabControl.Controls.Add(this.tabPageAbout);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageAddInSettings
            // 
            this.tabPageAddInSettings.Controls.Add(this.groupBoxConfig);
            this.tabPageAddInSettings.Controls.Add(this.groupBoxResync);
            this.tabPageAddInSettings.Controls.Add(this.groupBoxPolling);
            this.tabPageAddInSettings.Controls.Add(this.groupBoxUI);
            this.tabPageAddInSettings.Controls.Add(this.groupBoxLogger);
            resources.ApplyResources(this.tabPageAddInSettings, "tabPageAddInSettings");
            this.tabPageAddInSettings.Name = "tabPageAddInSettings";
            this.tabPageAddInSettings.UseVisualStyleBackColor = true;
            // 
            // groupBoxConfig
            // 
            resources.ApplyResources(this.groupBoxConfig, "groupBoxConfig");
            this.groupBoxConfig.Controls.Add(this.numericUpDownSyncMsgMax);
            this.groupBoxConfig.Controls.Add(this.label7);
            this.groupBoxConfig.Name = "groupBoxConfig";
            this.groupBoxConfig.TabStop = false;
            // 
            // numericUpDownSyncMsgMax
            // 
            resources.ApplyResources(this.numericUpDownSyncMsgMax, "numericUpDownSyncMsgMax");
            this.numericUpDownSyncMsgMax.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDownSyncMsgMax.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.numericUpDownSyncMsgMax.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDownSyncMsgMax.Name = "numericUpDownSyncMsgMax";
            this.numericUpDownSyncMsgMax.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // groupBoxResync
            // 
            this.groupBoxResync.Controls.Add(this.buttonResyncResources);
            this.groupBoxResync.Controls.Add(this.buttonResyncGroups);
            resources.ApplyResources(this.groupBoxResync, "groupBoxResync");
            this.groupBoxResync.Name = "groupBoxResync";
            this.groupBoxResync.TabStop = false;
            this.groupBoxResync.Tag = "s";
            // 
            // buttonResyncResources
            // 
            resources.ApplyResources(this.buttonResyncResources, "buttonResyncResources");
            this.buttonResyncResources.Name = "buttonResyncResources";
            this.buttonResyncResources.UseVisualStyleBackColor = true;
            this.buttonResyncResources.Click += new System.EventHandler(this.buttonResyncResources_Click);
            // 
            // buttonResyncGroups
            // 
            resources.ApplyResources(this.buttonResyncGroups, "buttonResyncGroups");
            this.buttonResyncGroups.Name = "buttonResyncGroups";
            this.buttonResyncGroups.UseVisualStyleBackColor = true;
            this.buttonResyncGroups.Click += new System.EventHandler(this.buttonResyncGroups_Click);
            // 
            // groupBoxPolling
            // 
            resources.ApplyResources(this.groupBoxPolling, "groupBoxPolling");
            this.groupBoxPolling.Controls.Add(this.numericUpDownPollingInterval);
            this.groupBoxPolling.Controls.Add(this.labelPollingInterval);
            this.groupBoxPolling.Controls.Add(this.checkBoxPollingEnabled);
            this.groupBoxPolling.Name = "groupBoxPolling";
            this.groupBoxPolling.TabStop = false;
            this.groupBoxPolling.Enter += new System.EventHandler(this.groupBoxPolling_Enter);
            // 
            // numericUpDownPollingInterval
            // 
            resources.ApplyResources(this.numericUpDownPollingInterval, "numericUpDownPollingInterval");
            this.numericUpDownPollingInterval.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericUpDownPollingInterval.Maximum = new decimal(new int[] { 1500, 0, 0, 0 });
            this.numericUpDownPollingInterval.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericUpDownPollingInterval.Name = "numericUpDownPollingInterval";
            this.numericUpDownPollingInterval.Value = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericUpDownPollingInterval.ValueChanged += new System.EventHandler(this.numericUpDownPollingInterval_ValueChanged);
            // 
            // labelPollingInterval
            // 
            resources.ApplyResources(this.labelPollingInterval, "labelPollingInterval");
            this.labelPollingInterval.Name = "labelPollingInterval";
            // 
            // checkBoxPollingEnabled
            // 
            resources.ApplyResources(this.checkBoxPollingEnabled, "checkBoxPollingEnabled");
            this.checkBoxPollingEnabled.Name = "checkBoxPollingEnabled";
            this.checkBoxPollingEnabled.UseVisualStyleBackColor = true;
            this.checkBoxPollingEnabled.CheckedChanged += new System.EventHandler(this.checkBoxEnabled_CheckedChanged);
            // 
            // groupBoxUI
            // 
            resources.ApplyResources(this.groupBoxUI, "groupBoxUI");
            this.groupBoxUI.Controls.Add(this.comboBoxLanguage);
            this.groupBoxUI.Controls.Add(this.label2);
            this.groupBoxUI.Name = "groupBoxUI";
            this.groupBoxUI.TabStop = false;
            // 
            // comboBoxLanguage
            // 
            resources.ApplyResources(this.comboBoxLanguage, "comboBoxLanguage");
            this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.FormattingEnabled = true;
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupBoxLogger
            // 
            resources.ApplyResources(this.groupBoxLogger, "groupBoxLogger");
            this.groupBoxLogger.Controls.Add(this.checkBoxProviderAppendLog);
            this.groupBoxLogger.Controls.Add(this.comboBoxLogLevel);
            this.groupBoxLogger.Controls.Add(this.labelLogLevel);
            this.groupBoxLogger.Name = "groupBoxLogger";
            this.groupBoxLogger.TabStop = false;
            // 
            // checkBoxProviderAppendLog
            // 
            resources.ApplyResources(this.checkBoxProviderAppendLog, "checkBoxProviderAppendLog");
            this.checkBoxProviderAppendLog.Name = "checkBoxProviderAppendLog";
            this.checkBoxProviderAppendLog.UseVisualStyleBackColor = true;
            // 
            // comboBoxLogLevel
            // 
            resources.ApplyResources(this.comboBoxLogLevel, "comboBoxLogLevel");
            this.comboBoxLogLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLogLevel.FormattingEnabled = true;
            this.comboBoxLogLevel.Name = "comboBoxLogLevel";
            this.comboBoxLogLevel.SelectedIndexChanged += new System.EventHandler(this.comboBoxLogLevel_SelectedIndexChanged);
            // 
            // labelLogLevel
            // 
            resources.ApplyResources(this.labelLogLevel, "labelLogLevel");
            this.labelLogLevel.Name = "labelLogLevel";
            // 
            // tabPageProviderSettings
            // 
            resources.ApplyResources(this.tabPageProviderSettings, "tabPageProviderSettings");
            this.tabPageProviderSettings.Name = "tabPageProviderSettings";
            this.tabPageProviderSettings.UseVisualStyleBackColor = true;
            // 
            // tabPageDebug
            // 
            this.tabPageDebug.Controls.Add(this.logFilesControl);
            this.tabPageDebug.Controls.Add(this.textBoxSystemInformation);
            this.tabPageDebug.Controls.Add(this.linkLabelCopySysemInformation);
            this.tabPageDebug.Controls.Add(this.label5);
            resources.ApplyResources(this.tabPageDebug, "tabPageDebug");
            this.tabPageDebug.Name = "tabPageDebug";
            this.tabPageDebug.UseVisualStyleBackColor = true;
            // 
            // logFilesControl
            // 
            resources.ApplyResources(this.logFilesControl, "logFilesControl");
            this.logFilesControl.Name = "logFilesControl";
            // 
            // textBoxSystemInformation
            // 
            resources.ApplyResources(this.textBoxSystemInformation, "textBoxSystemInformation");
            this.textBoxSystemInformation.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxSystemInformation.Name = "textBoxSystemInformation";
            this.textBoxSystemInformation.ReadOnly = true;
            // 
            // linkLabelCopySysemInformation
            // 
            resources.ApplyResources(this.linkLabelCopySysemInformation, "linkLabelCopySysemInformation");
            this.linkLabelCopySysemInformation.Name = "linkLabelCopySysemInformation";
            this.linkLabelCopySysemInformation.TabStop = true;
            this.linkLabelCopySysemInformation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelCopySysemInformation_LinkClicked);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // tabPageSyncIssues
            // 
            resources.ApplyResources(this.tabPageSyncIssues, "tabPageSyncIssues");
            this.tabPageSyncIssues.Name = "tabPageSyncIssues";
            this.tabPageSyncIssues.UseVisualStyleBackColor = true;
            // 
            // tabPageFeedback
            // 
            this.tabPageFeedback.Controls.Add(this.labelFeedbackExplanation);
            this.tabPageFeedback.Controls.Add(this.label6);
            this.tabPageFeedback.Controls.Add(this.checkBoxProviderLogfiles);
            this.tabPageFeedback.Controls.Add(this.checkBzenreNorLogfiles);
            this.tabPageFeedback.Controls.Add(this.checkBoxGeneralInformation);
            this.tabPageFeedback.Controls.Add(this.buttonSendFeedback);
            resources.ApplyResources(this.tabPageFeedback, "tabPageFeedback");
            this.tabPageFeedback.Name = "tabPageFeedback";
            this.tabPageFeedback.UseVisualStyleBackColor = true;
            // 
            // labelFeedbackExplanation
            // 
            resources.ApplyResources(this.labelFeedbackExplanation, "labelFeedbackExplanation");
            this.labelFeedbackExplanation.Name = "labelFeedbackExplanation";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // checkBoxProviderLogfiles
            // 
            resources.ApplyResources(this.checkBoxProviderLogfiles, "checkBoxProviderLogfiles");
            this.checkBoxProviderLogfiles.Name = "checkBoxProviderLogfiles";
            this.checkBoxProviderLogfiles.UseVisualStyleBackColor = true;
            // 
            // checkBzenreNorLogfiles
            // 
            resources.ApplyResources(this.checkBzenreNorLogfiles, "checkBzenreNorLogfiles");
            this.checkBzenreNorLogfiles.Name = "checkBzenreNorLogfiles";
            this.checkBzenreNorLogfiles.UseVisualStyleBackColor = true;
            // 
            // checkBoxGeneralInformation
            // 
            resources.ApplyResources(this.checkBoxGeneralInformation, "checkBoxGeneralInformation");
            this.checkBoxGeneralInformation.Name = "checkBoxGeneralInformation";
            this.checkBoxGeneralInformation.UseVisualStyleBackColor = true;
            // 
            // buttonSendFeedback
            // 
            resources.ApplyResources(this.buttonSendFeedback, "buttonSendFeedback");
            this.buttonSendFeedback.Name = "buttonSendFeedback";
            this.buttonSendFeedback.UseVisualStyleBackColor = true;
            this.buttonSendFeedback.Click += new System.EventHandler(this.buttonSendFeedback_Click);
            // 
            // tabPageAbout
            // 
            this.tabPageAbout.Controls.Add(this.labelUpdateInformation);
            this.tabPageAbout.Controls.Add(this.buttonUpdate);
            this.tabPageAbout.Controls.Add(this.labelUpToDate);
            this.tabPageAbout.Controls.Add(this.labelServerTitle);
            this.tabPageAbout.Controls.Add(this.labelServerAbout);
            this.tabPageAbout.Controls.Add(this.linkLabelCopyToClipboard);
            this.tabPageAbout.Controls.Add(this.labelProviderTitle);
            this.tabPageAbout.Controls.Add(this.labelProviderAbout);
            this.tabPageAbout.Controls.Add(this.labelAddInTitle);
            this.tabPageAbout.Controls.Add(this.labelAboutOXtender);
            this.tabPageAbout.Controls.Add(this.labelAddInAbout);
            resources.ApplyResources(this.tabPageAbout, "tabPageAbout");
            this.tabPageAbout.Name = "tabPageAbout";
            this.tabPageAbout.UseVisualStyleBackColor = true;
            // 
            // labelUpdateInformation
            // 
            resources.ApplyResources(this.labelUpdateInformation, "labelUpdateInformation");
            this.labelUpdateInformation.Name = "labelUpdateInformation";
            // 
            // buttonUpdate
            // 
            resources.ApplyResources(this.buttonUpdate, "buttonUpdate");
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // labelUpToDate
            // 
            resources.ApplyResources(this.labelUpToDate, "labelUpToDate");
            this.labelUpToDate.Name = "labelUpToDate";
            // 
            // labelServerTitle
            // 
            resources.ApplyResources(this.labelServerTitle, "labelServerTitle");
            this.labelServerTitle.Name = "labelServerTitle";
            // 
            // labelServerAbout
            // 
            resources.ApplyResources(this.labelServerAbout, "labelServerAbout");
            this.labelServerAbout.Name = "labelServerAbout";
            // 
            // linkLabelCopyToClipboard
            // 
            resources.ApplyResources(this.linkLabelCopyToClipboard, "linkLabelCopyToClipboard");
            this.linkLabelCopyToClipboard.Name = "linkLabelCopyToClipboard";
            this.linkLabelCopyToClipboard.TabStop = true;
            this.linkLabelCopyToClipboard.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelCopyToClipboard_LinkClicked);
            // 
            // labelProviderTitle
            // 
            resources.ApplyResources(this.labelProviderTitle, "labelProviderTitle");
            this.labelProviderTitle.Name = "labelProviderTitle";
            // 
            // labelProviderAbout
            // 
            resources.ApplyResources(this.labelProviderAbout, "labelProviderAbout");
            this.labelProviderAbout.Name = "labelProviderAbout";
            // 
            // labelAddInTitle
            // 
            resources.ApplyResources(this.labelAddInTitle, "labelAddInTitle");
            this.labelAddInTitle.Name = "labelAddInTitle";
            // 
            // labelAboutOXtender
            // 
            resources.ApplyResources(this.labelAboutOXtender, "labelAboutOXtender");
            this.labelAboutOXtender.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.labelAboutOXtender.Name = "labelAboutOXtender";
            // 
            // labelAddInAbout
            // 
            resources.ApplyResources(this.labelAddInAbout, "labelAddInAbout");
            this.labelAddInAbout.Name = "labelAddInAbout";
            // 
            // OptionsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tabControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDialog";
            this.Load += new System.EventHandler(this.OptionsDialog_Load);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.labelHorizLine, 0);
            this.Controls.SetChildIndex(this.labelHorizLine2, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.panelTop.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageAddInSettings.ResumeLayout(false);
            this.groupBoxConfig.ResumeLayout(false);
            this.groupBoxConfig.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSyncMsgMax)).EndInit();
            this.groupBoxResync.ResumeLayout(false);
            this.groupBoxPolling.ResumeLayout(false);
            this.groupBoxPolling.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPollingInterval)).EndInit();
            this.groupBoxUI.ResumeLayout(false);
            this.groupBoxUI.PerformLayout();
            this.groupBoxLogger.ResumeLayout(false);
            this.groupBoxLogger.PerformLayout();
            this.tabPageDebug.ResumeLayout(false);
            this.tabPageDebug.PerformLayout();
            this.tabPageFeedback.ResumeLayout(false);
            this.tabPageFeedback.PerformLayout();
            this.tabPageAbout.ResumeLayout(false);
            this.tabPageAbout.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        protected System.Windows.Forms.TabControl tabControl;
        protected System.Windows.Forms.TabPage tabPageAddInSettings;
        protected System.Windows.Forms.GroupBox groupBoxUI;
        protected System.Windows.Forms.ComboBox comboBoxLanguage;
        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.GroupBox groupBoxLogger;
        protected System.Windows.Forms.ComboBox comboBoxLogLevel;
        protected System.Windows.Forms.Label labelLogLevel;
        protected System.Windows.Forms.TabPage tabPageAbout;
        protected System.Windows.Forms.Label labelAboutOXtender;
        protected System.Windows.Forms.Label labelAddInAbout;
        protected System.Windows.Forms.Label labelAddInTitle;
        protected System.Windows.Forms.Label labelProviderTitle;
        protected System.Windows.Forms.Label labelProviderAbout;
        protected System.Windows.Forms.TabPage tabPageDebug;
        protected System.Windows.Forms.LinkLabel linkLabelCopyToClipboard;
        protected System.Windows.Forms.TabPage tabPageFeedback;
        protected System.Windows.Forms.Button buttonSendFeedback;
        protected System.Windows.Forms.CheckBox checkBoxProviderLogfiles;
        protected System.Windows.Forms.CheckBox checkBzenreNorLogfiles;
        protected System.Windows.Forms.CheckBox checkBoxGeneralInformation;
        protected System.Windows.Forms.TabPage tabPageProviderSettings;
        protected System.Windows.Forms.Label label5;
        protected System.Windows.Forms.LinkLabel linkLabelCopySysemInformation;
        protected System.Windows.Forms.TextBox textBoxSystemInformation;
        protected LogFilesControl logFilesControl;
        protected System.Windows.Forms.Label labelServerTitle;
        protected System.Windows.Forms.Label labelServerAbout;
        protected System.Windows.Forms.Label label6;
        protected System.Windows.Forms.Label labelFeedbackExplanation;
        protected System.Windows.Forms.TabPage tabPageSyncIssues;
        private System.Windows.Forms.GroupBox groupBoxPolling;
        private System.Windows.Forms.Label labelPollingInterval;
        private System.Windows.Forms.CheckBox checkBoxPollingEnabled;
        private System.Windows.Forms.NumericUpDown numericUpDownPollingInterval;
        private System.Windows.Forms.Label labelUpToDate;
        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.Label labelUpdateInformation;
        protected System.Windows.Forms.GroupBox groupBoxResync;
        protected System.Windows.Forms.Button buttonResyncResources;
        protected System.Windows.Forms.Button buttonResyncGroups;
        protected System.Windows.Forms.GroupBox groupBoxConfig;
        protected System.Windows.Forms.NumericUpDown numericUpDownSyncMsgMax;
        protected System.Windows.Forms.Label label7;
        protected System.Windows.Forms.CheckBox checkBoxProviderAppendLog;
    }
}
