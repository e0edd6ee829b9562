// Stand-in for the Traysoft AddTapi component: this machine has no TAPI telephony devices. The lines
// come from the environment variable ADDTAPI_LINES ("Amt 1;Amt 2;Fax!", a trailing '!' marks a line
// whose device refuses to open), and the Raise methods play the device's side for a test or a try.
using System;
using System.Linq;

namespace Traysoft.AddTapi
{
    public static class TapiApp
    {
        public static event EventHandler<TapiEventArgs> IncomingCall;
        public static event EventHandler<TapiEventArgs> CallConnected;
        public static event EventHandler<TapiEventArgs> CallDisconnected;
        public static event EventHandler<TapiErrorEventArgs> TapiError;

        public static string SerialNumber { get; set; }

        public static TapiLine[] Lines { get; private set; } = new TapiLine[0];

        public static void Initialize(string applicationName)
        {
            Lines = (Environment.GetEnvironmentVariable("ADDTAPI_LINES") ?? string.Empty)
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(n => new TapiLine(n.TrimEnd('!'), n.EndsWith("!")))
                .ToArray();
        }

        public static void Shutdown()
        {
            foreach (var line in Lines)
            {
                line.IsOpen = false;
            }
            Lines = new TapiLine[0];
        }

        public static void RaiseIncomingCall(TapiLine line, TapiCall call)
        {
            IncomingCall?.Invoke(line, new TapiEventArgs { Line = line, Call = call });
        }

        public static void RaiseCallConnected(TapiLine line, TapiCall call)
        {
            CallConnected?.Invoke(line, new TapiEventArgs { Line = line, Call = call });
        }

        public static void RaiseCallDisconnected(TapiLine line, TapiCall call)
        {
            CallDisconnected?.Invoke(line, new TapiEventArgs { Line = line, Call = call });
        }

        public static void RaiseTapiError(TapiLine line, string error)
        {
            TapiError?.Invoke(line, new TapiErrorEventArgs { TapiError = error });
        }
    }

    public class TapiLine
    {
        private readonly bool _refusesOpen;

        public string Name { get; private set; }
        public bool IsOpen { get; internal set; }

        internal TapiLine(string name, bool refusesOpen)
        {
            Name = name;
            _refusesOpen = refusesOpen;
        }

        /// <summary>
        /// Both arguments are ignored and no device is opened here: the line is only marked open,
        /// whereas AddTapi opens the TAPI line with the given monitoring flag and media modes.
        /// </summary>
        public void Open(bool monitorOnly, object mediaModes)
        {
            if (_refusesOpen)
            {
                throw new InvalidOperationException($"Das TAPI-Gerät der Leitung '{Name}' lässt sich nicht öffnen.");
            }
            IsOpen = true;
        }
    }

    public class TapiCall
    {
        public string CallerID { get; set; }
        public string CallerIDName { get; set; }
        public string CalledID { get; set; }
        public string CalledIDName { get; set; }
    }

    public class TapiEventArgs : EventArgs
    {
        public TapiLine Line { get; set; }
        public TapiCall Call { get; set; }
    }

    public class TapiErrorEventArgs : EventArgs
    {
        public string TapiError { get; set; }
    }
}
