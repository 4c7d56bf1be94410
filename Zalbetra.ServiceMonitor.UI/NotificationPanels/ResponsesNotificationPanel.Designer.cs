namespace Zalbetra.ServiceMonitor.UI.NotificationPanels
{
    partial class ResponsesNotificationPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblDataSourceSummary = new System.Windows.Forms.Label();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnCopyToClipboard = new System.Windows.Forms.Button();
            this.lbRecentRequests = new System.Windows.Forms.ListBox();
            this.chkErrorsOnly = new System.Windows.Forms.CheckBox();
            this.topPanel = new System.Windows.Forms.Panel();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDataSourceSummary
            // 
            this.lblDataSourceSummary.AutoSize = true;
            this.lblDataSourceSummary.Location = new System.Drawing.Point(4, 6);
            this.lblDataSourceSummary.Name = "lblDataSourceSummary";
            this.lblDataSourceSummary.Size = new System.Drawing.Size(51, 13);
            this.lblDataSourceSummary.TabIndex = 26;
            this.lblDataSourceSummary.Text = "Item Limit";
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.Location = new System.Drawing.Point(616, 1);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(102, 23);
            this.btnClear.TabIndex = 25;
            this.btnClear.Text = "Clear Current View";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnCopyToClipboard
            // 
            this.btnCopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopyToClipboard.Location = new System.Drawing.Point(512, 1);
            this.btnCopyToClipboard.Name = "btnCopyToClipboard";
            this.btnCopyToClipboard.Size = new System.Drawing.Size(98, 23);
            this.btnCopyToClipboard.TabIndex = 24;
            this.btnCopyToClipboard.Text = "Copy to Clipboard";
            this.btnCopyToClipboard.UseVisualStyleBackColor = true;
            this.btnCopyToClipboard.Click += new System.EventHandler(this.btnCopyToClipboard_Click);
            // 
            // lbRecentRequests
            // 
            this.lbRecentRequests.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbRecentRequests.FormattingEnabled = true;
            this.lbRecentRequests.HorizontalScrollbar = true;
            this.lbRecentRequests.Location = new System.Drawing.Point(0, 26);
            this.lbRecentRequests.Name = "lbRecentRequests";
            this.lbRecentRequests.Size = new System.Drawing.Size(719, 498);
            this.lbRecentRequests.TabIndex = 23;
            // 
            // chkErrorsOnly
            // 
            this.chkErrorsOnly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkErrorsOnly.AutoSize = true;
            this.chkErrorsOnly.Location = new System.Drawing.Point(395, 4);
            this.chkErrorsOnly.Name = "chkErrorsOnly";
            this.chkErrorsOnly.Size = new System.Drawing.Size(113, 17);
            this.chkErrorsOnly.TabIndex = 27;
            this.chkErrorsOnly.Text = "Only Show Errors?";
            this.chkErrorsOnly.UseVisualStyleBackColor = true;
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.chkErrorsOnly);
            this.topPanel.Controls.Add(this.btnCopyToClipboard);
            this.topPanel.Controls.Add(this.lblDataSourceSummary);
            this.topPanel.Controls.Add(this.btnClear);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(719, 26);
            this.topPanel.TabIndex = 28;
            // 
            // ResponsesNotificationPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lbRecentRequests);
            this.Controls.Add(this.topPanel);
            this.Name = "ResponsesNotificationPanel";
            this.Size = new System.Drawing.Size(719, 526);
            this.Resize += new System.EventHandler(this.ResponsesNotificationPanel_Resize);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblDataSourceSummary;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnCopyToClipboard;
        private System.Windows.Forms.ListBox lbRecentRequests;
        private System.Windows.Forms.CheckBox chkErrorsOnly;
        private System.Windows.Forms.Panel topPanel;
    }
}
