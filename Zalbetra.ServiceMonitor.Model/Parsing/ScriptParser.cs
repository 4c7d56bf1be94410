/*
 * Turns script text into a ScriptDefinition tree, then has ScriptCompiler build the runtime script
 * from it. A stack holds the open groups: each line adds to the group on top, braces push and pop,
 * and the root stays at the bottom, so it is what remains at the end. A FormatException on a line
 * is rethrown with that line's 1-based number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zalbetra.ServiceMonitor.Model.Runtime;
using Zalbetra.ServiceMonitor.Model.StructuredSource;

namespace Zalbetra.ServiceMonitor.Model.Parsing
{
    /// <summary>
    /// Reads a script line by line: blank lines and # comments are skipped, "@name args" is a
    /// directive, "request args -> handler args" an operation, and lines holding only { or } open
    /// and close a child group. Arguments are split on white space; a double-quoted one may hold
    /// spaces.
    /// </summary>
    internal static class ScriptParser
    {
        /// <summary>
        /// A quoted token gives its inner text without the quotes, which may be empty; any other
        /// run of non-space characters is plain, so contains-text "a b" gives contains-text and a
        /// b.
        /// </summary>
        private static readonly Regex tokenPattern = new Regex("\"(?<quoted>[^\"]*)\"|(?<plain>\\S+)");

        public static CompiledScript ParseAndBuild(string content, string name)
        {
            return new ScriptCompiler().Build(Parse(content), name);
        }

        private static ScriptDefinition Parse(string content)
        {
            var open = new Stack<ScriptDefinition>();
            open.Push(new ScriptDefinition());
            // Splitting on line feeds alone also works for CRLF text, since Trim drops each
            // trailing carriage return.
            var lines = content.Split('\n');

            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i].Trim();
                try
                {
                    if (line == "" || line.StartsWith("#"))
                        continue;
                    if (line == "{")
                    {
                        var group = new ScriptDefinition();
                        open.Peek().ChildGroups.Add(group);
                        open.Push(group);
                    }
                    else if (line == "}")
                    {
                        // Keeps a stray } from popping the root and reports it with its line.
                        if (open.Count == 1) throw new FormatException("'}' closes no group");
                        open.Pop();
                    }
                    else if (line.StartsWith("@"))
                        open.Peek().Directives.Add(ToAction(Tokenise(line.Substring(1))));
                    else
                        open.Peek().Operations.Add(ParseOperation(line));
                }
                catch (FormatException e)
                {
                    // Other exceptions pass through without the line number.
                    throw new FormatException(string.Format("Line {0}: {1}", i + 1, e.Message));
                }
            }

            if (open.Count > 1) throw new FormatException("A group opened with '{' is not closed");
            return open.Pop();
        }

        private static OperationDefinition ParseOperation(string line)
        {
            var tokens = Tokenise(line);
            // Only an unquoted -> splits the line, and the first one wins, so http-get x ->
            // contains-text OK gives http-get(x) and contains-text(OK).
            int arrow = tokens.FindIndex(i => i.Value == "->" && i.Groups["plain"].Success);
            if (arrow < 0)
                throw new FormatException(string.Format("'{0}' is neither a directive nor an operation 'request -> handler'", line));
            return new OperationDefinition(ToAction(tokens.Take(arrow)), ToAction(tokens.Skip(arrow + 1)));
        }

        private static List<Match> Tokenise(string text)
        {
            return tokenPattern.Matches(text).Cast<Match>().ToList();
        }

        private static ActionDefinition ToAction(IEnumerable<Match> tokens)
        {
            var words = tokens.Select(i => i.Groups["plain"].Success ? i.Value : i.Groups["quoted"].Value).ToList();
            // An empty side, such as '-> contains-text x' or a bare '@', fails here.
            if (!words.Any()) throw new FormatException("A name is missing");
            return new ActionDefinition(words[0], words.Skip(1).ToList());
        }
    }
}
