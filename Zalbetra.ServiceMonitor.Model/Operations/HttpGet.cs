using System.Net;
using System.Text;
using Zalbetra.ServiceMonitor.Framework;
using Zalbetra.ServiceMonitor.Framework.Responses;

namespace Zalbetra.ServiceMonitor.Model.Operations
{
    /// <summary>
    /// Script request "http-get &lt;url&gt;": the body of the answer as text. A failed request or a
    /// status other than success throws.
    /// </summary>
    public class HttpGet : PreparedRequest
    {
        private readonly string url;

        public HttpGet(string url)
        {
            this.url = url;
        }

        public override string Description
        {
            get { return "GET " + url; }
        }

        public override object Send()
        {
            using (var client = new WebClient {Encoding = Encoding.UTF8})
                return new StringContainer(client.DownloadString(url));
        }
    }
}
