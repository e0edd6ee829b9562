// Small working replacement for the Independentsoft.Sip library (no registry serves it), written from
// the calls of the checkup: REGISTER with digest authentication over UDP or TCP, and the answers to the
// requests that a PBX sends to the registered account (RFC 3261, only these parts).
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Independentsoft.Sip
{
    public class SipClient
    {
        public event EventHandler<RequestEventArgs> ReceiveRequest;
        public event EventHandler<ResponseEventArgs> ReceiveResponse;

        private readonly string _server;
        private readonly int _port;
        private readonly string _authId;
        private readonly string _password;
        private readonly string _callId = NewToken();
        private readonly string _tag = NewToken();
        private readonly BlockingCollection<Response> _finalResponses = new BlockingCollection<Response>();
        private int _cseq;

        /// <summary>
        /// Milliseconds to wait for the final response to a request.
        /// </summary>
        public int Timeout { get; set; } = 30000;
        public Logger Logger { get; set; }
        public NetworkProtocol Protocol { get; set; }
        public string UserAgent { get; set; }
        public IPEndPoint RemoteIPEndPoint { get; private set; }
        public IPEndPoint LocalIPEndPoint { get; private set; }
        public Socket UdpSocket { get; private set; }
        public Socket TcpListenerSocket { get; private set; }

        public SipClient(string server, int port, NetworkProtocol protocol, string authId, string password)
        {
            _server = server;
            _port = port;
            Protocol = protocol;
            _authId = authId;
            _password = password;
        }

        #region Connection
        public void Connect()
        {
            var _address = Dns.GetHostAddresses(_server).OrderBy(a => a.AddressFamily != AddressFamily.InterNetwork).First();
            var _remote = new IPEndPoint(_address, _port);
            var _udp = Protocol == NetworkProtocol.UDP;
            var _socket = new Socket(_address.AddressFamily, _udp ? SocketType.Dgram : SocketType.Stream, _udp ? ProtocolType.Udp : ProtocolType.Tcp);
            _socket.Connect(_remote);
            LocalIPEndPoint = (IPEndPoint)_socket.LocalEndPoint;

            if (_udp)
            {
                // Connect only found the local address towards the server: a connected UDP socket would
                // drop requests from other addresses, so a new one is bound to that address.
                _socket.Close();
                _socket = new Socket(_address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
                _socket.Bind(new IPEndPoint(LocalIPEndPoint.Address, 0));
                LocalIPEndPoint = (IPEndPoint)_socket.LocalEndPoint;
                UdpSocket = _socket;
            }
            else
            {
                TcpListenerSocket = _socket;
            }
            RemoteIPEndPoint = _remote;

            new Thread(Receive) { IsBackground = true }.Start(_socket);
        }

        public void Disconnect()
        {
            var _socket = UdpSocket ?? TcpListenerSocket;
            UdpSocket = null;
            TcpListenerSocket = null;
            _socket?.Close();
        }

        private void Receive(object state)
        {
            var _socket = (Socket)state;
            var _buffer = new byte[65535];
            var _stream = new byte[0];
            try
            {
                while (true)
                {
                    if (_socket.SocketType == SocketType.Dgram)
                    {
                        EndPoint _from = new IPEndPoint(LocalIPEndPoint.Address, 0);
                        var _count = _socket.ReceiveFrom(_buffer, ref _from);
                        OnMessage(Encoding.UTF8.GetString(_buffer, 0, _count), (IPEndPoint)_from);
                        continue;
                    }

                    var _read = _socket.Receive(_buffer);
                    if (_read == 0) return;

                    // Over TCP the messages follow each other; each one ends after its Content-Length.
                    _stream = _stream.Concat(_buffer.Take(_read)).ToArray();
                    int _length;
                    while ((_length = MessageLength(_stream)) > 0)
                    {
                        OnMessage(Encoding.UTF8.GetString(_stream, 0, _length), RemoteIPEndPoint);
                        _stream = _stream.Skip(_length).ToArray();
                    }
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private static int MessageLength(byte[] stream)
        {
            var _text = Encoding.ASCII.GetString(stream);
            var _headerEnd = _text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            if (_headerEnd < 0) return 0;

            var _contentLength = Regex.Match(_text.Substring(0, _headerEnd), @"(?im)^(?:Content-Length|l)\s*:\s*(\d+)");
            var _length = _headerEnd + 4 + (_contentLength.Success ? int.Parse(_contentLength.Groups[1].Value) : 0);
            return _length <= stream.Length ? _length : 0;
        }

        private void OnMessage(string text, IPEndPoint source)
        {
            Logger?.Write($"Received from {source}:\r\n{text}");
            try
            {
                var _message = Message.Parse(text);
                if (_message is Response _response)
                {
                    ReceiveResponse?.Invoke(this, new ResponseEventArgs { Response = _response });
                    if (_response.StatusCode >= 200) _finalResponses.Add(_response);
                }
                else if (_message is Request _request)
                {
                    _request.Source = source;
                    ReceiveRequest?.Invoke(this, new RequestEventArgs { Request = _request });
                }
            }
            catch (Exception exc)
            {
                Logger?.Write($"Message not handled: {exc.Message}");
            }
        }

        private void Send(Message message, IPEndPoint target)
        {
            var _text = message.ToString();
            var _bytes = Encoding.UTF8.GetBytes(_text);
            if (UdpSocket != null)
            {
                UdpSocket.SendTo(_bytes, target);
            }
            else
            {
                (TcpListenerSocket ?? throw new InvalidOperationException("The SIP client is not connected.")).Send(_bytes);
            }
            Logger?.Write($"Sent to {target}:\r\n{_text}");
        }
        #endregion

        #region Requests
        public RequestResponse Register(string domain, string from, string contact)
        {
            return Register(domain, from, contact, 3600);
        }

        public RequestResponse Unregister(string domain, string from, string contact)
        {
            return Register(domain, from, contact, 0);
        }

        /// <summary>
        /// A 401 or 407 is answered once with the digest of the auth ID and password.
        /// </summary>
        private RequestResponse Register(string domain, string from, string contact, int expires)
        {
            var _request = NewRegister(domain, from, contact, expires);
            var _response = SendRequest(_request);
            if (_response.StatusCode == 401 || _response.StatusCode == 407)
            {
                var _proxy = _response.StatusCode == 407;
                _request = NewRegister(domain, from, contact, expires);
                _request.Header[_proxy ? "Proxy-Authorization" : "Authorization"] = Digest(_response.Header[_proxy ? "Proxy-Authenticate" : "WWW-Authenticate"], "REGISTER", _request.Uri);
                _response = SendRequest(_request);
            }
            return new RequestResponse { Request = _request, Response = _response };
        }

        private Request NewRegister(string domain, string from, string contact, int expires)
        {
            var _request = new Request { Method = SipMethod.REGISTER, Uri = "sip:" + domain };
            _request.Header["Via"] = $"SIP/2.0/{Protocol} {LocalIPEndPoint};branch=z9hG4bK{NewToken()};rport";
            _request.Header["Max-Forwards"] = "70";
            _request.Header["From"] = $"<{from}>;tag={_tag}";
            _request.Header["To"] = $"<{from}>";
            _request.Header["Call-ID"] = _callId;
            _request.Header["CSeq"] = $"{++_cseq} REGISTER";
            _request.Header["Contact"] = $"<{contact}{(Protocol == NetworkProtocol.TCP ? ";transport=tcp" : string.Empty)}>";
            _request.Header["Expires"] = expires.ToString();
            _request.Header["User-Agent"] = UserAgent;
            _request.Header["Content-Length"] = "0";
            return _request;
        }

        /// <summary>
        /// Sends the request and waits for its final response; over UDP it is sent again after 0.5, 1,
        /// 2 and then every 4 seconds until the Timeout is over (RFC 3261, 17.1.2).
        /// </summary>
        private Response SendRequest(Request request)
        {
            var _deadline = DateTime.UtcNow.AddMilliseconds(Timeout);
            var _interval = 500;
            Send(request, RemoteIPEndPoint);
            while (true)
            {
                var _left = (int)(_deadline - DateTime.UtcNow).TotalMilliseconds;
                if (_left <= 0) throw new TimeoutException($"No final response to {request.Method} within {Timeout} ms.");

                if (_finalResponses.TryTake(out var _response, Math.Min(_left, _interval)))
                {
                    if (_response.Branch == request.Branch) return _response;
                }
                else if (UdpSocket != null)
                {
                    Send(request, RemoteIPEndPoint);
                    _interval = Math.Min(_interval * 2, 4000);
                }
            }
        }

        /// <summary>
        /// The Authorization value for a digest challenge (RFC 2617), with qop=auth where it is offered.
        /// </summary>
        private string Digest(string challenge, string method, string uri)
        {
            var _parameters = Regex.Matches(challenge, @"(\w+)\s*=\s*(?:""([^""]*)""|([^\s,]+))").Cast<Match>()
                .GroupBy(m => m.Groups[1].Value.ToLower())
                .ToDictionary(g => g.Key, g => g.First().Groups[2].Success ? g.First().Groups[2].Value : g.First().Groups[3].Value);
            var _realm = _parameters["realm"];
            var _nonce = _parameters["nonce"];
            var _ha1 = Md5($"{_authId}:{_realm}:{_password}");
            var _ha2 = Md5($"{method}:{uri}");

            var _value = $"Digest username=\"{_authId}\", realm=\"{_realm}\", nonce=\"{_nonce}\", uri=\"{uri}\", algorithm=MD5";
            if (_parameters.TryGetValue("qop", out var _qop) && _qop.Split(',').Any(q => q.Trim() == "auth"))
            {
                var _cnonce = NewToken();
                _value += $", qop=auth, nc=00000001, cnonce=\"{_cnonce}\", response=\"{Md5($"{_ha1}:{_nonce}:00000001:{_cnonce}:auth:{_ha2}")}\"";
            }
            else
            {
                _value += $", response=\"{Md5($"{_ha1}:{_nonce}:{_ha2}")}\"";
            }
            if (_parameters.TryGetValue("opaque", out var _opaque)) _value += $", opaque=\"{_opaque}\"";
            return _value;
        }
        #endregion

        #region Responses
        public void SendResponseRinging(Request request)
        {
            SendResponse(request, 180, "Ringing");
        }

        public void AcceptRequest(Request request)
        {
            SendResponse(request, 200, "OK");
        }

        private void SendResponse(Request request, int statusCode, string reasonPhrase)
        {
            var _response = new Response { StatusCode = statusCode, ReasonPhrase = reasonPhrase };
            foreach (var _name in new[] { "Via", "From", "To", "Call-ID", "CSeq" })
            {
                if (request.Header.TryGetValue(_name, out var _value)) _response.Header[_name] = _value;
            }
            if (_response.Header.TryGetValue("To", out var _to) && !_to.Contains(";tag=")) _response.Header["To"] = _to + ";tag=" + _tag;
            _response.Header["Content-Length"] = "0";
            Send(_response, request.Source);
        }
        #endregion

        private static string NewToken()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 16);
        }

        private static string Md5(string text)
        {
            using (var _md5 = MD5.Create())
            {
                return string.Concat(_md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }
    }
}
