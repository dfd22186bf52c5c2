/*
 * Drives AdControl end to end against the local HTTP server in AdServerFixture, one instance of
 * which is shared by every test in the class. Each test checks two things: what the control
 * reports through AppHost.RequestAd, and, for success cases, the query the server recorded for the
 * ad unit. Before a request runs, the client is aimed either through the fixture or by writing the
 * override file, and every change of target within a test comes after AdManager.Deinitialize.
 * Failures are driven by a server refusal, an unknown path, a misspelled scheme and a reply cut
 * off mid-body.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using FenreVio.Shared.WinRT;
using Xunit;

namespace FenreVio.Shared.Tests
{
    public class LiveAdTests : IClassFixture<AdServerFixture>
    {
        private readonly AdServerFixture server;

        public LiveAdTests(AdServerFixture server)
        {
            this.server = server;
            // xUnit builds a new instance for each test, so this reset gives each test an
            // uninitialized manager; the assembly attribute in AppHost turns off parallel runs, so
            // no other test can race it.
            AdManager.Deinitialize();
        }

        [Fact]
        public void LiveAdSendsTargetingToTheServer()
        {
            // Must run before the control asks for an ad, because it chooses the server path this
            // test's request goes to.
            this.server.PointClientAt("/v3/Delivery/Placement");
            AdControl control = new AdControl
            {
                ApplicationId = "live_app",
                AdUnitId = "Targeted",
                Width = 300,
                Height = 250,
                Keywords = "red shoes",
                CountryOrRegion = "US",
                PostalCode = "98052",
                UserId = "user1234",
                UserIdType = "ext",
                Latitude = 47.6062f,
                Longitude = -122.3321f,
            };

            AdRefreshedEventArgs refreshed = Assert.IsType<AdRefreshedEventArgs>(AppHost.RequestAd(control));

            // The renderer URL is built on the fixture's own port, which shows the reply came from
            // this server.
            Assert.Equal("http://127.0.0.1:" + this.server.Port + "/renderers/standin.js", refreshed.Ad.RendererUrl);
            Assert.Contains("\"kwh\":\"red shoes\"", refreshed.Ad.AdParameters);
            string request = this.server.RequestFor("Targeted");
            // Each fragment is checked with its surrounding ampersands so it matches a whole
            // parameter. Keywords are escaped as %20, and location is written with five decimals
            // joined by a tilde, so 47.6062 becomes 47.60620.
            Assert.Contains("&kwh=red%20shoes&", request);
            Assert.Contains("&loc=47.60620~-122.33210&", request);
            Assert.Contains("&zip=98052&ctry=US&", request);
            Assert.Contains("&idtp=ext&uid=user1234&", request);
        }

        [Fact]
        public void FirstRequestWritesTheDeviceIdAndSendsIt()
        {
            this.server.PointClientAt("/v3/Delivery/Placement");
            AdControl control = new AdControl { ApplicationId = "live_app", AdUnitId = "Anonymous", Width = 300, Height = 250 };

            Assert.IsType<AdRefreshedEventArgs>(AppHost.RequestAd(control));

            // The file is read only after the request, which shows the first request created it;
            // with no UserId set, the request sends idtp=mid with that id.
            string deviceId = File.ReadAllText(Path.Combine(AdServerFixture.LocalFolder, "adDevId.txt"));
            Assert.Contains("&idtp=mid&uid=" + deviceId + "&", this.server.RequestFor("Anonymous"));
        }

        [Fact]
        public void ServerFailuresArriveAsErrorEvents()
        {
            this.server.PointClientAt("/v3/Delivery/Placement");
            // With no AdUnitId the server refuses, and the control passes on the server's message
            // under InvalidServerResponse.
            AdErrorEventArgs refused = Assert.IsType<AdErrorEventArgs>(AppHost.RequestAd(new AdControl { ApplicationId = "live_app", Width = 300, Height = 250 }));
            Assert.Equal("InvalidServerResponse", refused.ErrorCode);
            Assert.Equal("The request names no ad unit (pid).", refused.ErrorMessage);

            // Reset again before aiming at an unknown path, just as the constructor does at the
            // start of each test.
            AdManager.Deinitialize();
            this.server.PointClientAt("/v3/Unknown");
            AdErrorEventArgs notFound = Assert.IsType<AdErrorEventArgs>(AppHost.RequestAd(new AdControl { ApplicationId = "live_app", AdUnitId = "Lost", Width = 300, Height = 250 }));
            // A 404 is reported as NetworkConnectionFailure, with the status name and number in
            // the message.
            Assert.Equal("NetworkConnectionFailure", notFound.ErrorCode);
            Assert.Equal("HTTP error status code: NotFound (404)", notFound.ErrorMessage);
        }

        [Fact]
        public void RequestsThatCannotFinishArriveAsErrorEvents()
        {
            // Writes the override file directly with the scheme htp, so the request fails before
            // any connection; the message comes from the request library, not from a server.
            File.WriteAllText(AdServerFixture.OverrideFile, "AdServerUrl = htp://127.0.0.1:1/v3/Delivery/Placement\n");
            AdErrorEventArgs badScheme = Assert.IsType<AdErrorEventArgs>(AppHost.RequestAd(new AdControl { ApplicationId = "live_app", AdUnitId = "Typo", Width = 300, Height = 250 }));
            Assert.Equal("NetworkConnectionFailure", badScheme.ErrorCode);
            Assert.Equal("The URI prefix is not recognized.", badScheme.ErrorMessage);

            // A server that promises 100 bytes and drops the connection after 7.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Runs the one-shot server on a background task so that RequestAd can block the test
            // thread.
            Task dropping = Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    string request = "";
                    byte[] buffer = new byte[4096];
                    while (!request.Contains("\r\n\r\n"))
                    {
                        // Read returns the number of bytes received, so partial packets build up
                        // until the blank line that ends the headers appears.
                        request += Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                    }

                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 100\r\n\r\n{\"rdr\":");
                    stream.Write(reply, 0, reply.Length);
                }
            });
            // Resets the manager before the override file is rewritten, so the next request starts
            // from a fresh manager.
            AdManager.Deinitialize();
            File.WriteAllText(AdServerFixture.OverrideFile, "AdServerUrl = http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/v3/Delivery/Placement\n");
            AdErrorEventArgs dropped = Assert.IsType<AdErrorEventArgs>(AppHost.RequestAd(new AdControl { ApplicationId = "live_app", AdUnitId = "Dropped", Width = 300, Height = 250 }));
            Assert.Equal("NetworkConnectionFailure", dropped.ErrorCode);
            // Waiting surfaces any exception the server task threw; stopping the listener then
            // frees the port.
            dropping.Wait();
            listener.Stop();
        }
    }
}
