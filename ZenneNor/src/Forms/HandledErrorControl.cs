/*
 * Shows one handled error, given as a pair of the dialog call and its chosen result, as a block of
 * labels: a caption with the call's time and sync-state error, a message body, and the chosen
 * action in brackets. The constructor fills these labels once and sets the control's height from
 * the message text. A lazily built ErrorWrapper around the call's error supplies the texts, and
 * the details link reuses it to open ErrorDetailsDialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenneNor.AddInCall;
using ZenneNor.Properties;
using ZenneNor.Public;

namespace ZenneNor.Forms
{
    public class HandledErrorControl : UserControl
    {
        private ErrorDialogCall call;
        private ErrorDialogResult result;
        private ErrorWrapper _wrapper;

        private System.ComponentModel.IContainer components;
        private Label labelCaption;
        private Label labelMessage;
        private LinkLabel linkLabelDetails;
        private Label labelAction;

        /// <summary>
        /// Built on first access only when both the call and its Error exist. Until then it returns
        /// null and retries on each access; after that, the constructor and the details link share
        /// the same instance.
        /// </summary>
        private ErrorWrapper wrapper
        {
            get
            {
                if (_wrapper == null && call != null && call.Error != null)
                {
                    _wrapper = new ErrorWrapper(call.Error);
                }

                return _wrapper;
            }
        }

        public HandledErrorControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Any exception while filling the labels is logged and swallowed, leaving the control with
        /// whatever texts were set so far.
        /// </summary>
        public HandledErrorControl(KeyValuePair<ErrorDialogCall, ErrorDialogResult> handledError) 
            : this()
        {
            this.call = handledError.Key;
            this.result = handledError.Value;

            try
            {
                this.linkLabelDetails.Text = Resources.ErrorDialogErrorDetails;

                if (this.result != null)
                {
                    // An action outside the four mapped values formats to an empty name, so it
                    // shows the same "[  ]" as a null result.
                    this.labelAction.Text = string.Format("[ {0} ]", GetErrorAction(this.result.Action));
                }
                else
                {
                    this.labelAction.Text = "[  ]";
                }

                if (this.wrapper != null)
                {
                    this.labelCaption.Text = string.Format(
                        "{0} - {1}", this.call.DateTime, this.wrapper.SyncStateError);

                    // Location and message each take a line, and the USM errors follow after a
                    // blank line. Null or empty parts are skipped. The final Trim drops the
                    // trailing newline, and when only USM errors exist it also drops the leading
                    // blank line.
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();

                    if (!string.IsNullOrEmpty(wrapper.ErrorLocation))
                    {
                        sb.AppendLine(wrapper.ErrorLocation.Trim());
                    }

                    if (!string.IsNullOrEmpty(wrapper.ErrorMessage))
                    {
                        sb.AppendLine(wrapper.ErrorMessage.Trim());
                    }

                    if (!string.IsNullOrEmpty(wrapper.USMErrors))
                    {
                        sb.AppendLine().AppendLine(wrapper.USMErrors.Trim());
                    }

                    this.labelMessage.Text = sb.ToString().Trim();
                }
                else
                {
                    this.labelCaption.Text = string.Empty;
                    this.labelMessage.Text = string.Empty;
                }

                // Height is the message label's preferred height plus a fixed 45; for example, a
                // preferred height of 26 gives Height 71. Because the message label is anchored
                // top and bottom, it stretches with the control, and the bottom-anchored action
                // and link labels move down with it.
                Size size = this.labelMessage.GetPreferredSize(this.labelMessage.Size);
                this.Height = size.Height + 10 + 35;
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error inserting error");
            }
        }

        /// <summary>
        /// Maps the four known actions to their button captions; any other value yields an empty
        /// string.
        /// </summary>
        private static string GetErrorAction(SYTENOR.ERRORACTION action)
        {
            switch (action)
            {
                case SYTENOR.ERRORACTION.EA_DELAY:
                    return Resources.ButtonTextDelay;

                case SYTENOR.ERRORACTION.EA_IGNORE:
                    return Resources.ButtonTextIgnore;

                case SYTENOR.ERRORACTION.EA_RESTORE:
                    return Resources.ButtonTextRestore;

                case SYTENOR.ERRORACTION.EA_STOP:
                    return Resources.ButtonTextStop;
            }

            return string.Empty;
        }

        /// <summary>
        /// Does nothing when there is no wrapper. Otherwise it opens the details modally over the
        /// parent form and logs any failure instead of letting it propagate out of the event
        /// handler.
        /// </summary>
        private void linkLabelDetails_LinkClicked(
            object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.wrapper != null)
            {
                try
                {
                    ErrorDetailsDialog detailsDialog = 
                        new ErrorDetailsDialog(this.wrapper);
                    detailsDialog.ShowDialog(this.ParentForm);
                }
                catch (Exception ex)
                {
                    Tools.LogException(ex, "Error showing error details");
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The sample texts set here remain only when the parameterless constructor is used alone.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelCaption = new Label();
            this.labelMessage = new Label();
            this.linkLabelDetails = new LinkLabel();
            this.labelAction = new Label();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelCaption.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelCaption.Location = new Point(3, 3);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new Size(424, 16);
            this.labelCaption.TabIndex = 0;
            this.labelCaption.Text = "31.03.2011 09:13 - Error exporting folder contents";
            this.labelCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelMessage
            // 
            this.labelMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelMessage.AutoEllipsis = true;
            this.labelMessage.Location = new Point(16, 19);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new Size(411, 32);
            this.labelMessage.TabIndex = 1;
            this.labelMessage.Text = " You can not use the private flags in a non private folderYou can not use the private flags in a non private folder ";
            this.labelMessage.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // linkLabelDetails
            // 
            this.linkLabelDetails.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.linkLabelDetails.Location = new Point(258, 51);
            this.linkLabelDetails.Name = "linkLabelDetails";
            this.linkLabelDetails.Size = new Size(169, 13);
            this.linkLabelDetails.TabIndex = 3;
            this.linkLabelDetails.TabStop = true;
            this.linkLabelDetails.Text = "Error Details...";
            this.linkLabelDetails.TextAlign = ContentAlignment.TopRight;
            this.linkLabelDetails.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelDetails_LinkClicked);
            // 
            // labelAction
            // 
            this.labelAction.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelAction.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.labelAction.Location = new Point(3, 51);
            this.labelAction.Name = "labelAction";
            this.labelAction.Size = new Size(172, 13);
            this.labelAction.TabIndex = 4;
            this.labelAction.Text = "[ Ignore ]";
            // 
            // HandledErrorControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelAction);
            this.Controls.Add(this.linkLabelDetails);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.labelCaption);
            this.Name = "HandledErrorControl";
            this.Size = new Size(430, 69);
            this.ResumeLayout(false);
        }
    }
}
