/*
 * Runs WebApi.GetString against an HttpListener on a free loopback port, served by a background
 * loop. It checks three outcomes: the body of a successful request, a 404 reported as
 * HttpWebException with its code and URL, and a request to an unused port reported as
 * NetworkWebException.
 */
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using DraneTro.Unity;
using Xunit;

namespace D001Tests
{
    [Collection("Unity")]
    public class WebApiTests
    {
        [Fact]
        public void GetStringReturnsTheBodyOrTheKindOfFailure()
        {
            var port = Loopback.FreePort();
            // HttpListener prefixes must end with a slash, so the same string serves as both
            // prefix and base URL.
            var url = "http://127.0.0.1:" + port + "/";
            using (new UnityScope())
            {
                using (var listener = new HttpListener())
                {
                    listener.Prefixes.Add(url);
                    listener.Start();
                    // Serve blocks on a thread-pool thread. It returns once disposing the listener
                    // at the end of the using block makes GetContext throw.
                    Task.Run(() => Serve(listener));

                    var ok = WebApi.GetString(url + "version");
                    UnityScope.Await(ok);
                    Assert.Equal("42/default", ok.value);

                    var missing = Assert.IsType<HttpWebException>(UnityScope.ErrorOf(WebApi.GetString(url + "missing")));
                    Assert.Equal(404, missing.ResponseCode);
                    Assert.Equal(url + "missing", missing.Url);
                }

                // The listener is gone by now and a fresh free port has nothing bound, so the
                // connection fails before any HTTP status arrives.
                var closed = UnityScope.ErrorOf(WebApi.GetString("http://127.0.0.1:" + Loopback.FreePort() + "/version"));
                Assert.IsType<NetworkWebException>(closed);
            }
        }

        /// <summary>
        /// Answers /version with 200 and anything else with 404, until the listener closes.
        /// </summary>
        private static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Both exceptions mean the listener was stopped or disposed, so either one ends
                // the loop.
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }

                var body = Encoding.UTF8.GetBytes("42/default");
                // The same body is written for both statuses, so a 404 response also carries
                // "42/default".
                context.Response.StatusCode = context.Request.Url.AbsolutePath == "/version" ? 200 : 404;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
