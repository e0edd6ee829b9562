/*
 * Checks telephony connectivity by opening every line the TAPI library reports and registering one
 * SIP account. Each result is recorded as a PhoneLine in a shared registry, and progress and
 * errors go to the logging queue instead of being thrown. CheckSIP keeps the SIP client and its
 * channel in fields that StoreSipLine and ShutdownSIP read later, so ShutdownSIP acts only after
 * CheckSIP has run. ShutdownTapi detaches the handlers that CheckTapi attaches. The event handlers
 * log TAPI call events and reply to incoming SIP requests.
 */
using System.Collections.Generic;
using System.Linq;
using selvoTra.OnCall.Logging;

namespace selvoTra.OnCall.CommAdapter
{
    public class CommunicationAdapter
    {

        #region Properties
        /// <summary>
        /// One registry holds both kinds of line; TAPI and SIP entries are told apart only by their
        /// Type, which is how RemoveLines and GetLines select them.
        /// </summary>
        protected PhoneLines _lines { get; set; }

        protected LoggingQueue _logging { get; set; }

        /// <summary>
        /// Set by CheckSIP and reused by ShutdownSIP; stays null until a client has been built.
        /// </summary>
        protected Independentsoft.Sip.SipClient _sipClient { get; set; }
        protected CommunicationChannel _currentSipChannel { get; set; }

        #endregion

        #region Constructor
        public CommunicationAdapter(LoggingQueue loggingQueue)
        {
            _logging = loggingQueue;
            _lines = new PhoneLines();
        }
        #endregion

        #region TAPI Member
        /// <summary>
        /// Initializes the TAPI library, then opens every line it lists. The two phases sit in
        /// separate try blocks, so a failed initialization is logged and line enumeration is still
        /// attempted.
        /// </summary>
        public void CheckTapi()
        {
            _logging.Add(LoggingTypes.INFO, $"Initialisiere TAPI-Adapter");
            try
            {
                Traysoft.AddTapi.TapiApp.SerialNumber = "YOUR-ADDTAPI-SERIAL-NUMBER";
                Traysoft.AddTapi.TapiApp.Initialize("selvoTra.OnCall.Checkup");

                // Handlers are attached after Initialize; ShutdownTapi detaches exactly these
                // four.
                Traysoft.AddTapi.TapiApp.IncomingCall += TapiApp_IncomingCall;
                Traysoft.AddTapi.TapiApp.CallConnected += TapiApp_CallConnected;
                Traysoft.AddTapi.TapiApp.CallDisconnected += TapiApp_CallDisconnected;
                Traysoft.AddTapi.TapiApp.TapiError += TapiApp_TapiError;

                _logging.Add(LoggingTypes.INFO, $"TAPI-Adapter initialisiert. Ermittle TAPI-Leitungen...");
            }
            catch (System.Exception exc)
            {
                _logging.Add(LoggingTypes.ERROR, $"Fehler beim Zugriff auf die TAPI.", exc);
            }


            try
            {
                // Drops TAPI entries from an earlier check first, because Add(TapiLine) gives each
                // line a fresh Guid; without this a second CheckTapi would leave every line listed
                // twice.
                _lines.RemoveLines( ChannelTypeEnum.TAPI);

                foreach (var line in Traysoft.AddTapi.TapiApp.Lines)
                {
                    var _line = _lines.Add(line);


                    try
                    {
                        line.Open(true, null);
                        // State comes from IsOpen after the call, so a call that returns without
                        // error but leaves the line closed still marks it FAILURE. An exception
                        // also marks it FAILURE, but is logged only as a warning.
                        _line.State = line.IsOpen ? ChannelStateEnum.OPEN : ChannelStateEnum.FAILURE;
                        if (_line.State == ChannelStateEnum.OPEN)
                        {
                            _logging.Add(LoggingTypes.INFO_SUCCESS, $"TAPI-Leitung '{_line.Name}' geöffnet.");
                        }
                        else
                        {
                            _logging.Add(LoggingTypes.ERROR, $"TAPI-Leitung '{_line.Name}' konnte nicht geöffnet werden.");
                        }
                    }
                    catch (System.Exception exc)
                    {
                        _line.State = ChannelStateEnum.FAILURE;                       
                        _logging.Add(LoggingTypes.WARN, $"TAPI-Leitung '{_line.Name}' kann nicht geöffnet werden.", exc);
                    }
                }

                // The count covers every listed TAPI line, including ones that failed to open, so
                // three lines with one failure still report 3 found.
                if(_lines.GetLines(ChannelTypeEnum.TAPI).Count <= 0)
                {
                    _logging.Add(LoggingTypes.ERROR, $"Keine TAPI-Leitungen verfügbar.");
                }
                else
                {
                    _logging.Add(LoggingTypes.INFO_SUCCESS, $"{_lines.GetLines(ChannelTypeEnum.TAPI).Count} TAPI-Leitung(en) gefunden.");
                }

                

            }
            catch (System.Exception exc)
            {
                _logging.Add(LoggingTypes.ERROR, $"Fehler beim Zugriff auf die TAPI-Leitungen.", exc);
            }

        }

   
        #endregion

        #region SIP Member

        /// <summary>
        /// Connects and registers the given SIP account and returns true only when the registrar
        /// answers 200. Both try blocks log their exceptions and fall through, so the line is
        /// stored as OPEN or FAILURE at the end whatever happened earlier.
        /// </summary>
        public bool CheckSIP(CommunicationChannel sipChannel)
        {
            var _result = false;
            // Kept before any setup so StoreSipLine and ShutdownSIP see this channel even when the
            // client cannot be created.
            _currentSipChannel = sipChannel;

            _logging.Add(LoggingTypes.INFO, $"Initialisiere SIP-Adapter");

            #region SIP Client initialisieren
            try
            {
                

                // The channel's protocol enum is cast by number to the library's protocol type, so
                // the two enumerations must agree value for value.
                _sipClient = new Independentsoft.Sip.SipClient(sipChannel.Proxy, sipChannel.Port, (Independentsoft.Sip.NetworkProtocol)sipChannel.Protocol, sipChannel.AuthID, sipChannel.AuthSecret)
                {
                     Timeout = 5000,
                    Logger = new Independentsoft.Sip.Logger(),
                    Protocol = (Independentsoft.Sip.NetworkProtocol)sipChannel.Protocol,
                    UserAgent = "evdeTra OnCall-Checkup"
                };

                // Routes the library's own log output into the queue as DEBUG entries, skipping
                // empty ones.
                _sipClient.Logger.WriteLog += (object sender, Independentsoft.Sip.WriteLogEventArgs args) =>
                {
                    if(!string.IsNullOrEmpty(args.Log))
                    {
                        _logging.Add(LoggingTypes.DEBUG, $"SIP.Logger: {args.Log}");
                    }
                };
              
                _sipClient.ReceiveRequest += SipClient_ReceiveRequest;
                _sipClient.ReceiveResponse += SipClient_ReceiveResponse;
                _sipClient.Connect();

                _logging.Add(LoggingTypes.INFO, $"SIP-Adapter wurde initialisiert.");
            }
            catch (System.Exception exc)
            {
                _logging.Add(LoggingTypes.ERROR, $"Fehler bei der Initialisierung des SIP-Adapters.", exc);       
            }
            #endregion

            #region Register
            try
            {
                // Registration is tried only when a client exists and has a remote endpoint;
                // otherwise _result stays false and the line ends up as FAILURE.
                if (_sipClient != null && _sipClient.RemoteIPEndPoint != null)
                {

                    // The address of record is built from Extension and Domain, while the contact
                    // passed to Register uses Extension with the client's local endpoint.
                    // ShutdownSIP rebuilds both the same way to unregister.
                    var _peerAddress = $"sip:{sipChannel.Extension}@{sipChannel.Domain}";
                    
                    _logging.Add(LoggingTypes.DEBUG, $"SIP-Adapter.Register VoIP-Account {_peerAddress}, Adresse: {sipChannel.Extension}@{_sipClient.LocalIPEndPoint.ToString()}");
                    var _response = _sipClient.Register(sipChannel.Domain, _peerAddress, $"sip:{ sipChannel.Extension}@{_sipClient.LocalIPEndPoint.ToString()}");

                    // Only status 200 counts as success; any other code is logged as the reason
                    // and the result stays false.
                    if (_response.Response.StatusCode == 200)
                    {
                        _logging.Add(LoggingTypes.INFO_SUCCESS, $"VoIP-Leitung '{_peerAddress}' erfolgreich angemeldet.");
                        _result = true;
                    }
                    else
                    {
                        _logging.Add(LoggingTypes.ERROR, $"Fehler bei Anmeldung der VoIP-Leitung '{_peerAddress}'. Grund: {_response.Response.StatusCode}");
                    }
                }
            }
            catch (System.Exception exc)
            {
                _logging.Add(LoggingTypes.ERROR, $"Fehler bei der Anmeldung des VoIP-Accounts.", exc);    
            }
            #endregion

            // Reached on success and on every logged failure; because the line reuses the
            // channel's ID, each call leaves one SIP entry for this channel.
            StoreSipLine(_result ? ChannelStateEnum.OPEN : ChannelStateEnum.FAILURE);
            return _result;
        }



        /// <summary>
        /// Keeps the current SIP account as a line under its channel's ID, so a second login with the
        /// same channel replaces it.
        /// </summary>
        protected void StoreSipLine(ChannelStateEnum state)
        {
            // Builds a new PhoneLine each time rather than updating the stored one, so references
            // obtained earlier from GetSipLines keep their old state.
            var _address = $"sip:{_currentSipChannel.Extension}@{_currentSipChannel.Domain}";
            _lines.Add(new PhoneLine { ID = _currentSipChannel.ID, Type = ChannelTypeEnum.SIP, Name = _address, Title = _address, State = state });
        }

        #endregion

        #region Shutdown
        /// <summary>
        /// Shuts the TAPI library down and then detaches the handlers attached by CheckTapi;
        /// failures are logged, not thrown.
        /// </summary>
        public void ShutdownTapi()
        {
            try
            {
                Traysoft.AddTapi.TapiApp.Shutdown();
                Traysoft.AddTapi.TapiApp.IncomingCall -= TapiApp_IncomingCall;
                Traysoft.AddTapi.TapiApp.CallConnected -= TapiApp_CallConnected;
                Traysoft.AddTapi.TapiApp.CallDisconnected -= TapiApp_CallDisconnected;
                Traysoft.AddTapi.TapiApp.TapiError -= TapiApp_TapiError;
                _logging.Add(LoggingTypes.INFO, $"TAPI-Adapter heruntergefahren.");
            }
            catch (System.Exception exc)
            {
                _logging.Add(LoggingTypes.ERROR, $"Fehler beim Herunterfahren der TAPI", exc);
            }
        }

        /// <summary>
        /// Unregisters and disconnects the account set up by CheckSIP. Beyond the first log line it
        /// does nothing unless CheckSIP created a client that has a UDP socket or a TCP listener
        /// socket.
        /// </summary>
        public void ShutdownSIP()
        {
            _logging.Add(LoggingTypes.INFO, $"SIP-Adapter.Melde VoIP-Account ab.");
            if (_sipClient != null && _currentSipChannel != null)
            {
                if (_sipClient.UdpSocket != null || _sipClient.TcpListenerSocket != null)
                {


                    try
                    {


                        _logging.Add(LoggingTypes.DEBUG, $"SIP-Adapter.Unregister VoIP-Account '{_currentSipChannel.Extension}@{_currentSipChannel.Domain}'");
                        var _response = _sipClient.Unregister(_currentSipChannel.Domain, $"sip:{_currentSipChannel.Extension}@{_currentSipChannel.Domain}", $"sip:{_currentSipChannel.Extension}@{_sipClient.LocalIPEndPoint.ToString()}");
                        // The null-conditional chain treats a missing response like a failure
                        // code, and the log then shows an empty status.
                        if (_response?.Response?.StatusCode == 200)
                        {
                            _logging.Add(LoggingTypes.INFO_SUCCESS, $"VoIP-Account '{_currentSipChannel.Extension}@{_currentSipChannel.Domain}' erfolgreich abgemeldet. (StatusCode: 200)");
                        }
                        else
                        {
                            _logging.Add(LoggingTypes.ERROR, $"Fehler bei der Abmeldung des VoIP-Account '{_currentSipChannel.Extension}@{_currentSipChannel.Domain}'. (StatusCode: {_response?.Response?.StatusCode})");
                        }

                        _sipClient.Disconnect();
                       
                        _logging.Add(LoggingTypes.INFO, $"SIP-Adapter beendet.");
                    }
                    catch (System.Exception exc)
                    {
                        _logging.Add(LoggingTypes.ERROR, $"Fehler beim Beenden des SIP-Adapters.", exc);
                        // Disconnect is attempted on the failure path too, so the client is closed
                        // whether or not unregistering worked.
                        _sipClient.Disconnect();
                    }

                    StoreSipLine(ChannelStateEnum.CLOSED);


                }
            }
        }
        #endregion


        #region Lines
        /// <summary>
        /// Both getters return new lists filtered by Type. Changing a list does not alter the
        /// registry, but the PhoneLine objects in it are the stored ones.
        /// </summary>
        public List<PhoneLine> GetTapiLines()
        {
            return _lines.GetLines(ChannelTypeEnum.TAPI);
        }
        public List<PhoneLine> GetSipLines()
        {
            return _lines.GetLines(ChannelTypeEnum.SIP);
        }


        #endregion



        #region Events

        /// <summary>
        /// The TAPI handlers only write call details to the log. Reading the event arguments inside
        /// try means a bad event is logged here instead of propagating out of the handler.
        /// </summary>
        public void TapiApp_IncomingCall(object sender, Traysoft.AddTapi.TapiEventArgs args)
        {
            try
            {
                _logging.Add(LoggingTypes.INFO_CALL, $"TAPI-Adapter - Eingehender Anruf von {args.Call.CallerID} ({args.Call.CallerIDName}) für ID='{args.Call.CalledID}' (Name='{args.Call.CalledIDName}') auf Leitung '{args.Line.Name}'");
            }
            catch (System.Exception exc)
            {
                _logging.Add(LoggingTypes.ERROR, $"Fehler bei TAPI-Adapter.IncomingCall", exc);
            }
        }

        private void TapiApp_CallDisconnected(object sender, Traysoft.AddTapi.TapiEventArgs args)
        {
            try
            {
                _logging.Add(LoggingTypes.INFO_CALL, $"TAPI-Adapter - Anruf auf Leitung {args.Line.Name} wurde beendet (Verbindung getrennt). Anrufer war {args.Call.CallerID} für {args.Call.CalledID}");
            }
            catch (System.Exception exc)
            {
                _logging.Add(LoggingTypes.ERROR, $"Fehler bei TAPI-Adapter.CallDisconnected", exc);
            }
        }

        private void TapiApp_CallConnected(object sender, Traysoft.AddTapi.TapiEventArgs args)
        {
            try
            {
                _logging.Add(LoggingTypes.INFO_CALL, $"TAPI-Adapter - Anruf auf Leitung {args.Line.Name} wurde angenommen. Anrufer ist {args.Call.CallerID} für {args.Call.CalledID} auf Leitung {args.Line.Name}");
            }
            catch (System.Exception exc)
            {
                _logging.Add(LoggingTypes.ERROR, $"Fehler bei TAPI-Adapter.CallConnected", exc);
            }

        }

        private void TapiApp_TapiError(object sender, Traysoft.AddTapi.TapiErrorEventArgs args)
        {
            try
            {
                _logging.Add(LoggingTypes.ERROR, $"TAPI-Adapter.TapiError > {args.TapiError}");
            }
            catch (System.Exception exc)
            {
                _logging.Add(LoggingTypes.ERROR, $"Fehler bei TAPI-Adapter.TapiError", exc);
            }
        }

        protected void SipClient_ReceiveResponse(object sender, Independentsoft.Sip.ResponseEventArgs e)
        {
           
            _logging.Add(LoggingTypes.DEBUG, $"SIP-Adapter.IncomingResponse {e.Response.ToString()}");
        }

        /// <summary>
        /// Replies to requests from the server. An INVITE only gets 180 Ringing and is not accepted
        /// in this handler, a CANCEL is accepted and its reason logged, and BYE and any other
        /// method are accepted without logging.
        /// </summary>
        private void SipClient_ReceiveRequest(object sender, Independentsoft.Sip.RequestEventArgs e)
        {
            switch (e.Request.Method)
            {
                case Independentsoft.Sip.SipMethod.INVITE:
                    _logging.Add(LoggingTypes.DEBUG, $"SIP-Adapter.IncomingRequest > Method: INVITE, {e.Request.ToString()}");
                    _logging.Add(LoggingTypes.INFO_CALL, $"SIP-Adapter - Eingehender Anruf von { e.Request.From.Address } für { e.Request.To.Address }, Antworte mit 'Ringing' (Code: 180)");
                    ((Independentsoft.Sip.SipClient)sender).SendResponseRinging(e.Request);
                    break;
                   
                     
                case Independentsoft.Sip.SipMethod.CANCEL:
                    _logging.Add(LoggingTypes.DEBUG, $"SIP-Adapter.IncomingRequest > Method: CANCEL, {e.Request.ToString()}");
                    ((Independentsoft.Sip.SipClient)sender).AcceptRequest(e.Request);
                    // Stays UNKNOWN when the CANCEL carries no Reason header.
                    CancelReasonEnum _reason = CancelReasonEnum.UNKNOWN;
                    if (e.Request.Header.ContainsKey("Reason"))
                    {
                        _logging.Add(LoggingTypes.DEBUG, $"SIP-Adapter.IncomingRequest > Method: CANCEL, Reason = {e.Request.Header["Reason"]}");
                        _reason = SipParseCancelReason(e.Request.Header["Reason"]);
                    }
                    // Codes outside these three cases, including any cast from an unlisted number,
                    // fall through without a call log entry.
                    switch (_reason)
                    {
                        case CancelReasonEnum.UNKNOWN:
                            _logging.Add(LoggingTypes.INFO_CALL, $"SIP-Adapter - Eingehender Anruf - Anrufsignalisierung beendet. Grund: unbekannt. Anruf in Abwesenheit");                            
                            break;
                        case CancelReasonEnum.CALLCOMPLETED_ELSEWHERE:
                            _logging.Add(LoggingTypes.INFO_CALL, $"SIP-Adapter - Eingehender Anruf - Anrufsignalisierung beendet. Grund: Anruf wurde von jemandem angenommen");                            
                            break;
                        case CancelReasonEnum.TIMEDOUT:
                            _logging.Add(LoggingTypes.INFO_CALL, $"SIP-Adapter - Eingehender Anruf - Anrufsignalisierung beendet. Grund: Kunde hat aufgelegt oder WEiterleitung an Mailbox. Anruf in Abweisenheit");                            
                            break;
                    }

                    break;

                case Independentsoft.Sip.SipMethod.BYE:
                default:
                    ((Independentsoft.Sip.SipClient)sender).AcceptRequest(e.Request);
                    break;
            }

        }
        /// <summary>
        /// Extracts the cause code from a Reason header value such as SIP;cause=200;text=... by
        /// splitting on semicolons, trimming each part and splitting the part that starts with
        /// cause (any case) on the equals sign. For that example the parts are SIP, cause=200 and
        /// the text, giving 200 cast to CancelReasonEnum. If several parts qualify, the last one
        /// wins; if none do, the result is UNKNOWN.
        /// </summary>
        protected  CancelReasonEnum SipParseCancelReason(string reason)
        {
            CancelReasonEnum _result = CancelReasonEnum.UNKNOWN;

            string[] _reasons = reason.Split(';');
            foreach (var r in _reasons)
            {
                if (r.Trim().ToLower().StartsWith("cause"))
                {

                    var _parts = r.Trim().Split('=');
                    // Exactly two pieces are required, so cause alone, or a value containing
                    // another equals sign, is ignored.
                    if (_parts.Count() == 2)
                    {
                        int _code;
                        // A non-numeric value such as cause=abc yields 0 instead of failing.
                        _code = int.TryParse(_parts[1], out _code) ? _code : 0;    //Umwandlung in einen int, der dann in einen Enum-Wert umgewandelt wird.           
                        // The cast is unchecked, so any integer becomes a CancelReasonEnum value
                        // even if no member has that number.
                        _result = (CancelReasonEnum)_code;
                    }
                }
            }
            return _result;

        }


        #endregion

       
    }
}
