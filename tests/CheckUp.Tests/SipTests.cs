/*
 * Runs the SIP adapter's login, logoff and incoming-call handling against a scripted PBX on the
 * loopback interface. Each test starts the adapter's blocking call on a worker task, then plays
 * the PBX on the test thread by reading one request at a time and answering it. Results are
 * checked through the return value, the adapter's line list and the log messages that arrive in
 * the shared logging queue. Each step depends on the one before it, so a missing answer stalls the
 * test until the socket's receive timeout.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using selvoTra.OnCall.CommAdapter;
using selvoTra.OnCall.Logging;
using Xunit;

namespace selvoTra.OnCall.Tests
{
    /// <summary>
    /// Plays the PBX on loopback, over UDP or over TCP: reads the client's messages and answers them.
    /// </summary>
    sealed class LoopbackPbx : IDisposable
    {
        /// <summary>
        /// Only one of _udp and _listener is ever set, depending on the constructor flag; Receive
        /// and Send branch on whether _udp is null.
        /// </summary>
        readonly Socket _udp;
        readonly TcpListener _listener;
        Socket _tcp;
        /// <summary>
        /// Sender of the last UDP datagram, so Send over UDP needs at least one prior Receive to
        /// know where to answer.
        /// </summary>
        EndPoint _client;
        /// <summary>
        /// TCP bytes received beyond the end of the last returned message, kept so the next message
        /// can start from them.
        /// </summary>
        string _pending = string.Empty;

        public int Port { get; }

        public LoopbackPbx(bool tcp)
        {
            if (tcp)
            {
                // Port 0 lets the OS pick a free port, which the tests read back from Port and
                // hand to the adapter.
                _listener = new TcpListener(IPAddress.Loopback, 0);
                _listener.Start();
                Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            }
            else
            {
                // The 5000 ms receive timeout makes a silent client raise a SocketException
                // instead of hanging the test.
                _udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { ReceiveTimeout = 5000 };
                _udp.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                Port = ((IPEndPoint)_udp.LocalEndPoint).Port;
            }
        }

        public string Receive()
        {
            var _buffer = new byte[65535];
            if (_udp != null)
            {
                _client = new IPEndPoint(IPAddress.Any, 0);
                return Encoding.UTF8.GetString(_buffer, 0, _udp.ReceiveFrom(_buffer, ref _client));
            }

            if (_tcp == null)
            {
                // The first TCP Receive blocks until the adapter connects, and later calls reuse
                // that one connection.
                _tcp = _listener.AcceptSocket();
                _tcp.ReceiveTimeout = 5000;
            }
            // TCP is a stream, so data is collected until a blank line ends the header block; this
            // is enough only because every message in these tests sends Content-Length 0 with no
            // body.
            while (!_pending.Contains("\r\n\r\n"))
            {
                _pending += Encoding.UTF8.GetString(_buffer, 0, _tcp.Receive(_buffer));
            }
            // For example, with "A\r\n\r\nB" pending, _end is 5, "A\r\n\r\n" is returned and "B"
            // stays for the next call.
            var _end = _pending.IndexOf("\r\n\r\n") + 4;
            var _message = _pending.Substring(0, _end);
            _pending = _pending.Substring(_end);
            return _message;
        }

        public void Send(string message)
        {
            var _bytes = Encoding.UTF8.GetBytes(message);
            if (_udp != null) _udp.SendTo(_bytes, _client);
            else _tcp.Send(_bytes);
        }

        public void Reply(string request, string status, string headers = "")
        {
            // Echoes Via, From, To, Call-ID and CSeq from the request so the adapter can match the
            // response to its transaction, and tags To as a dialog partner would; each extra
            // header must end in CRLF.
            Send($"SIP/2.0 {status}\r\nVia: {Header(request, "Via")}\r\nFrom: {Header(request, "From")}\r\nTo: {Header(request, "To")};tag=pbx\r\n" +
                 $"Call-ID: {Header(request, "Call-ID")}\r\nCSeq: {Header(request, "CSeq")}\r\n{headers}Content-Length: 0\r\n\r\n");
        }

        public static string Header(string message, string name)
        {
            // Case-insensitive and multiline, so it finds the first header line with that name
            // anywhere; an absent header gives an empty string.
            return Regex.Match(message, $@"(?im)^{name}:\s*([^\r\n]*)").Groups[1].Value;
        }

        public void Dispose()
        {
            _udp?.Close();
            _tcp?.Close();
            _listener?.Stop();
        }
    }

    public class SipTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for every test, so each test reads its own
        /// queue.
        /// </summary>
        readonly LoggingQueue _logging = new LoggingQueue(1000);

        /// <summary>
        /// The channel as the form builds it with the proxy ticked: the PBX is reached at proxy and port.
        /// </summary>
        Task<bool> Login(CommunicationAdapter adapter, LoopbackPbx pbx, NetworkProtocolEnum protocol = NetworkProtocolEnum.UDP)
        {
            var _channel = new CommunicationChannel
            {
                Type = ChannelTypeEnum.SIP, Domain = "pbx.test", Proxy = "127.0.0.1", Port = pbx.Port,
                Extension = "100", AuthID = "anna", AuthSecret = "geheim", Protocol = protocol
            };
            // Run on the thread pool because CheckSIP blocks until the PBX answers, and the test
            // thread has to do the answering.
            return Task.Run(() => adapter.CheckSIP(_channel));
        }

        static string Md5(string text)
        {
            using (var _md5 = MD5.Create())
            {
                // Lowercase hex, the form in which digest responses are compared.
                return string.Concat(_md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        [Theory]
        [InlineData(NetworkProtocolEnum.UDP)]
        [InlineData(NetworkProtocolEnum.TCP)]
        public void LoginAnswersTheDigestChallengeAndLogoffUnregisters(NetworkProtocolEnum protocol)
        {
            using (var _pbx = new LoopbackPbx(protocol == NetworkProtocolEnum.TCP))
            {
                var _adapter = new CommunicationAdapter(_logging);
                var _login = Login(_adapter, _pbx, protocol);

                var _register = _pbx.Receive();
                Assert.StartsWith("REGISTER sip:pbx.test SIP/2.0", _register);
                // The challenge uses qop=auth, so the client must answer with nc and cnonce in the
                // digest.
                _pbx.Reply(_register, "401 Unauthorized", "WWW-Authenticate: Digest realm=\"pbx.test\", nonce=\"nonce42\", qop=\"auth\"\r\n");

                var _authorized = _pbx.Receive();
                var _authorization = LoopbackPbx.Header(_authorized, "Authorization");
                // Reads a parameter from the Authorization header whether its value is quoted or
                // not, stopping at a quote or a comma.
                string Parameter(string name) => Regex.Match(_authorization, $"\\b{name}=\"?([^\",]+)").Groups[1].Value;
                Assert.Equal("anna", Parameter("username"));
                var _ha1 = Md5("anna:pbx.test:geheim");
                var _ha2 = Md5("REGISTER:" + Parameter("uri"));
                // Digest with qop=auth: HA1 is MD5 of user:realm:password, HA2 is MD5 of
                // method:uri, and the response is MD5 of HA1:nonce:nc:cnonce:qop:HA2, built here
                // from the client's own nc, cnonce and uri.
                Assert.Equal(Md5($"{_ha1}:nonce42:{Parameter("nc")}:{Parameter("cnonce")}:auth:{_ha2}"), Parameter("response"));
                _pbx.Reply(_authorized, "200 OK");

                // Result blocks until CheckSIP returns after the 200 OK.
                Assert.True(_login.Result);
                _logging.WaitFor(LoggingTypes.INFO_SUCCESS, "VoIP-Leitung 'sip:100@pbx.test' erfolgreich angemeldet.");
                _logging.WaitFor(LoggingTypes.DEBUG, "SIP.Logger: ");
                var _line = Assert.Single(_adapter.GetSipLines());
                Assert.Equal(ChannelStateEnum.OPEN, _line.State);
                Assert.Equal("sip:100@pbx.test", _line.Name);

                // ShutdownSIP waits for the PBX's answer to the unregister, so it must also run
                // off the test thread.
                var _logoff = Task.Run(() => _adapter.ShutdownSIP());
                var _unregister = _pbx.Receive();
                // Expires 0 is how a REGISTER removes the binding.
                Assert.Equal("0", LoopbackPbx.Header(_unregister, "Expires"));
                _pbx.Reply(_unregister, "200 OK");
                _logoff.Wait();

                _logging.WaitFor(LoggingTypes.INFO_SUCCESS, "VoIP-Account '100@pbx.test' erfolgreich abgemeldet. (StatusCode: 200)");
                Assert.NotEqual(ChannelStateEnum.OPEN, Assert.Single(_adapter.GetSipLines()).State);
            }
        }

        [Fact]
        public void RefusedLoginLogsTheStatusAndMarksTheLineFailed()
        {
            using (var _pbx = new LoopbackPbx(false))
            {
                var _adapter = new CommunicationAdapter(_logging);
                var _login = Login(_adapter, _pbx);
                _pbx.Reply(_pbx.Receive(), "403 Forbidden");

                Assert.False(_login.Result);
                // The expected message carries the status code the PBX replied with.
                _logging.WaitFor(LoggingTypes.ERROR, "Fehler bei Anmeldung der VoIP-Leitung 'sip:100@pbx.test'. Grund: 403");
                Assert.Equal(ChannelStateEnum.FAILURE, Assert.Single(_adapter.GetSipLines()).State);

                // The stored SIP line is not counted as a TAPI line.
                Environment.SetEnvironmentVariable("ADDTAPI_LINES", null);
                // CheckTapi is paired with ShutdownTapi so the adapter is not left with TAPI
                // active after the test.
                _adapter.CheckTapi();
                _adapter.ShutdownTapi();
                _logging.WaitFor(LoggingTypes.ERROR, "Keine TAPI-Leitungen verfügbar.");
            }
        }

        [Fact]
        public void LoginWithoutAnsweringPbxFailsWithinTheTimeout()
        {
            using (var _pbx = new LoopbackPbx(false))
            {
                var _watch = Stopwatch.StartNew();

                // The PBX never answers, so only the adapter's own timeout ends the login.
                Assert.False(Login(new CommunicationAdapter(_logging), _pbx).Result);
                // The test expects the login to give up between 4 and 8 seconds after it starts.
                Assert.InRange(_watch.ElapsedMilliseconds, 4000, 8000);
                _logging.WaitFor(LoggingTypes.ERROR, "Fehler bei der Anmeldung des VoIP-Accounts.");
            }
        }

        [Fact]
        public void IncomingRequestsAreAnsweredAndLogged()
        {
            using (var _pbx = new LoopbackPbx(false))
            {
                var _login = Login(new CommunicationAdapter(_logging), _pbx);
                _pbx.Reply(_pbx.Receive(), "200 OK");
                Assert.True(_login.Result);

                // Each request gets a fresh branch in Via, so it counts as a new transaction,
                // while the Call-ID stays the same for all of them.
                string Request(string method, string headers = "") =>
                    $"{method} sip:100@127.0.0.1 SIP/2.0\r\nVia: SIP/2.0/UDP 127.0.0.1:{_pbx.Port};branch=z9hG4bK{Guid.NewGuid():N}\r\n" +
                    $"From: \"Anna\" <sip:0301234@pbx.test>;tag=a1\r\nTo: <sip:100@pbx.test>\r\nCall-ID: anruf1\r\nCSeq: 1 {method}\r\n{headers}Content-Length: 0\r\n\r\n";

                _pbx.Send(Request("INVITE"));
                // The test expects an INVITE to be answered with 180 Ringing rather than being
                // accepted.
                Assert.StartsWith("SIP/2.0 180 Ringing", _pbx.Receive());
                _logging.WaitFor(LoggingTypes.INFO_CALL, "SIP-Adapter - Eingehender Anruf von sip:0301234@pbx.test für sip:100@pbx.test");

                // The Reason cause chooses which explanation text is logged for the CANCEL: 200
                // and 408 each have their own, and a missing Reason header gives the unknown text.
                _pbx.Send(Request("CANCEL", "Reason: SIP;cause=200;text=\"Call completed elsewhere\"\r\n"));
                Assert.StartsWith("SIP/2.0 200 OK", _pbx.Receive());
                _logging.WaitFor(LoggingTypes.INFO_CALL, "Grund: Anruf wurde von jemandem angenommen");

                _pbx.Send(Request("CANCEL", "Reason: SIP;cause=408\r\n"));
                Assert.StartsWith("SIP/2.0 200 OK", _pbx.Receive());
                _logging.WaitFor(LoggingTypes.INFO_CALL, "Grund: Kunde hat aufgelegt oder WEiterleitung an Mailbox.");

                _pbx.Send(Request("CANCEL"));
                Assert.StartsWith("SIP/2.0 200 OK", _pbx.Receive());
                _logging.WaitFor(LoggingTypes.INFO_CALL, "Grund: unbekannt.");

                _pbx.Send(Request("BYE"));
                Assert.StartsWith("SIP/2.0 200 OK", _pbx.Receive());
            }
        }
    }
}
