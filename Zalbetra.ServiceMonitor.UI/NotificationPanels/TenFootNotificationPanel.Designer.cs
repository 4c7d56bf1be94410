namespace Zalbetra.ServiceMonitor.UI.NotificationPanels
{
    partial class TenFootNotificationPanel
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
            this.components = new System.ComponentModel.Container();
            this.lbl10FootDetail = new System.Windows.Forms.Label();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miStartMonitoring = new System.Windows.Forms.ToolStripMenuItem();
            this.miStopMonitoring = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.miAcknowledgeErrors = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.miSelectScript = new System.Windows.Forms.ToolStripMenuItem();
            this.lbl10FootSymbol = new System.Windows.Forms.Label();
            this.lblScriptName = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl10FootDetail
            // 
            this.lbl10FootDetail.ContextMenuStrip = this.contextMenu;
            this.lbl10FootDetail.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbl10FootDetail.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl10FootDetail.Location = new System.Drawing.Point(0, 393);
            this.lbl10FootDetail.Name = "lbl10FootDetail";
            this.lbl10FootDetail.Size = new System.Drawing.Size(768, 56);
            this.lbl10FootDetail.TabIndex = 4;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miStartMonitoring,
            this.miStopMonitoring,
            this.toolStripMenuItem1,
            this.miAcknowledgeErrors,
            this.toolStripMenuItem3,
            this.miSelectScript});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(180, 104);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // miStartMonitoring
            // 
            this.miStartMonitoring.Name = "miStartMonitoring";
            this.miStartMonitoring.Size = new System.Drawing.Size(179, 22);
            this.miStartMonitoring.Text = "Start";
            this.miStartMonitoring.Click += new System.EventHandler(this.miStartMonitoring_Click);
            // 
            // miStopMonitoring
            // 
            this.miStopMonitoring.Name = "miStopMonitoring";
            this.miStopMonitoring.Size = new System.Drawing.Size(179, 22);
            this.miStopMonitoring.Text = "Stop";
            this.miStopMonitoring.Click += new System.EventHandler(this.miStopMonitoring_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(176, 6);
            // 
            // miAcknowledgeErrors
            // 
            this.miAcknowledgeErrors.Name = "miAcknowledgeErrors";
            this.miAcknowledgeErrors.Size = new System.Drawing.Size(179, 22);
            this.miAcknowledgeErrors.Text = "Acknowledge Errors";
            this.miAcknowledgeErrors.Click += new System.EventHandler(this.miAcknowledgeError_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(176, 6);
            // 
            // miSelectScript
            // 
            this.miSelectScript.Enabled = false;
            this.miSelectScript.Name = "miSelectScript";
            this.miSelectScript.Size = new System.Drawing.Size(179, 22);
            this.miSelectScript.Text = "Select Script";
            // 
            // lbl10FootSymbol
            // 
            this.lbl10FootSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl10FootSymbol.ContextMenuStrip = this.contextMenu;
            this.lbl10FootSymbol.Font = new System.Drawing.Font("Microsoft Sans Serif", 180F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl10FootSymbol.Location = new System.Drawing.Point(0, 58);
            this.lbl10FootSymbol.Name = "lbl10FootSymbol";
            this.lbl10FootSymbol.Size = new System.Drawing.Size(768, 335);
            this.lbl10FootSymbol.TabIndex = 3;
            this.lbl10FootSymbol.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScriptName
            // 
            this.lblScriptName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblScriptName.ContextMenuStrip = this.contextMenu;
            this.lblScriptName.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblScriptName.Location = new System.Drawing.Point(0, 0);
            this.lblScriptName.Name = "lblScriptName";
            this.lblScriptName.Size = new System.Drawing.Size(768, 58);
            this.lblScriptName.TabIndex = 5;
            this.lblScriptName.Text = "Script";
            this.lblScriptName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TenFootNotificationPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ContextMenuStrip = this.contextMenu;
            this.Controls.Add(this.lblScriptName);
            this.Controls.Add(this.lbl10FootSymbol);
            this.Controls.Add(this.lbl10FootDetail);
            this.MinimumSize = new System.Drawing.Size(50, 20);
            this.Name = "TenFootNotificationPanel";
            this.Size = new System.Drawing.Size(768, 449);
            this.Resize += new System.EventHandler(this.TenFootNotificationPanel_Resize);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lbl10FootDetail;
        private System.Windows.Forms.Label lbl10FootSymbol;
        private System.Windows.Forms.Label lblScriptName;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem miStartMonitoring;
        private System.Windows.Forms.ToolStripMenuItem miStopMonitoring;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem miAcknowledgeErrors;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem miSelectScript;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
