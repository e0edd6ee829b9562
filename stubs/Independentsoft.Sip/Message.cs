// Small working replacement for the Independentsoft.Sip library (no registry serves it): SIP messages
// as text (RFC 3261), with only the members that the checkup uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Independentsoft.Sip
{
    public enum NetworkProtocol
    {
        UDP = 0,
        TCP = 1
    }

    public enum SipMethod
    {
        ACK,
        BYE,
        CANCEL,
        INFO,
        INVITE,
        MESSAGE,
        NOTIFY,
        OPTIONS,
        PRACK,
        PUBLISH,
        REFER,
        REGISTER,
        SUBSCRIBE,
        UPDATE
    }

    public abstract class Message
    {
        // Compact header names (RFC 3261, 7.3.3) are stored under their long names.
        private static readonly Dictionary<string, string> _compactNames = new Dictionary<string, string>
        {
            { "v", "Via" }, { "f", "From" }, { "t", "To" }, { "i", "Call-ID" }, { "m", "Contact" }, { "l", "Content-Length" }
        };

        /// <summary>
        /// Header names to values; a header that comes more than once holds its values separated by ", ".
        /// </summary>
        public Dictionary<string, string> Header { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string Body { get; set; } = string.Empty;

        protected abstract string StartLine { get; }

        internal string Branch => Header.TryGetValue("Via", out var _via) ? Regex.Match(_via, @"branch=([^;,\s]+)").Groups[1].Value : null;

        public override string ToString()
        {
            var _text = new StringBuilder(StartLine + "\r\n");
            foreach (var _header in Header)
            {
                _text.Append($"{_header.Key}: {_header.Value}\r\n");
            }
            return _text.Append("\r\n").Append(Body).ToString();
        }

        internal static Message Parse(string text)
        {
            var _parts = text.Split(new[] { "\r\n\r\n" }, 2, StringSplitOptions.None);
            var _lines = _parts[0].Split(new[] { "\r\n" }, StringSplitOptions.None);
            var _start = _lines[0].Split(new[] { ' ' }, 3);

            Message _message;
            if (_start[0] == "SIP/2.0")
            {
                _message = new Response { StatusCode = int.Parse(_start[1]), ReasonPhrase = _start.Length > 2 ? _start[2] : string.Empty };
            }
            else
            {
                _message = new Request { Method = (SipMethod)Enum.Parse(typeof(SipMethod), _start[0]), Uri = _start[1] };
            }

            foreach (var _line in _lines.Skip(1))
            {
                var _colon = _line.IndexOf(':');
                if (_colon <= 0) continue;

                var _name = _line.Substring(0, _colon).Trim();
                var _value = _line.Substring(_colon + 1).Trim();
                if (_compactNames.TryGetValue(_name, out var _longName)) _name = _longName;
                _message.Header[_name] = _message.Header.TryGetValue(_name, out var _previous) ? _previous + ", " + _value : _value;
            }
            _message.Body = _parts.Length > 1 ? _parts[1] : string.Empty;
            return _message;
        }
    }

    public class Request : Message
    {
        public SipMethod Method { get; set; }
        public string Uri { get; set; }

        public ContactInfo From => new ContactInfo(Header.TryGetValue("From", out var _from) ? _from : string.Empty);
        public ContactInfo To => new ContactInfo(Header.TryGetValue("To", out var _to) ? _to : string.Empty);

        /// <summary>
        /// Where the request came from; the answers go back there.
        /// </summary>
        internal IPEndPoint Source { get; set; }

        protected override string StartLine => $"{Method} {Uri} SIP/2.0";
    }

    public class Response : Message
    {
        public int StatusCode { get; set; }
        public string ReasonPhrase { get; set; }

        protected override string StartLine => $"SIP/2.0 {StatusCode} {ReasonPhrase}";
    }

    /// <summary>
    /// The address of a From or To header, e.g. sip:100@pbx.local of "Anna" &lt;sip:100@pbx.local&gt;;tag=1.
    /// </summary>
    public class ContactInfo
    {
        public string Address { get; private set; }

        public ContactInfo(string header)
        {
            var _match = Regex.Match(header, "<([^>]*)>");
            Address = _match.Success ? _match.Groups[1].Value : header.Split(';')[0].Trim();
        }
    }

    public class RequestResponse
    {
        public Request Request { get; set; }
        public Response Response { get; set; }
    }

    public class RequestEventArgs : EventArgs
    {
        public Request Request { get; set; }
    }

    public class ResponseEventArgs : EventArgs
    {
        public Response Response { get; set; }
    }

    public class WriteLogEventArgs : EventArgs
    {
        public string Log { get; set; }
    }

    public class Logger
    {
        public event EventHandler<WriteLogEventArgs> WriteLog;

        internal void Write(string log)
        {
            WriteLog?.Invoke(this, new WriteLogEventArgs { Log = log });
        }
    }
}
