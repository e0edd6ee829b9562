/*
 * Drives a diagnostics window that exercises telephony and network components and collects the
 * outcome in a shared log. Every button handler reports through the single LoggingQueue, whose
 * OnQueueModified event feeds the on-screen list. The list is kept in sync in two ways: single
 * rows are added as entries arrive, and the whole list is rebuilt whenever a filter or colour
 * checkbox changes. TAPI and SIP actions go through one CommunicationAdapter, which receives the
 * same queue at construction. SIP login and logoff run on worker threads, so their results are
 * marshalled back to the UI thread before controls change.
 */
using Microsoft.Win32;
using selvoTra.Shared.Adapter.OnCallProxy;
using selvoTra.Shared.Adapter.Veact;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using selvoTra.OnCall.CommAdapter;
using selvoTra.OnCall.Logging;
using selvoTra.Shared;
using selvoTra.Data.Shared;

namespace selvoTra.OnCall.CheckUp
{
    public partial class CheckupForm : Form
    {
        /// <summary>
        /// Shared by every handler and by the CommunicationAdapter. It is the only source of the
        /// rows shown in lvProtocol and of the data written to file.
        /// </summary>
        protected LoggingQueue _logging { get; set; }
        /// <summary>
        /// Holds the TAPI and SIP state that the start, shutdown and closing handlers act on, so a
        /// single instance must live for the whole form.
        /// </summary>
        protected CommunicationAdapter _commAdapter { get; set; }

        public CheckupForm()
        {
            InitializeComponent();

            // The handler is subscribed before the adapter is created, so any entries the adapter
            // logs while it is being built already reach the list.
            _logging = new LoggingQueue(1000);
            _logging.OnQueueModified += OnLoggingQueueModified;

            _commAdapter = new CommunicationAdapter(_logging);

            // Runs after InitializeComponent because it reads and disables designer-created
            // controls.
            InitializeGui();

            // Goes through OnLoggingQueueModified, so this becomes the first visible row if the
            // INFO filter is checked, which it is by default.
            _logging.Add(LoggingTypes.INFO, "Anwendung initialisiert.");
        }

        protected void InitializeGui()
        {
            SIPLoginButton.Enabled = false;
            SIPLogoffButton.Enabled = false;
            ShutdownTapiButton.Enabled = false;

            CheckSipDataFields();
        }

        /// <summary>
        /// Enables login only when domain, extension, auth ID and secret are all non-empty. With
        /// domain "pbx" and an empty secret the button stays disabled. Whitespace counts as filled,
        /// and the proxy fields are not checked.
        /// </summary>
        protected void CheckSipDataFields()
        {
            bool allOk = true;
            allOk &= txSIPDomain.Text != string.Empty;
            allOk &= txSIPExtension.Text != string.Empty;
            allOk &= txSIPAuthID.Text != string.Empty;
            allOk &= txSIPAuthSecret.Text != string.Empty;

            SIPLoginButton.Enabled = allOk;
        }

        /// <summary>
        /// Can be raised from worker threads, for example while CheckSIP logs inside Task.Run. It
        /// therefore re-posts itself to the UI thread before touching lvProtocol.
        /// </summary>
        private void OnLoggingQueueModified(object sender, LoggingItem logItem)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => { OnLoggingQueueModified(sender, logItem); }));
            }
            else
            {
                // A null item is taken as a signal to rebuild the whole list from the queue
                // instead of adding one row.
                if (logItem == null)
                {
                    RefreshProtocol(this, null);
                }
                else
                {
                    if (CheckShowProtocolItem(logItem))
                    {
                        // The timestamp text is built here and in RefreshProtocol. Both must
                        // change together, or rows added live will look different from rebuilt
                        // rows.
                        var item = new ListViewItem(logItem.TimeStamp.ToString() + "." + logItem.TimeStamp.Millisecond.ToString("000"));
                        item.SubItems.Add(logItem.TypeAsName);
                        item.SubItems.Add(logItem.Text);
                        item.Tag = logItem;

                        if (chkProtocolColored.Checked)
                        {
                            ColorizeProtocolItem(ref item);
                        }

                        // Inserting at index 0 keeps the newest entry on top, which matches the
                        // descending Index order used by RefreshProtocol.
                        lvProtocol.Items.Insert(0, item);
                    }
                }
            }
        }

        /// <summary>
        /// Start stays disabled until ShutdownTapiButton_Click enables it again, which prevents a
        /// second CheckTapi on an active session. Shutdown is enabled at the end even when no lines
        /// were found.
        /// </summary>
        private void StartTapiButton_Click(object sender, EventArgs e)
        {
            StartTapiButton.Enabled = false;

            _commAdapter.CheckTapi();

            var lines = _commAdapter.GetTapiLines();
            // Example: with 4 lines, 3 OPEN and 1 FAILURE, the boxes show 4, 3 and 1. INFO_SUCCESS
            // is logged, then a WARN for the failed line.
            var count = lines.Count(l => l.State == ChannelStateEnum.OPEN);
            txTapiLinesFound.Text = lines.Count.ToString();
            txTapiLinesOpenable.Text = $"{count}";
            txTapiLinesError.Text = lines.Count(l => l.State == ChannelStateEnum.FAILURE).ToString();

            // With zero lines nothing is logged here, and only the three boxes show 0.
            if (lines.Count > 0)
            {
                if (count > 0)
                {
                    _logging.Add(LoggingTypes.INFO_SUCCESS, $"TAPI-Leitungen - {txTapiLinesOpenable.Text} Aktiv von {lines.Count} Gesamt");
                }
                else
                {
                    // Lines exist but none opened, so this is logged as ERROR rather than success.
                    _logging.Add(LoggingTypes.ERROR, $"TAPI-Leitungen - {txTapiLinesOpenable.Text} Aktiv von {lines.Count} Gesamt");
                }

                if (lines.Count(l => l.State == ChannelStateEnum.FAILURE) > 0)
                {
                    _logging.Add(LoggingTypes.WARN, $"TAPI-Leitungen - {txTapiLinesError.Text} Fehler von {lines.Count} Gesamt");
                }
            }

            ShutdownTapiButton.Enabled = true;
        }

        private void ShutdownTapiButton_Click(object sender, EventArgs e)
        {
            ShutdownTapiButton.Enabled = false;

            _commAdapter.ShutdownTapi();

            txTapiLinesFound.Text = string.Empty;
            txTapiLinesOpenable.Text = string.Empty;
            txTapiLinesError.Text = string.Empty;

            StartTapiButton.Enabled = true;
        }

        private void lvProtocol_SizeChanged(object sender, EventArgs e)
        {
            // Gives the free width to the text column. For a width of 814 it computes 814 - 140 -
            // 70 - 30 = 574.
            colhLogItems.Width = lvProtocol.Width - colhTimeStamp.Width - colhLogType.Width - 30;
        }

        private void SaveProtocolButton_Click(object sender, EventArgs e)
        {
            var dlg = new SaveFileDialog();

            // Suggests a name containing the current date in yyyyMMdd form.
            dlg.FileName = $"OnCall.Checkup_{DateTime.Now.ToString("yyyyMMdd")}.log";
            dlg.Filter = "Alle Dateien|*.*|Protokoll-Dateien|*.log";
            dlg.CheckPathExists = true;
            dlg.CreatePrompt = false;
            dlg.DefaultExt = "log";
            dlg.Title = "Protokoll speichern";
            dlg.SupportMultiDottedExtensions = false;
            // With AddExtension off, the name the user types is used exactly as entered, and no
            // .log is appended.
            dlg.AddExtension = false;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The returned object carries Result and, on failure, ErrorMessage, which is shown
                // to the user instead of throwing.
                var result = _logging.StoreQueueToFile(dlg.FileName);

                if (result.Result)
                {
                    MessageBox.Show("Das Protokoll wurde gespeichert.\nDateiname: " + dlg.FileName, "Protokoll speichern", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("Das Protokoll konnte nicht gespeichert werden.\nGrund: " + result.ErrorMessage, "Protokoll speichern", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void SipFieldTextChanged(object sender, EventArgs e)
        {
            CheckSipDataFields();
        }

        /// <summary>
        /// Login is disabled straight away so repeated clicks cannot start parallel CheckSIP calls.
        /// The logoff button is enabled only when CheckSIP returns true.
        /// </summary>
        private void SIPLoginButton_Click(object sender, EventArgs e)
        {
            SIPLoginButton.Enabled = false;

            var channel = new CommunicationChannel()
            {
                Type = ChannelTypeEnum.SIP,
                State = ChannelStateEnum.UNKNOWN,
                Domain = txSIPDomain.Text,
                Proxy = chkSIPProxy.Checked ? txSIPProxy.Text : txSIPDomain.Text,
                Port = chkSIPProxy.Checked ? (int.TryParse(txSIPProxyPort.Text, out var port) ? port : 5060) : 5060,
                Extension = txSIPExtension.Text,
                AuthID = txSIPAuthID.Text,
                AuthSecret = txSIPAuthSecret.Text,
                Protocol = optProtocolUDP.Checked ? NetworkProtocolEnum.UDP : NetworkProtocolEnum.TCP 
            };

            _logging.Add(LoggingTypes.INFO, "SIP-Adapter - Versuche SIP-Account anzumelden.");

            // CheckSIP runs off the UI thread so the form stays responsive. Its log entries reach
            // the list through the BeginInvoke path in OnLoggingQueueModified.
            Task.Run(() =>
            {
                if (_commAdapter.CheckSIP(channel))
                {
                    // Invoke is needed because this lambda runs on a pool thread and WinForms
                    // controls may only be changed on the thread that created them.
                    SIPLogoffButton.Invoke((MethodInvoker)(() => SIPLogoffButton.Enabled = true));
                }
            });
        }        

        private void SIPLogoffButton_Click(object sender, EventArgs e)
        {
            SIPLogoffButton.Enabled = false;

            _logging.Add(LoggingTypes.INFO, "SIP-Adapter - Versuche SIP-Account abzumelden.");

            Task.Run(() =>
            {
                _commAdapter.ShutdownSIP();
                // The call is marshalled through the logoff button but changes the login button.
                // Both live on the same UI thread, so either control can do the marshalling.
                SIPLogoffButton.Invoke((MethodInvoker)(() => SIPLoginButton.Enabled = true));
            });
        }

        /// <summary>
        /// Shuts down both TAPI and SIP whatever state they are in, so closing the window leaves
        /// neither active.
        /// </summary>
        private void CheckupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _logging.Add(LoggingTypes.INFO, "TAPI und SIP herunterfahren");

            _commAdapter.ShutdownTapi();
            _commAdapter.ShutdownSIP();
        }

        /// <summary>
        /// Wired to all four protocol checkboxes. It clears and rebuilds the list from the queue so
        /// that filter or colour changes also apply to existing rows.
        /// </summary>
        private void RefreshProtocol(object sender, EventArgs e)
        {
            lvProtocol.SuspendLayout();

            var logItems = _logging.GetItems();
            lvProtocol.Items.Clear();

            // Sorting by descending Index puts the newest entry first, matching the insert-at-top
            // behaviour for live entries.
            foreach (var item in logItems.OrderByDescending(l => l.Index))
            {
                if (CheckShowProtocolItem(item))
                {
                    var listViewItem = new ListViewItem(item.TimeStamp + "." + item.TimeStamp.Millisecond.ToString("000"));
                    listViewItem.SubItems.Add(item.TypeAsName);
                    listViewItem.SubItems.Add(item.Text);
                    listViewItem.Tag = item;

                    if (chkProtocolColored.Checked)
                    {
                        ColorizeProtocolItem(ref listViewItem);
                    }

                    lvProtocol.Items.Add(listViewItem);
                }              
            }

            lvProtocol.ResumeLayout();
        }

        /// <summary>
        /// Only DEBUG, WARN and INFO can be hidden by their checkboxes. Every other type, such as
        /// ERROR, INFO_SUCCESS or INFO_CALL, is always shown.
        /// </summary>
        protected bool CheckShowProtocolItem(LoggingItem item)
        {
            switch (item.Type)
            {
                case LoggingTypes.DEBUG: return chkProtocolDebug.Checked;
                case LoggingTypes.WARN: return chkProtocolWarn.Checked;
                case LoggingTypes.INFO: return chkProtocolInfo.Checked;
                default: return true;
            }
        }

        /// <summary>
        /// Resets both colours to the system defaults first, so types not listed below, such as
        /// WARN, are drawn plainly. Item.Tag must hold a LoggingItem, because it is cast without a
        /// check.
        /// </summary>
        protected void ColorizeProtocolItem(ref ListViewItem item)
        {
            item.ForeColor = System.Drawing.SystemColors.ControlText;
            item.BackColor = System.Drawing.SystemColors.Window;

            if (chkProtocolColored.Checked)
            {
                var listItem = (LoggingItem)item.Tag;

                switch (listItem.Type)
                {
                    case LoggingTypes.INFO_SUCCESS:
                        item.ForeColor = System.Drawing.Color.Green;
                        break;
                    case LoggingTypes.INFO_CALL:
                        item.BackColor = System.Drawing.Color.PaleGreen;
                        item.ForeColor = System.Drawing.SystemColors.ControlText;
                        break;
                    case LoggingTypes.ERROR:
                        item.ForeColor = System.Drawing.Color.IndianRed;
                        break;
                    default:
                        break;
                }
            }
        }

        protected void GetVersions()
        {
            try
            {
                // A missing key or value makes one of the calls below throw. The catch then logs
                // the failure as ERROR instead of a version line.
                using (var regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\Windows NT\\CurrentVersion"))
                {
                    var prodName = regKey.GetValue("ProductName").ToString();
                    var major = regKey.GetValue("CurrentMajorVersionNumber").ToString();
                    var minor = regKey.GetValue("CurrentMinorVersionNumber").ToString();
                    var build = regKey.GetValue("CurrentBuild").ToString();
                    var ubr = regKey.GetValue("UBR").ToString();

                    // The parts are joined as major.minor.build.ubr after the product name.
                    _logging.Add(LoggingTypes.INFO, "Windows-Version: " + prodName + " [Version " + major + "." + minor + "."+ build + "." + ubr + "]");
                }
            }
            catch (Exception ex)
            {
                _logging.Add(LoggingTypes.ERROR, "Windows-Version kann nicht ermittelt werden. Grund: " + ex.Message);
            }

            // Each probe has its own try block, so a failure in the Windows lookup does not stop
            // the framework and assembly checks.
            try
            {
                // Opens the 32-bit registry view explicitly, so the same key is read whatever the
                // bitness of the process.
                using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                {
                    if (ndpKey != null && ndpKey.GetValue("Release") != null)
                    {
                        // The cast expects an integer value. Any other type throws and is reported
                        // by the catch below.
                        int value = (int)ndpKey.GetValue("Release");
                        // The thresholds are checked from highest to lowest, and the first match
                        // wins. For example, 461814 fails the first test, passes the second, and
                        // logs WARN for 4.7.2. Versions 4.6.2 and older are logged as ERROR.
                        if (value >= 528040)
                            _logging.Add(LoggingTypes.INFO_SUCCESS, "DotNet-Version: 4.8 oder aktueller ist installiert.");
                        else if (value >= 461808)
                            _logging.Add(LoggingTypes.WARN, "DotNet-Version veraltet: 4.7.2");
                        else if (value >= 461308)
                            _logging.Add(LoggingTypes.WARN, "DotNet-Version veraltet: 4.7.1");
                        else if (value >= 460798)
                            _logging.Add(LoggingTypes.WARN, "DotNet-Version veraltet: 4.7");
                        else if (value >= 394802)
                            _logging.Add(LoggingTypes.ERROR, "DotNet-Version veraltet: 4.6.2");
                        else if (value >= 394254)
                            _logging.Add(LoggingTypes.ERROR, "DotNet-Version veraltet: 4.6.1");
                        else if (value >= 393295)
                            _logging.Add(LoggingTypes.ERROR, "DotNet-Version veraltet: 4.6");
                        else if (value >= 379893)
                            _logging.Add(LoggingTypes.ERROR, "DotNet-Version veraltet: 4.5.2");
                        else if (value >= 378675)
                            _logging.Add(LoggingTypes.ERROR, "DotNet-Version veraltet: 4.5.1");
                        else if (value >= 378389)
                            _logging.Add(LoggingTypes.ERROR, "DotNet-Version veraltet: 4.5");
                        else
                            _logging.Add(LoggingTypes.ERROR, "DotNet-Version: Keine DotNet-Version 4.5 oder aktueller gefunden.");
                    }
                    else
                    {
                        _logging.Add(LoggingTypes.ERROR, "DotNet-Version: Keine DotNet-Version 4.5 oder aktueller gefunden.");
                    }
                }

            }
            catch (Exception ex)
            {
                _logging.Add(LoggingTypes.ERROR, "DotNet-Version kann nicht ermittelt werden. Grund: " + ex.Message);
            }

            try
            {
                // Reports the versions of three assemblies by taking one known type from each.
                _logging.Add(LoggingTypes.INFO, $"Checkup-Client: {typeof(CheckupForm).Assembly.GetName().Version}");
                _logging.Add(LoggingTypes.INFO, $"selvoTra.Shared: {typeof(ClientSettings).Assembly.GetName().Version}");
                _logging.Add(LoggingTypes.INFO, $"selvoTra.Data.Shared: {typeof(CheckupTestRequest).Assembly.GetName().Version}");
            }
            catch (Exception ex)
            {
                _logging.Add(LoggingTypes.ERROR, "selvoTra-Versionen konnten nicht ermittelt werden. Grund: " + ex.Message);
            }
        }

        /// <summary>
        /// The proxy address and port are editable only while the checkbox is ticked. This matches
        /// SIPLoginButton_Click, which reads them only in that state.
        /// </summary>
        private void chkSIPProxy_CheckedChanged(object sender, EventArgs e)
        {
            txSIPProxy.Enabled = chkSIPProxy.Checked;
            txSIPProxyPort.Enabled = chkSIPProxy.Checked;
        }

        private void CheckAccessOnCallButton_Click(object sender, EventArgs e)
        {
            _logging.Add(LoggingTypes.DEBUG, "Starte OnCall-Zugangsprüfung...");

            var adapter = new OnCallProxyAdapter();

            var result = adapter.CheckServerAcccessibility();

            // A null result falls to the failure branch. There the null-conditional accesses leave
            // every field blank instead of throwing.
            if (result != null && result.Success)
            {
                var message = $"OnCall-Zugangsprüfung erfolgreich. Eine Antwort vom Server wurde in {result.TimeElapsed} ms empfangen.";
                _logging.Add(LoggingTypes.INFO_SUCCESS, message);
            }
            else
            {
                var message = $"Fehler bei OnCall-Zugangsprüfung. StatusCode: {result?.StatusCode} | StatusDescription: {result?.StatusDescription}";
                var details = "Fehler bei OnCall-Zugangsprüfung. Details > Message: " + result?.Message +
                                " | ResponseBody: " + result?.ResponseBody +
                                " | StackTrace: " + result?.StackTrace +
                                " | ExceptionType: " + result?.ExceptionType;

                // The short message is ERROR and visible by default. The full details are DEBUG
                // and hidden until the DEBUG filter is checked.
                _logging.Add(LoggingTypes.ERROR, message);
                _logging.Add(LoggingTypes.DEBUG, details);
            }          
        }

        private void CheckAccessVeactButton_Click(object sender, EventArgs e)
        {
            _logging.Add(LoggingTypes.DEBUG, "Starte Veact-Zugangsprüfung...");

            var adapter = new VeactAdapter();

            var result = adapter.CheckAccountServerAccessability();

            if (result != null && result.Success)
            {
                var message = $"Veact-Zugangsprüfung (Account) erfolgreich. Eine Antwort vom Server wurde in {result.TimeElapsed} ms empfangen.";
                _logging.Add(LoggingTypes.INFO_SUCCESS, message);
            }
            else
            {
                var message = $"Fehler bei Veact-Zugangsprüfung (Account). StatusCode: {result?.StatusCode} | StatusDescription: {result?.StatusDescription}";
                var details = "Fehler bei Veact-Zugangsprüfung (Account). Details > Message: " + result?.Message +
                                " | ResponseBody: " + result?.ResponseBody +
                                " | StackTrace: " + result?.StackTrace +
                                " | ExceptionType: " + result?.ExceptionType;

                _logging.Add(LoggingTypes.ERROR, message);
                _logging.Add(LoggingTypes.DEBUG, details);
            }

            // The second check runs whatever the first returned, and it reuses the same result
            // variable.
            result = adapter.CheckDatahubAccessability();

            if (result != null && result.Success)
            {
                var message = $"Veact-Zugangsprüfung (Data) erfolgreich. Eine Antwort vom Server wurde in {result.TimeElapsed} ms empfangen.";
                _logging.Add(LoggingTypes.INFO_SUCCESS, message);
            }
            else
            {
                var message = $"Fehler bei Veact-Zugangsprüfung (Data). StatusCode: {result?.StatusCode} | StatusDescription: {result?.StatusDescription}";
                var details = "Fehler bei Veact-Zugangsprüfung (Data). Details > Message: " + result?.Message +
                                " | ResponseBody: " + result?.ResponseBody +
                                " | StackTrace: " + result?.StackTrace +
                                " | ExceptionType: " + result?.ExceptionType;

                _logging.Add(LoggingTypes.ERROR, message);
                _logging.Add(LoggingTypes.DEBUG, details);
            }
        }

        private void ReadVersionsButton_Click(object sender, EventArgs e)
        {
            GetVersions();
        }
    }
}
