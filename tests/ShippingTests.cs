/*
 * Starts two local HTTP listeners for the error tracker and the event collector. It then runs the
 * add-on while it logs one information event and one warning. Finally it checks what each listener
 * received: the collector gets both events with the project's properties, and the tracker gets
 * only the warning.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading.Tasks;
using Plugin;
using Serilog;
using Xunit;

namespace Tests
{
    public class ShippingTests
    {
        /// <summary>
        /// Returns a list that a background loop keeps filling with request bodies, so the caller
        /// reads whatever has arrived so far.
        /// </summary>
        private static List<string> Listen(string prefix)
        {
            var bodies = new List<string>();
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Task.Run(() =>
            {
                // GetContext blocks until each request, and the loop never ends.
                while (true)
                {
                    var context = listener.GetContext();
                    var body = context.Request.InputStream;
                    // Gzip bodies are unpacked so that the assertions can search plain JSON text.
                    if (context.Request.Headers["Content-Encoding"] == "gzip")
                        body = new GZipStream(body, CompressionMode.Decompress);
                    lock (bodies)
                        bodies.Add(new StreamReader(body).ReadToEnd());
                    // Closing the response answers the sender, so it doesn't wait for a reply.
                    context.Response.Close();
                }
            });
            return bodies;
        }

        [Fact]
        public void EventsReachTheCollectorAndWarningsTheErrorTracker()
        {
            var tracker = Listen("http://127.0.0.1:18231/");
            var collector = Listen("http://127.0.0.1:18232/");

            var entryPoint = new EntryPoint();
            Log.Information("Order {Number} paid", 1);
            Log.Warning("Order {Number} refused", 2);
            // The lists are read right after Dispose, so the add-on must have delivered both
            // streams by then.
            entryPoint.Dispose();

            var collected = string.Join("\n", collector);
            Assert.Contains("\"RenderedMessage\":\"Order 1 paid\"", collected);
            Assert.Contains("\"RenderedMessage\":\"Order 2 refused\"", collected);
            Assert.Contains($"\"ProjectName\":\"{Consts.ProjectName}\"", collected);
            Assert.Contains($"\"SourceName\":\"{Consts.SourceName}\"", collected);
            Assert.Contains($"\"ReleaseVersion\":\"{Consts.ReleaseVersion}\"", collected);
            Assert.Contains($"\"ReleaseType\":\"{Consts.ReleaseType}\"", collected);
            var tracked = string.Join("\n", tracker);
            Assert.Contains("Order 2 refused", tracked);
            Assert.Contains($"\"release\":\"{Consts.ReleaseVersion}\"", tracked);
            Assert.Contains($"\"environment\":\"{Consts.ReleaseType}\"", tracked);
            // The information event must stay out of the tracker, which should only get the
            // warning.
            Assert.DoesNotContain("Order 1 paid", tracked);
        }
    }
}
