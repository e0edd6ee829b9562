/*
 * Drives CheckupForm through its controls and handlers, reached by name, and asserts on the log
 * entries the form records. Every new form already holds one INFO entry, "Anwendung
 * initialisiert.", so counts, orders and indexes include it. The log tests depend on the queue
 * holding at most 1000 entries, on the list view showing the newest entry first, and on the view's
 * type filters being applied again to the entries already shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using selvoTra.OnCall.CheckUp;
using selvoTra.OnCall.Logging;
using Xunit;

namespace selvoTra.OnCall.Tests
{
    public class CheckupFormTests
    {
        [Fact]
        public void StartOpensTheWindowAndLogsInitialised()
        {
            using (var _form = new CheckupForm())
            {
                Assert.Equal("OnCall - Checkup", _form.Text);
                Assert.NotNull(_form.Icon);
                // Assert.Single fails if the constructor logs anything besides the initialisation
                // entry.
                var _item = Assert.Single(_form.Log());
                Assert.Equal("Anwendung initialisiert.", _item.Text);
                Assert.Equal(LoggingTypes.INFO, _item.Type);
            }
        }

        [Fact]
        public void LoginFollowsTheFourSipFieldsAndProxyEnablesItsFields()
        {
            using (var _form = new CheckupForm())
            {
                var _login = _form.Get<Button>("SIPLoginButton");
                _form.Get<TextBox>("txSIPDomain").Text = "pbx.local";
                _form.Get<TextBox>("txSIPExtension").Text = "100";
                _form.Get<TextBox>("txSIPAuthID").Text = "100";
                // Only three of the four SIP fields are filled, so login must still be off.
                Assert.False(_login.Enabled);

                _form.Get<TextBox>("txSIPAuthSecret").Text = "geheim";
                // The fourth field completes the set; domain, extension, auth ID and secret
                // together enable the button.
                Assert.True(_login.Enabled);

                _form.Get<TextBox>("txSIPExtension").Text = string.Empty;
                // Emptying any one of the filled fields switches the button off again.
                Assert.False(_login.Enabled);

                // Proxy host and port stay disabled until chkSIPProxy is ticked, and ticking it
                // enables both.
                Assert.False(_form.Get<TextBox>("txSIPProxy").Enabled);
                _form.Get<CheckBox>("chkSIPProxy").Checked = true;
                Assert.True(_form.Get<TextBox>("txSIPProxy").Enabled);
                Assert.True(_form.Get<TextBox>("txSIPProxyPort").Enabled);
            }
        }

        [Fact]
        public void LogViewShowsNewestFirstFiltersAndColours()
        {
            using (var _form = new CheckupForm())
            {
                var _logging = _form.Get<LoggingQueue>("_logging");
                var _view = _form.Get<ListView>("lvProtocol");
                _logging.Add(LoggingTypes.DEBUG, "debug");
                _logging.Add(LoggingTypes.INFO_SUCCESS, "erfolg");
                _logging.Add(LoggingTypes.INFO, "info");

                // SubItems[2] is the message text; newest first puts the entry added by the
                // constructor last.
                Assert.Equal(new[] { "info", "erfolg", "Anwendung initialisiert." }, _view.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
                // Index 1 is the INFO_SUCCESS entry "erfolg", which must be shown in green.
                Assert.Equal(System.Drawing.Color.Green, _view.Items[1].ForeColor);

                // Changing the filters rebuilds the view from the queue: DEBUG now shows, both
                // INFO entries disappear.
                _form.Get<CheckBox>("chkProtocolDebug").Checked = true;
                _form.Get<CheckBox>("chkProtocolInfo").Checked = false;
                Assert.Equal(new[] { "erfolg", "debug" }, _view.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));

                // Hidden INFO entries push the older ones out of the queue and so out of the view.
                for (var _i = 0; _i < 999; _i++)
                {
                    _logging.Add(LoggingTypes.INFO, "info " + _i);
                }
                _logging.Add(LoggingTypes.ERROR, "fehler");
                // Worked numbers: 1 start entry plus 3 plus 999 plus 1 gives 1004 entries, so the
                // cap of 1000 drops the four oldest, which are the start entry, debug, erfolg and
                // info.
                Assert.Equal(1000, _logging.GetItems().Count);
                // With DEBUG on and INFO off, only the ERROR entry is left to show.
                Assert.Equal("fehler", Assert.Single(_view.Items.Cast<ListViewItem>()).SubItems[2].Text);
            }
        }

        [Fact]
        public void SaveWritesTheWholeLogOldestFirstOrTellsWhyNot()
        {
            using (var _form = new CheckupForm())
            {
                var _logging = _form.Get<LoggingQueue>("_logging");
                _logging.Add(LoggingTypes.DEBUG, "versteckt");
                var _file = Path.GetTempFileName();

                // Saving writes the whole queue, including the DEBUG entry that the view hides,
                // and reports success through Result.
                Assert.True(_logging.StoreQueueToFile(_file).Result);
                var _lines = File.ReadAllLines(_file);
                var _first = _logging.GetItems()[0].TimeStamp;
                // Each line is the time stamp's default text, a dot and the milliseconds padded to
                // three digits, then type and text; a stamp with 7 ms ends in ".007".
                Assert.Equal($"{_first}.{_first.Millisecond:000} INFO Anwendung initialisiert.", _lines[0]);
                Assert.EndsWith(" DEBUG versteckt", _lines[1]);

                // The temporary file exists, so a path below it can't be created; the save must
                // return Result false with a message rather than throw.
                var _failed = _logging.StoreQueueToFile(Path.Combine(_file, "kein", "Ordner.log"));
                Assert.False(_failed.Result);
                Assert.False(string.IsNullOrEmpty(_failed.ErrorMessage));
            }
        }

        [Fact]
        public void VersionsReadTheRegistryAndTheAssemblies()
        {
            // Mono keeps the registry in files; the machine hive goes to a folder of this test.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName);
            // Release 461808 stands for .NET Framework 4.7.2, which the form must report as
            // outdated with a WARN entry.
            using (var _key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full"))
            {
                _key.SetValue("Release", 461808, RegistryValueKind.DWord);
            }

            using (var _form = new CheckupForm())
            {
                // The Windows version lookup is expected to fail here with an ERROR entry, yet the
                // .NET and assembly versions must still be logged, so one failed lookup doesn't
                // stop the others.
                _form.Press("ReadVersionsButton_Click");
                var _log = _form.Log();

                Assert.Contains(_log, i => i.Type == LoggingTypes.ERROR && i.Text.StartsWith("Windows-Version kann nicht ermittelt werden."));
                Assert.Contains(_log, i => i.Type == LoggingTypes.WARN && i.Text == "DotNet-Version veraltet: 4.7.2");
                Assert.Contains(_log, i => i.Text == "Checkup-Client: 1.0.0.0");
                Assert.Contains(_log, i => i.Text == "selvoTra.Shared: 1.0.0.0");
                Assert.Contains(_log, i => i.Text == "selvoTra.Data.Shared: 1.0.0.0");
            }
        }

        [Fact]
        public void ClosingShutsTapiAndSipDown()
        {
            using (var _form = new CheckupForm())
            {
                // The closing handler is called directly with a user-initiated, uncancelled close.
                _form.Press("CheckupForm_FormClosing", new FormClosingEventArgs(CloseReason.UserClosing, false));

                // Exactly these entries in this order: the notice, then TAPI shut down, then the
                // SIP account unregistered.
                Assert.Equal(new[] { "Anwendung initialisiert.", "TAPI und SIP herunterfahren", "TAPI-Adapter heruntergefahren.", "SIP-Adapter.Melde VoIP-Account ab." },
                    _form.Log().Select(i => i.Text));
            }
        }
    }
}
