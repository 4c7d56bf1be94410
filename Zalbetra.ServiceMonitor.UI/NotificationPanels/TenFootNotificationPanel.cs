/*
 * Shows one monitor as a large status word on a background colour chosen by its module's
 * colouration strategy, with the module name above and a detail line below. Initialise must run
 * first, because RefreshContent, PanelName and the context menu all read the stored monitor.
 * Resizing switches fonts and heights between a normal and a compact layout and refits the status
 * word; RefreshContent also refits it. Each time the context menu opens, it sets its items'
 * enabled states from the monitor's state and rebuilds the script list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using System.Collections.Generic;
using Zalbetra.ServiceMonitor.Model;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.UI.NotificationPanels
{
    [PanelName("10' Summary")]
    public partial class TenFootNotificationPanel : UserControl, IModuleNotificationPanel
    {
        private Model.Monitor monitor;
        /// <summary>
        /// Holds the deferred query built when the menu last opened, not the items added to the
        /// menu; it is empty until then.
        /// </summary>
        private IEnumerable<ScriptSourceMenuItem> scriptMenuItems = Enumerable.Empty<ScriptSourceMenuItem>();

        public TenFootNotificationPanel ()
        {
            InitializeComponent();
        }

        public void Initialise ([NotNull] Model.Monitor monitorInstance)
        {
            if (monitorInstance == null) throw new ArgumentNullException("monitorInstance");

            monitor = monitorInstance;   
        }

        public void RefreshContent ()
        {
            IStatePresentation statePresentation = monitor.State.DefaultPresentation;

            // The colour is recomputed from the current state on every refresh.
            BackColor = monitor.CompiledModule.ColourationStrategy.GetNotificationColour(monitor.State);

            lbl10FootSymbol.Text = statePresentation.GetNotificationWord();
            lbl10FootDetail.Text = statePresentation.GetStateDetail();

            // Refit after the text changes, since a longer word needs a smaller font.
            AdjustFontSizeToFit(lbl10FootSymbol);

            lblScriptName.Text = monitor.CompiledModule.Name;
        }

        public string PanelName
        {
            get { return "10' Summary - " + monitor.CompiledModule.Name; }
        }

        public Control GetPanelControl ()
        {
            return this;
        }

        private void TenFootNotificationPanel_Resize (object sender, EventArgs e)
        {
            // The layout is compact when either side is small. At 450 by 180 the height is under
            // 200, so the name drops to 16 points, top-aligned in 25 pixels, and the detail uses
            // 7.5-point Segoe UI in 48 pixels.
            bool microSize = Width < 400 || Height < 200;

            // Each replaced font is disposed once its successor is set.
            using (lblScriptName.Font)
                lblScriptName.Font = new Font(FontFamily.GenericSansSerif, microSize ? 16 : 26);
            lblScriptName.TextAlign = microSize ? ContentAlignment.TopCenter : ContentAlignment.MiddleCenter;
            lblScriptName.Height = microSize ? 25 : 60;

            AdjustFontSizeToFit(lbl10FootSymbol);

            lbl10FootDetail.Height = microSize ? 48 : 56;
            using (lbl10FootDetail.Font)
                lbl10FootDetail.Font = microSize ? new Font("Segoe UI", 7.5f) : new Font("Courier New", 8.25f);
        }

        /// <summary>
        /// Walks sizes from 220 down to 10 points in the label's font name and keeps the first
        /// whose measured text clears the label by 50 pixels each way. For example, a 768 by 335
        /// label needs text under 718 wide and 285 high. If no size fits, the label is hidden.
        /// </summary>
        private void AdjustFontSizeToFit (Label label)
        {
            using (Graphics gr = CreateGraphics())
            {
                // Try different font sizes to see which
                // one fits within the current Label size.
                for (int i = 220; i >= 10; i--)
                {
                    Font testFont = new Font(label.Font.Name, i);
                    SizeF textSize = gr.MeasureString(label.Text, testFont);

                    // 50 for padding
                    if (textSize.Width + 50 < label.Width && textSize.Height + 50 < label.Height)
                    {
                        // The replaced font is disposed once the fitted one is set.
                        using (label.Font)
                            label.Font = testFont;
                        label.Visible = true;
                        return;
                    }

                    // Each rejected size is disposed before the next attempt.
                    testFont.Dispose();
                }
            }

            // Otherwise everything is too small to be displayed at any sensible font size
            label.Visible = false;
        }

        private void OnSelectScriptClicked (object sender, EventArgs e)
        {
            var menuItem = (ScriptSourceMenuItem) sender;
            monitor.Application.Workspace.CurrentScript = menuItem.Script;
        }
        
        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Enabled states are read as the menu opens, so they match the state at that moment.
            miStartMonitoring.Enabled = monitor.State.CanBeginMonitoring;
            miStopMonitoring.Enabled = monitor.State.IsMonitoring;
            miAcknowledgeErrors.Enabled = monitor.State.HasFailures;

            var fullList = monitor.Application.Workspace.LoadedScripts;

            // New menu items are created on every opening and replace the previous drop-down
            // entries; each one's click goes to OnSelectScriptClicked.
            scriptMenuItems = fullList.Select (i => new ScriptSourceMenuItem (i, OnSelectScriptClicked));

            miSelectScript.DropDownItems.Clear ();
            miSelectScript.DropDownItems.AddRange (scriptMenuItems.Cast<ToolStripItem>().ToArray ());

            miSelectScript.Enabled = fullList.Any ();
        }

        private void miStartMonitoring_Click(object sender, EventArgs e)
        {
            monitor.State.StartMonitoring();
        }

        private void miStopMonitoring_Click(object sender, EventArgs e)
        {
            monitor.State.StopMonitoring();
        }

        private void miAcknowledgeError_Click(object sender, EventArgs e)
        {
            monitor.AcknowledgeErrors();
        }
    }
}
