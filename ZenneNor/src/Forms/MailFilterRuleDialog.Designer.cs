namespace ZenneNor.Forms
{
    partial class MailFilterRuleDialog
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailFilterRuleDialog));
            this.labelRuleName = new System.Windows.Forms.Label();
            this.textBoxRuleName = new System.Windows.Forms.TextBox();
            this.comboBoxAllAny = new System.Windows.Forms.ComboBox();
            this.checkBoxProcessSubsequent = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanelActions = new System.Windows.Forms.TableLayoutPanel();
            this.labelDoTheFollowing = new System.Windows.Forms.Label();
            this.tableLayoutPanelConditions = new System.Windows.Forms.TableLayoutPanel();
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
            // labelRuleName
            // 
            resources.ApplyResources(this.labelRuleName, "labelRuleName");
            this.labelRuleName.Name = "labelRuleName";
            // 
            // textBoxRuleName
            // 
            resources.ApplyResources(this.textBoxRuleName, "textBoxRuleName");
            this.textBoxRuleName.Name = "textBoxRuleName";
            // 
            // comboBoxAllAny
            // 
            resources.ApplyResources(this.comboBoxAllAny, "comboBoxAllAny");
            this.comboBoxAllAny.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAllAny.FormattingEnabled = true;
            this.comboBoxAllAny.Name = "comboBoxAllAny";
            this.comboBoxAllAny.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxAllAnySelectedIndexChanged);
            // 
            // checkBoxProcessSubsequent
            // 
            resources.ApplyResources(this.checkBoxProcessSubsequent, "checkBoxProcessSubsequent");
            this.checkBoxProcessSubsequent.Name = "checkBoxProcessSubsequent";
            this.checkBoxProcessSubsequent.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelActions
            // 
            resources.ApplyResources(this.tableLayoutPanelActions, "tableLayoutPanelActions");
            this.tableLayoutPanelActions.Name = "tableLayoutPanelActions";
            // 
            // labelDoTheFollowing
            // 
            resources.ApplyResources(this.labelDoTheFollowing, "labelDoTheFollowing");
            this.labelDoTheFollowing.Name = "labelDoTheFollowing";
            // 
            // tableLayoutPanelConditions
            // 
            resources.ApplyResources(this.tableLayoutPanelConditions, "tableLayoutPanelConditions");
            this.tableLayoutPanelConditions.Name = "tableLayoutPanelConditions";
            // 
            // MailFilterRuleDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.textBoxRuleName);
            this.Controls.Add(this.labelRuleName);
            this.Controls.Add(this.comboBoxAllAny);
            this.Controls.Add(this.checkBoxProcessSubsequent);
            this.Controls.Add(this.tableLayoutPanelActions);
            this.Controls.Add(this.tableLayoutPanelConditions);
            this.Controls.Add(this.labelDoTheFollowing);
            this.Name = "MailFilterRuleDialog";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MailFilterRuleDialog_FormClosed);
            this.Controls.SetChildIndex(this.labelDoTheFollowing, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanelConditions, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanelActions, 0);
            this.Controls.SetChildIndex(this.checkBoxProcessSubsequent, 0);
            this.Controls.SetChildIndex(this.comboBoxAllAny, 0);
            this.Controls.SetChildIndex(this.labelRuleName, 0);
            this.Controls.SetChildIndex(this.textBoxRuleName, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.labelHorizLine, 0);
            this.Controls.SetChildIndex(this.labelHorizLine2, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelRuleName;
        private System.Windows.Forms.TextBox textBoxRuleName;
        private System.Windows.Forms.ComboBox comboBoxAllAny;
        private System.Windows.Forms.CheckBox checkBoxProcessSubsequent;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelActions;
        private System.Windows.Forms.Label labelDoTheFollowing;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelConditions;
    }
}
