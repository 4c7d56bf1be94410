/*
 * Wraps one string as an IStringContainer, set at construction and returned unchanged by both
 * Content and ToString.
 */
namespace Zalbetra.ServiceMonitor.Framework.Responses
{
    public class StringContainer : IStringContainer
    {
        private readonly string content;

        public StringContainer(string content)
        {
            this.content = content;
        }

        public string Content
        {
            get { return this.content; }
        }

        public override string ToString()
        {
            return this.content;
        }
    }
}
