/*
 * Hosts the panels in a window. ShowPanels disposes the old panels and creates new ones, keeping
 * one refresh action for each. A one-second timer calls RefreshPanels, which rebuilds everything
 * when the application's monitor list no longer matches the shown one. Otherwise it updates the
 * title and the script error and runs every refresh action. TilePanels lays out the visible
 * panels, and enlargedPanel picks the single panel that fills the host.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Zalbetra.ServiceMonitor.Model;
using Zalbetra.ServiceMonitor.UI.NotificationPanels;

namespace Zalbetra.ServiceMonitor.UI
{
    /// <summary>
    /// Shows the panels of the type chosen in the View menu, tiled: one per monitor, or one
    /// DiagnosticsPanel for the application. They are refreshed every second and rebuilt when the
    /// application's monitors change. A double-click on a panel shows it alone; another tiles them again.
    /// </summary>
    public class MainForm : Form
    {
        private readonly ServiceMonApplication application;
        private readonly Panel panelHost = new Panel {Dock = DockStyle.Fill};
        private readonly Label lblScriptError = new Label {Dock = DockStyle.Top, AutoSize = true, ForeColor = Color.Red};
        /// <summary>
        /// Refresh actions, kept in the same order as the panels in panelHost.
        /// </summary>
        private readonly List<Action> panelRefreshers = new List<Action>();
        /// <summary>
        /// The monitors the panels were built for. RefreshPanels compares the application's
        /// monitors with these.
        /// </summary>
        private IList<Model.Monitor> shownMonitors = new List<Model.Monitor>();
        private Type panelType = typeof(TenFootNotificationPanel);
        /// <summary>
        /// Null when the panels are tiled. Otherwise it holds the one panel shown alone.
        /// </summary>
        private Control enlargedPanel;

        public MainForm(ServiceMonApplication application)
        {
            this.application = application;
            Size = new Size(1024, 600);

            var viewMenu = new ToolStripMenuItem("View");
            // Every type in this assembly marked with PanelNameAttribute gets a View menu item
            // that rebuilds the panels as that type.
            foreach (var type in Assembly.GetExecutingAssembly().GetTypes())
            {
                var panelName = type.GetCustomAttribute<PanelNameAttribute>();
                if (panelName != null)
                    viewMenu.DropDownItems.Add(panelName.Name, null, (s, e) => ShowPanels(type));
            }

            // Resizing the host lays the panels out again to its new size.
            panelHost.Resize += (s, e) => TilePanels();
            Controls.Add(panelHost);
            Controls.Add(lblScriptError);
            Controls.Add(new MenuStrip {Items = {viewMenu}});

            // A Windows Forms timer ticks on the UI thread, so refreshing may touch the controls
            // directly.
            var timer = new Timer {Interval = 1000};
            timer.Tick += (s, e) => RefreshPanels();
            timer.Start();
            // The window opens with the ten-foot view.
            ShowPanels(panelType);
        }

        internal void ShowPanels(Type type)
        {
            panelType = type;
            shownMonitors = application.Monitors;
            panelRefreshers.Clear();
            // A rebuild always goes back to tiled layout, since the old enlarged control is
            // disposed.
            enlargedPanel = null;
            // The controls are copied to a list first, because disposing a control removes it from
            // the collection being looped over.
            foreach (Control control in panelHost.Controls.Cast<Control>().ToList())
                control.Dispose();

            // A type that is not a module panel, such as the Debug view, gets one DiagnosticsPanel
            // for the whole application.
            if (typeof(IModuleNotificationPanel).IsAssignableFrom(type))
            {
                foreach (var monitor in shownMonitors)
                {
                    // The panel type needs a public parameterless constructor.
                    var panel = (IModuleNotificationPanel) Activator.CreateInstance(type);
                    panel.Initialise(monitor);
                    AddPanel(panel.GetPanelControl(), panel.RefreshContent);
                }
            }
            else
            {
                var panel = new DiagnosticsPanel();
                panel.Initialise(application);
                AddPanel(panel.GetPanelControl(), panel.RefreshContent);
            }

            TilePanels();
            RefreshPanels();
        }

        private void AddPanel(Control control, Action refresh)
        {
            panelHost.Controls.Add(control);
            panelRefreshers.Add(refresh);
            HandleDoubleClick(control, control);
        }

        /// <summary>
        /// Hooks the panel and every control inside it, since a child that fills the panel takes its double-clicks.
        /// </summary>
        private void HandleDoubleClick(Control part, Control panel)
        {
            part.DoubleClick += (s, e) =>
                {
                    // The first double-click enlarges this panel. The next double-click on any
                    // panel tiles them all again.
                    enlargedPanel = enlargedPanel == null ? panel : null;
                    TilePanels();
                };
            foreach (Control child in part.Controls)
                HandleDoubleClick(child, panel);
        }

        internal void RefreshPanels()
        {
            // A different monitor list, for example after another script is selected, rebuilds the
            // panels with the current type and skips this refresh.
            if (!application.Monitors.SequenceEqual(shownMonitors))
            {
                ShowPanels(panelType);
                return;
            }

            Text = string.Format("Service Monitor {0} - {1}", ServiceMonApplication.VersionNumber, application.ScriptName);
            // When there is no error, the label is emptied and hidden.
            lblScriptError.Text = application.HasScriptError ? application.CurrentCompilation.Exception.Message : "";
            lblScriptError.Visible = application.HasScriptError;
            foreach (var refresh in panelRefreshers)
                refresh();
        }

        private void TilePanels()
        {
            var controls = panelHost.Controls.Cast<Control>().ToList();
            foreach (var control in controls)
                control.Visible = enlargedPanel == null || control == enlargedPanel;
            // An enlarged panel is laid out alone, as a grid of one, so it fills the whole host.
            if (enlargedPanel != null)
                controls = new List<Control> {enlargedPanel};
            if (!controls.Any())
                return;

            // Uses the smallest square grid that holds every panel. For 5 panels, columns =
            // ceil(sqrt 5) = 3 and rows = (5 + 2) / 3 = 2. Panel 4 then sits in column 1 of row 1.
            int columns = (int) Math.Ceiling(Math.Sqrt(controls.Count));
            int rows = (controls.Count + columns - 1) / columns;
            int width = panelHost.ClientSize.Width / columns;
            int height = panelHost.ClientSize.Height / rows;
            for (int i = 0; i < controls.Count; i++)
                controls[i].SetBounds(i % columns * width, i / columns * height, width, height);
        }
    }
}
