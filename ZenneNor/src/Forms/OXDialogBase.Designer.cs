namespace ZenneNor.Forms
{
    partial class OXDialogBase
    {
        private System.ComponentModel.IContainer components;
        protected internal System.Windows.Forms.Panel panelTop;
        protected internal System.Windows.Forms.Label labelHorizLine;
        protected internal System.Windows.Forms.Label labelHorizLine2;
        protected internal System.Windows.Forms.Button buttonCancel;
        protected internal System.Windows.Forms.Button buttonOK;
        protected internal System.Windows.Forms.Label labelHeader;
        protected internal System.Windows.Forms.Label labelSubHeader;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OXDialogBase));
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelSubHeader = new System.Windows.Forms.Label();
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelHorizLine = new System.Windows.Forms.Label();
            this.labelHorizLine2 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.BackColor = System.Drawing.SystemColors.Window;
            this.panelTop.Controls.Add(this.labelSubHeader);
            this.panelTop.Controls.Add(this.labelHeader);
            this.panelTop.Name = "panelTop";
            this.panelTop.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPanelTopPaint);
            this.panelTop.SizeChanged += new System.EventHandler(this.OnPanelTopSizeChanged);
            // 
            // labelSubHeader
            // 
            resources.ApplyResources(this.labelSubHeader, "labelSubHeader");
            this.labelSubHeader.BackColor = System.Drawing.Color.Transparent;
            this.labelSubHeader.Name = "labelSubHeader";
            // 
            // labelHeader
            // 
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            this.labelHeader.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.labelHeader.Name = "labelHeader";
            // 
            // labelHorizLine
            // 
            resources.ApplyResources(this.labelHorizLine, "labelHorizLine");
            this.labelHorizLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelHorizLine.Name = "labelHorizLine";
            // 
            // labelHorizLine2
            // 
            resources.ApplyResources(this.labelHorizLine2, "labelHorizLine2");
            this.labelHorizLine2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelHorizLine2.Name = "labelHorizLine2";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // OXDialogBase
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelHorizLine2);
            this.Controls.Add(this.labelHorizLine);
            this.Controls.Add(this.panelTop);
            this.Name = "OXDialogBase";
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
