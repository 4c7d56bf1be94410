/*
 * Checks that script text compiles into named modules with their directives applied, that faulty
 * scripts fail with a readable message, that an include brings in another script's modules, and
 * that the generated help HTML lists operations. Each script goes through TestFiles.Write, so each
 * test file sits in its own temporary folder and file names in module names stay predictable.
 */
using System.Linq;
using Xunit;
using Zalbetra.ServiceMonitor.Model;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.Tests
{
    public class ScriptTests
    {
        [Fact]
        public void ScriptWithTwoGroupsCompilesToTwoModules()
        {
            // The first group sets every directive; the second holds only one operation, so its
            // module shows the defaults.
            var compilation = new ScriptFile(TestFiles.Write("checks.txt",
                "# two services\n" +
                "{\n" +
                "  @name web\n" +
                "  @poll-interval 30s\n" +
                "  @order Random\n" +
                "  @email-on-threshold-change ops@example.com;dev@example.com\n" +
                "  @email-summary ops@example.com 09:00,17:30\n" +
                "  http-get http://localhost/health -> contains-text \"All good\"\n" +
                "}\n" +
                "{\n" +
                "  http-get http://localhost/ -> contains-text OK\n" +
                "}\n")).Compile();

            var modules = compilation.CompiledScript.AllScriptModules;
            // A group without a name directive is named from the file name and its 1-based
            // position, giving "checks.txt-2".
            Assert.Equal(new[] {"web", "checks.txt-2"}, modules.Select(i => i.Name));
            var web = modules[0];
            Assert.Equal("30s", web.PollInterval.ToString());
            Assert.IsType<RandomOperationOrder>(web.ExecutionOrder);
            // The semicolon-separated list gives two recipients in their written order.
            Assert.Equal(new[] {"ops@example.com", "dev@example.com"}, web.EmailOnThresholdChangeRecipients.Select(i => i.Address));
            Assert.Equal("ops@example.com", web.EmailSummarySchedule.Recipients.Single().Address);
            // The summary directive takes one recipient, then comma-separated times that format
            // back exactly as written.
            Assert.Equal(new[] {"09:00", "17:30"}, web.EmailSummarySchedule.TimesOfDay.Select(i => i.ToString()));
            Assert.Equal("GET http://localhost/health -> contains \"All good\"", web.Operations.Single().Description);

            // With no directives, this module pins the defaults: a one-minute poll interval,
            // round-robin order, no threshold recipients and no summary schedule.
            var other = modules[1];
            Assert.Equal("1m", other.PollInterval.ToString());
            Assert.IsType<RoundRobinOperationOrder>(other.ExecutionOrder);
            Assert.Empty(other.EmailOnThresholdChangeRecipients);
            Assert.Null(other.EmailSummarySchedule);
        }

        /// <summary>
        /// Each case gives the script and two fragments the failure message must contain; an empty
        /// fragment always matches. The cases cover a misspelled operation, a zero poll interval, a
        /// misspelled directive, a time without a leading zero, a missing arrow reported with its
        /// line, and an unclosed brace.
        /// </summary>
        [Theory]
        [InlineData("http-gett http://localhost/ -> contains-text OK", "'http-gett'", "must be named 'HttpGett'")]
        [InlineData("@poll-interval 0s", "0s is not a valid poll interval", "Must be between 1s and 1d inclusive")]
        [InlineData("@poll-intervall 5m", "@poll-intervall", "must be named 'PollIntervallDirective'")]
        [InlineData("@email-summary ops@example.com 9:00", "'9:00' is not a time of day", "")]
        [InlineData("{\nhttp-get http://localhost/ contains-text OK\n}", "Line 2:", "'request -> handler'")]
        [InlineData("{\n{\n}", "is not closed", "")]
        public void FaultyScriptFailsWithMessage(string script, string expected, string alsoExpected)
        {
            // A failed compile shows up through Succeeded and Exception instead of a thrown
            // exception.
            var compilation = new ScriptFile(TestFiles.Write("faulty.txt", script)).Compile();

            Assert.False(compilation.Succeeded);
            Assert.Contains(expected, compilation.Exception.Message);
            Assert.Contains(alsoExpected, compilation.Exception.Message);
        }

        [Fact]
        public void IncludeReplacesModuleWithIncludedScript()
        {
            var included = TestFiles.Write("included.txt",
                "{\nhttp-get http://localhost/a -> contains-text A\n}\n{\nhttp-get http://localhost/b -> contains-text B\n}\n");

            // The main file holds only the quoted include path.
            var compilation = new ScriptFile(TestFiles.Write("main.txt", "@include \"" + included + "\"\n")).Compile();

            // The included modules take the including file's name and position, not the name of
            // the included file.
            Assert.Equal(new[] {"main.txt-1", "main.txt-2"}, compilation.CompiledScript.AllScriptModules.Select(i => i.Name));
            Assert.Equal("GET http://localhost/b -> contains \"B\"",
                compilation.CompiledScript.AllScriptModules[1].Operations.Single().Description);
        }

        [Fact]
        public void HelpPageListsOperations()
        {
            // The factory finds operations by reflecting over the assembly that holds
            // ScriptCompilation.
            var factory = new ReflectionOperationFactory(new[] {typeof(ScriptCompilation).Assembly});

            var html = ReflectionOperationHtmlHelpBuilder.GetOperationsHtmlHelp(factory.GetRuntimeEnvironment());

            // Each entry shows the bold operation name and its HTML-escaped argument placeholder,
            // followed by the description text.
            Assert.Contains("<li><b>http-get</b> &lt;url&gt; - GET &lt;url&gt;</li>", html);
            Assert.Contains("<li><b>contains-text</b> &lt;text&gt; - contains \"&lt;text&gt;\"</li>", html);
        }
    }
}
