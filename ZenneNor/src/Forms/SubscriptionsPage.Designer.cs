namespace ZenneNor.Forms
{
    partial class SubscriptionsPage
    {
        private System.Windows.Forms.TreeView treeViewSubscriptions;
        private System.Windows.Forms.ComboBox comboBoxAccount;
        private System.Windows.Forms.Label labelAccount;
        private System.Windows.Forms.ProgressBar progressBarMain;

        private void InitializeComponent()
        {
            this.treeViewSubscriptions = new System.Windows.Forms.TreeView();
            this.comboBoxAccount = new System.Windows.Forms.ComboBox();
            this.labelAccount = new System.Windows.Forms.Label();
            this.progressBarMain = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // treeViewSubscriptions
            // 
            this.treeViewSubscriptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewSubscriptions.CheckBoxes = true;
            this.treeViewSubscriptions.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewSubscriptions.Location = new System.Drawing.Point(3, 39);
            this.treeViewSubscriptions.Name = "treeViewSubscriptions";
            this.treeViewSubscriptions.Size = new System.Drawing.Size(327, 329);
            this.treeViewSubscriptions.TabIndex = 0;
            this.treeViewSubscriptions.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewSubscriptions_BeforeCheck);
            this.treeViewSubscriptions.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSubscriptions_AfterCheck);
            this.treeViewSubscriptions.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tv_DrawNode);
            this.treeViewSubscriptions.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewSubscriptions_BeforeExpand);
            this.treeViewSubscriptions.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewSubscriptions_BeforeCollapse);
            // 
            // comboBoxAccount
            // 
            this.comboBoxAccount.AllowDrop = true;
            this.comboBoxAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAccount.FormattingEnabled = true;
            this.comboBoxAccount.Location = new System.Drawing.Point(102, 12);
            this.comboBoxAccount.Name = "comboBoxAccount";
            this.comboBoxAccount.Size = new System.Drawing.Size(228, 21);
            this.comboBoxAccount.TabIndex = 1;
            this.comboBoxAccount.SelectedIndexChanged += new System.EventHandler(this.comboBoxAccount_SelectedIndexChanged);
            // 
            // labelAccount
            // 
            this.labelAccount.Location = new System.Drawing.Point(3, 15);
            this.labelAccount.Name = "labelAccount";
            this.labelAccount.Size = new System.Drawing.Size(96, 13);
            this.labelAccount.TabIndex = 2;
            this.labelAccount.Text = "Account:";
            // 
            // progressBarMain
            // 
            this.progressBarMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarMain.Location = new System.Drawing.Point(3, 345);
            this.progressBarMain.MarqueeAnimationSpeed = 50;
            this.progressBarMain.Name = "progressBarMain";
            this.progressBarMain.Size = new System.Drawing.Size(327, 23);
            this.progressBarMain.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBarMain.TabIndex = 3;
            this.progressBarMain.Visible = false;
            // 
            // SubscriptionsPage
            // 
            this.Controls.Add(this.progressBarMain);
            this.Controls.Add(this.labelAccount);
            this.Controls.Add(this.comboBoxAccount);
            this.Controls.Add(this.treeViewSubscriptions);
            this.Name = "SubscriptionsPage";
            this.Size = new System.Drawing.Size(333, 372);
            this.ResumeLayout(false);
        }
    }
}
