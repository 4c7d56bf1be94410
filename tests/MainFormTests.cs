/*
 * Tests the main window against a local HTTP service. The panels show one script's modules and
 * follow the script chosen from the context menu. The Responses view lists results, filters
 * failures and clears. A double-click enlarges a panel and a second one tiles them again. The
 * Debug view lists monitors and modules. Each test builds a real form through
 * Program.BuildMainForm and drives it with refreshes, clicks and reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zalbetra.ServiceMonitor.Model.Runtime;
using Zalbetra.ServiceMonitor.UI;
using Zalbetra.ServiceMonitor.UI.NotificationPanels;

namespace Zalbetra.ServiceMonitor.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Module alpha always succeeds; beta polls every second, in turn an answer that passes
        /// and one that fails.
        /// </summary>
        private static MainForm BuildForm(LocalHttpService service, params string[] otherScripts)
        {
            // Two groups make two modules. Alpha has one check, which the "OK" answer passes. Beta
            // alternates between a check that passes and one that looks for "MISSING", which
            // fails.
            var script = TestFiles.Write("first.txt",
                "{\n@name alpha\nhttp-get " + service.Url + " -> contains-text OK\n}\n" +
                "{\n@name beta\n@poll-interval 1s\n" +
                "http-get " + service.Url + " -> contains-text OK\n" +
                "http-get " + service.Url + " -> contains-text MISSING\n}\n");
            // The first script becomes current. Extra scripts are only loaded, so they can be
            // chosen later from a menu.
            var form = Program.BuildMainForm(new[] {script}.Concat(otherScripts).ToArray());
            // Showing the form creates its window and controls, so sizes, layout and menus behave
            // as at run time.
            form.Show();
            return form;
        }

        private static IList<T> Find<T>(Control parent)
        {
            // Searches every depth: direct children of type T come first, then matches inside each
            // child.
            return parent.Controls.OfType<T>()
                .Concat(parent.Controls.Cast<Control>().SelectMany(Find<T>))
                .ToList();
        }

        private static T Part<T>(Control panel, string name) where T : Control
        {
            // Single fails the test unless exactly one control with that name exists anywhere
            // inside the panel.
            return (T) panel.Controls.Find(name, true).Single();
        }

        private static void RefreshUntil(MainForm form, Func<bool> condition)
        {
            // Each check refreshes first, so the panels catch up with results that arrived since
            // the last try.
            MonitoringTests.WaitUntil(() =>
                {
                    form.RefreshPanels();
                    return condition();
                });
        }

        private static void ShowView(MainForm form, string name)
        {
            // The form has one MenuStrip, and its first item is the View menu.
            var view = (ToolStripMenuItem) Find<MenuStrip>(form).Single().Items[0];
            view.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == name).PerformClick();
        }

        [Fact]
        public void SummaryPanelsShowModulesAndFollowSelectedScript()
        {
            using (var service = new LocalHttpService("OK"))
            using (var form = BuildForm(service, TestFiles.Write("second.txt", "@name gamma\nhttp-get " + service.Url + " -> contains-text OK\n")))
            {
                var panels = Find<TenFootNotificationPanel>(form);
                Assert.Equal(new[] {"alpha", "beta"}, panels.Select(i => Part<Label>(i, "lblScriptName").Text));
                // Beta turns red once its failing check has run.
                RefreshUntil(form, () => panels[1].BackColor == Color.Red);
                Assert.Equal(Color.Green, panels[0].BackColor);
                var symbol = Part<Label>(panels[0], "lbl10FootSymbol");
                Assert.Equal("OK", symbol.Text);
                // The font fitted on one refresh must be disposed when the next refresh replaces
                // it. Calling GetHeight on a disposed Font throws ArgumentException.
                var fittedFont = symbol.Font;
                form.RefreshPanels();
                Assert.Throws<ArgumentException>(() => fittedFont.GetHeight());

                var menu = panels[0].ContextMenuStrip;
                // The menu is opened as a user would open it before its item is clicked.
                menu.Show(panels[0], new Point(1, 1));
                var selectScript = (ToolStripMenuItem) menu.Items.Find("miSelectScript", false).Single();
                selectScript.DropDownItems.OfType<ScriptSourceMenuItem>().Single(i => i.Script.Name == "second.txt").PerformClick();
                menu.Close();

                // Selecting second.txt changes the application's monitors, so this refresh
                // rebuilds the panels for gamma only.
                form.RefreshPanels();
                Assert.Equal(new[] {"gamma"}, Find<TenFootNotificationPanel>(form).Select(i => Part<Label>(i, "lblScriptName").Text));
            }
        }

        [Fact]
        public void ResponsesViewListsResultsAndFailures()
        {
            using (var service = new LocalHttpService("OK"))
            using (var form = BuildForm(service))
            {
                ShowView(form, "Responses");
                // Index 1 is beta, the module that produces both successes and errors.
                var beta = Find<ResponsesNotificationPanel>(form)[1];
                var list = Part<ListBox>(beta, "lbRecentRequests");
                RefreshUntil(form, () => list.Items.OfType<RequestSuccessResult>().Any() && list.Items.OfType<RequestErrorResult>().Any());

                Part<CheckBox>(beta, "chkErrorsOnly").Checked = true;
                form.RefreshPanels();
                Assert.NotEmpty(list.Items);
                // With errors-only checked, only beta's failed "MISSING" check is listed.
                Assert.All(list.Items.Cast<object>(), i => Assert.Contains("Response does not contain \"MISSING\"", i.ToString()));

                Part<Button>(beta, "btnClear").PerformClick();
                form.RefreshPanels();
                Assert.Empty(list.Items);
            }
        }

        private static void DoubleClick(Control control)
        {
            // OnDoubleClick is protected, so it is called through reflection to raise DoubleClick
            // without mouse input.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] {EventArgs.Empty});
        }

        [Fact]
        public void DoubleClickEnlargesTinyPanelAndTilesAgain()
        {
            using (var service = new LocalHttpService("OK"))
            using (var form = BuildForm(service))
            {
                ShowView(form, "Responses");
                // A tiny window leaves each panel too small for more than one visible label.
                form.ClientSize = new Size(300, 60);
                var panels = Find<ResponsesNotificationPanel>(form);
                var bounds = panels.Select(i => i.Bounds).ToList();
                // This label is a child of the panel. Enlarging the panel through it shows that
                // MainForm hooked the panel's children as well.
                var microLabel = Find<Label>(panels[1]).Single(i => i.Visible);

                DoubleClick(microLabel);
                Assert.Equal(new[] {false, true}, panels.Select(i => i.Visible));
                // The enlarged panel fills the host's whole client area.
                Assert.Equal(panels[1].Parent.ClientRectangle, panels[1].Bounds);

                DoubleClick(microLabel);
                Assert.Equal(new[] {true, true}, panels.Select(i => i.Visible));
                // Tiling again puts each panel back at exactly its earlier bounds.
                Assert.Equal(bounds, panels.Select(i => i.Bounds));
            }
        }

        [Fact]
        public void DebugViewListsMonitorsAndModules()
        {
            using (var service = new LocalHttpService("OK"))
            using (var form = BuildForm(service))
            {
                ShowView(form, "Debug");

                var text = Part<TextBox>(Find<DiagnosticsPanel>(form).Single(), "textBox").Text;
                // Splitting on CR and on LF leaves empty strings between them, and these are
                // dropped.
                var lines = text.Split('\r', '\n').Where(i => i != "");
                // Alpha has no @poll-interval line, so it shows the default of 1m.
                Assert.Equal(new[]
                    {
                        "Monitors",
                        "Module Name='alpha', Operations Count='1', PollInterval='1m', IsMonitoring='True', ",
                        "Module Name='beta', Operations Count='2', PollInterval='1s', IsMonitoring='True', ",
                        "Modules",
                        "Module Name='alpha', PollInterval='1m', Operations Count='1', ",
                        "Module Name='beta', PollInterval='1s', Operations Count='2', "
                    }, lines);
            }
        }
    }
}
