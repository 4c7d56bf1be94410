/*
 * A response handler that passes when the text response contains the given text, compared
 * ordinally and case-sensitively, and throws otherwise.
 */
using System;
using Zalbetra.ServiceMonitor.Framework;
using Zalbetra.ServiceMonitor.Framework.Responses;

namespace Zalbetra.ServiceMonitor.Model.Operations
{
    /// <summary>
    /// Script handler "contains-text &lt;text&gt;": a text response must contain the text.
    /// </summary>
    public class ContainsText : ResponseHandler
    {
        private readonly string text;

        public ContainsText(string text)
        {
            this.text = text;
        }

        public override string Description
        {
            get { return string.Format("contains \"{0}\"", text); }
        }

        public override string Handle(object response)
        {
            // The cast throws when the request's response is not an IStringContainer, so this
            // handler only pairs with requests that give text.
            var content = ((IStringContainer) response).Content;
            if (content == null || !content.Contains(text))
                throw new InvalidOperationException(string.Format("Response does not contain \"{0}\"", text));
            // A 1200-character body checked for OK gives "1200 characters, contains "OK"".
            return string.Format("{0} characters, {1}", content.Length, Description);
        }
    }
}
