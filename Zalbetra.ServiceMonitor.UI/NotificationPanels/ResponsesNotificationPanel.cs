using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Zalbetra.ServiceMonitor.Model;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.UI.NotificationPanels
{
    [PanelName("Responses")]
    public partial class ResponsesNotificationPanel : UserControl, IModuleNotificationPanel
    {
        private Model.Monitor monitor;
        private readonly Label lblMicroSummary;

        public ResponsesNotificationPanel()
        {
            // Fills the panel and is shown only at tiny sizes, in place of the list. It is made
            // first, since the Resize handler reads it when InitializeComponent scales the panel.
            lblMicroSummary = new Label { Visible = false, Dock = DockStyle.Fill };
            InitializeComponent();
            this.Controls.Add(lblMicroSummary);
        }

        public void Initialise (Model.Monitor monitorInstance)
        {
            monitor = monitorInstance;
        }

        /// <summary>
        /// The checkbox decides which list is shown, cleared and copied.
        /// </summary>
        private LimitedList<RequestResult> DataSource
        {
            get { return chkErrorsOnly.Checked ? monitor.State.RecentFailures : monitor.State.RecentResponses; }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Empties the monitor's own list, not just this view; the other list is untouched.
            DataSource.Clear();
        }

        public Control GetPanelControl ()
        {
            return this;
        }


        public void RefreshContent()
        {
            lblDataSourceSummary.Text = PanelName + " - " + DataSource.Summary();

            // Works on a snapshot so the list box sync does not hold the data source lock.
            var dataSource = GetDataSourceListCopy();

            lock (lbRecentRequests)
            {
                SyncListBox (dataSource);
            }

            lbRecentRequests.Invalidate();

            lblMicroSummary.Text = PanelName + " [Double-click to enlarge]";
        }

        public string PanelName
        {
            get
            {
                return "Responses - " + monitor.CompiledModule.Name;
            }
        }

        /// <summary>
        /// Removes entries no longer in the source, then inserts new ones at their place in it, so
        /// unchanged entries stay put and the list stays newest first. Contains relies on
        /// RequestResult equality.
        /// </summary>
        private void SyncListBox (IList<RequestResult> dataSource)
        {
            var itemsToRemove = lbRecentRequests.Items
                                                .Cast<RequestResult>()
                                                .Where (i => !dataSource.Contains (i))
                                                .ToList();

            foreach (var requestResult in itemsToRemove)
            {
                lbRecentRequests.Items.Remove (requestResult);
            }

            // Deferred until ToList below, after the removals have run.
            var itemsToAdd = dataSource.Where (i => !lbRecentRequests.Items.Contains (i));

            // In source order, so every entry before each new one is already in place.
            foreach (var requestResult in itemsToAdd.ToList())
                lbRecentRequests.Items.Insert (dataSource.IndexOf (requestResult), requestResult);
        }

        private void btnCopyToClipboard_Click(object sender, EventArgs e)
        {
            var dataSource = GetDataSourceListCopy();

            var sb = new System.Text.StringBuilder ("SentOn\tDuration\r\n");

            foreach (var result in dataSource)
            {
                sb.AppendLine(result.ToClipboardItemText());
            }

            Clipboard.SetText(sb.ToString(), TextDataFormat.Text);
        }

        private IList<RequestResult> GetDataSourceListCopy()
        {
            var dataSource = DataSource;

            lock (dataSource)
            {
                return dataSource.GetItemsNewestFirst();
            }
        }

        private void ResponsesNotificationPanel_Resize(object sender, EventArgs e)
        {
            // Below 500x150 the toolbar hides and the list fills the panel. Below 50x40 only the
            // summary label shows, so 45x100 gets just the label.
            var microSize = Width < 500 || Height < 150;
            var tinySize = Width < 50 || Height < 40;

            topPanel.Visible = !microSize && !tinySize;
            // 26 matches the toolbar height.
            lbRecentRequests.Location = microSize ? new Point(0, 0) : new Point(0, 26);
            lbRecentRequests.Size = microSize ? new Size(Width, Height) : new Size(Width, Height - 26);

            lbRecentRequests.Visible = !tinySize;
            lblMicroSummary.Visible = tinySize;
        }
    }
}
