/*
 * Tests monitoring end to end with a local HTTP service and a loopback SMTP server. Scripts are
 * written to files and loaded as the current script, which starts their monitor. The tests then
 * poll until the expected state, colour or e-mail appears. They also test list eviction by count
 * and age, and response-time percentile text.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using Xunit;
using Zalbetra.ServiceMonitor.Framework;
using Zalbetra.ServiceMonitor.Model;
using Zalbetra.ServiceMonitor.Model.Extensions.Core;
using Zalbetra.ServiceMonitor.Model.Statistics;

namespace Zalbetra.ServiceMonitor.Tests
{
    public class MonitoringTests
    {
        internal static Monitor StartScript(string smtpServer, string script)
        {
            // The SMTP server name comes from the test configuration. Null stands for a
            // configuration without a server.
            var application = new ServiceMonApplication(new TestConfiguration(smtpServer));
            var source = new ScriptFile(TestFiles.Write("service.txt", script));
            application.Workspace.LoadedScripts.Add(source);
            application.Workspace.CurrentScript = source;
            // A script without { } groups compiles to a single module, so it has exactly one
            // monitor.
            return application.Monitors.Single();
        }

        internal static void WaitUntil(Func<bool> condition)
        {
            var stopwatch = Stopwatch.StartNew();
            // Polls every 50 ms and fails the test after 15 seconds.
            while (!condition())
            {
                Assert.True(stopwatch.Elapsed < TimeSpan.FromSeconds(15), "Timed out");
                System.Threading.Thread.Sleep(50);
            }
        }

        private static Color ColourOf(Monitor monitor)
        {
            return monitor.CompiledModule.ColourationStrategy.GetNotificationColour(monitor.State);
        }

        [Fact]
        public void MonitorPollsServiceAndEmailsStateChanges()
        {
            using (var service = new LocalHttpService("Status: OK"))
            using (var smtp = new LoopbackSmtpServer())
            {
                var monitor = StartScript("127.0.0.1",
                    "@poll-interval 1s\n@email-on-threshold-change ops@example.com\n" +
                    "http-get " + service.Url + " -> contains-text OK\n");

                WaitUntil(() => monitor.State.RecentResponses.ItemCount > 0);
                Assert.Equal(Color.Green, ColourOf(monitor));
                // "Status: OK" is 10 characters long, as the list text reports.
                Assert.Contains("(GET " + service.Url + " -> contains \"OK\"). 10 characters",
                    monitor.State.RecentResponses.NewestItemOrDefault.ToListItemText());

                // The service answers differently from the next poll on, so the contains-text
                // check starts to fail.
                service.Answer = "Status: DOWN";
                WaitUntil(() => monitor.State.HasFailures);
                Assert.Equal(Color.Red, ColourOf(monitor));
                Assert.Equal("ERROR", monitor.State.DefaultPresentation.GetNotificationWord());
                Assert.Contains("Response does not contain \"OK\"", monitor.State.RecentFailures.NewestItemOrDefault.ToListItemText());
                Assert.Contains("Response does not contain \"OK\"", monitor.State.RecentResponses.NewestItemOrDefault.ToListItemText());

                // One message is sent for each threshold change: first for reaching OK, then for
                // ERROR.
                WaitUntil(() => smtp.Messages.Count == 2);
                Assert.Contains("Subject: service.txt is now OK", smtp.Messages[0]);
                Assert.Contains("Subject: service.txt is now ERROR", smtp.Messages[1]);
                Assert.Contains("To: ops@example.com", smtp.Messages[1]);

                monitor.State.StopMonitoring();
                // After monitoring stops and errors are acknowledged, there are no failures and
                // the colour is gray, not green.
                monitor.AcknowledgeErrors();
                Assert.False(monitor.State.HasFailures);
                Assert.Equal(Color.Gray, ColourOf(monitor));
            }
        }

        [Fact]
        public void SummaryEmailIsSentAtScheduledTime()
        {
            using (var service = new LocalHttpService("OK"))
            using (var smtp = new LoopbackSmtpServer())
            {
                var monitor = StartScript("127.0.0.1",
                    "@email-summary ops@example.com 09:00\nhttp-get " + service.Url + " -> contains-text OK\n");
                WaitUntil(() => monitor.State.RecentResponses.ItemCount > 0);

                // SummaryEmailer sends only when the tick's time is in the schedule. Of 09:00 and
                // 09:01 only 09:00 matches, so exactly one message is expected.
                foreach (var minute in new[] {0, 1})
                    monitor.Application.SendMessageToAllMonitors(m => m.SendMessageToExtensions(
                        i => i.OnScheduledTimeTick(new MinuteTimerTickEventArgs(new ScheduledTime(9, minute)))));

                Assert.Contains("Subject: Summary of service.txt: OK", Assert.Single(smtp.Messages));
            }
        }

        [Fact]
        public void ModuleWithRecipientsAndNoSmtpServerCannotStart()
        {
            var monitor = StartScript(null,
                "@email-on-threshold-change ops@example.com\nhttp-get http://localhost/ -> contains-text OK\n");

            Assert.False(monitor.State.IsMonitoring);
            // With recipients set but no SmtpServer, configuring the e-mail sender throws, so
            // monitoring never starts and the message names the missing setting.
            var e = Assert.Throws<InvalidOperationException>(() => monitor.State.StartMonitoring());
            Assert.Contains("SmtpServer is not set", e.Message);
            Assert.False(monitor.State.IsMonitoring);
        }

        private class FixedClock : ITimeProvider
        {
            /// <summary>
            /// Tests move this clock forward to age list items without waiting.
            /// </summary>
            public DateTime Now = new DateTime(2026, 1, 1, 9, 0, 0);

            public DateTime GetCurrent()
            {
                return Now;
            }
        }

        [Fact]
        public void LimitedListEvictsByCountAndAge()
        {
            var clock = new FixedClock();
            // Keeps at most 2 items, each at most 1 hour old.
            var list = new LimitedList<string>("failure", 2, "1h".ToDuration());
            list.SetTimeProvider(clock);

            list.AddToTop("a");
            clock.Now = clock.Now.AddMinutes(30);
            list.AddToTop("b");
            // A third item pushes out the oldest, so "a" is gone by count.
            list.AddToTop("c");
            Assert.Equal(new[] {"c", "b"}, list.GetItemsNewestFirst());

            // It is now 10:31, and "b" and "c" were added at 09:30. At 61 minutes old both are
            // past the hour and are removed by age.
            clock.Now = clock.Now.AddMinutes(61);
            Assert.Empty(list.GetItemsNewestFirst());
            Assert.Equal("Last 2 failures (max age 1h)", list.Summary());
            // A limit of 1 gives the singular word, with no max-age text.
            Assert.Equal("Last 1 response", new LimitedList<string>("response", 1).Summary());
        }

        [Fact]
        public void ResponseTimePercentileText()
        {
            // 12.6 ms is rounded to 13 ms in the text.
            Assert.Equal("95.5% of requests received within 13 ms",
                new ResponseTimePercentile(95.5m, TimeSpan.FromMilliseconds(12.6)).ToString());
            // A percentage of 5 prints as "05%", and a missing time prints as "n/a".
            Assert.Equal("05% of requests received within n/a ms", new ResponseTimePercentile(5, null).ToString());
        }
    }
}
