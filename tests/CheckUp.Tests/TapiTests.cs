/*
 * Drives the check-up form's TAPI start and shutdown buttons and checks the line counters, log
 * entries and event logging. The lines the TAPI layer reports are taken from the ADDTAPI_LINES
 * environment variable, so each test sets it before building the form. Incoming calls and errors
 * are raised through TapiApp and must appear in the form's log.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using selvoTra.OnCall.CheckUp;
using selvoTra.OnCall.Logging;
using Traysoft.AddTapi;
using Xunit;

namespace selvoTra.OnCall.Tests
{
    public class TapiTests
    {
        [Fact]
        public void ActivateOpensTheLinesLogsCallsAndShutdownClears()
        {
            // The variable belongs to the whole process, so every test sets it itself. The test
            // expects three lines, with the entry ending in '!' reported as line 'Fax' that cannot
            // be opened.
            Environment.SetEnvironmentVariable("ADDTAPI_LINES", "Amt 1;Amt 2;Fax!");
            using (var _form = new CheckupForm())
            {
                // Calls the form's click handler by name instead of clicking the button.
                _form.Press("StartTapiButton_Click");

                // Found, openable and error counts: 3 lines configured, 2 opened, 1 failed.
                Assert.Equal(new[] { "3", "2", "1" }, new[] { "txTapiLinesFound", "txTapiLinesOpenable", "txTapiLinesError" }.Select(n => _form.Get<TextBox>(n).Text));
                var _log = _form.Log();
                Assert.Contains(_log, i => i.Type == LoggingTypes.WARN && i.Text.StartsWith("TAPI-Leitung 'Fax' kann nicht geöffnet werden."));
                Assert.Contains(_log, i => i.Type == LoggingTypes.INFO_SUCCESS && i.Text == "3 TAPI-Leitung(en) gefunden.");
                Assert.Contains(_log, i => i.Type == LoggingTypes.INFO_SUCCESS && i.Text == "TAPI-Leitungen - 2 Aktiv von 3 Gesamt");
                Assert.Contains(_log, i => i.Type == LoggingTypes.WARN && i.Text == "TAPI-Leitungen - 1 Fehler von 3 Gesamt");

                // Index 1 is the second configured line, so the log must name 'Amt 2'.
                TapiApp.RaiseIncomingCall(TapiApp.Lines[1], new TapiCall { CallerID = "0301234", CallerIDName = "Anna", CalledID = "200", CalledIDName = "Zentrale" });
                Assert.Equal("TAPI-Adapter - Eingehender Anruf von 0301234 (Anna) für ID='200' (Name='Zentrale') auf Leitung 'Amt 2'", _form.Log().Last(i => i.Type == LoggingTypes.INFO_CALL).Text);
                TapiApp.RaiseTapiError(TapiApp.Lines[0], "LINEERR_RESOURCEUNAVAIL");
                // Compared with the very last entry, so the error must be logged once and after
                // nothing else.
                Assert.Equal("TAPI-Adapter.TapiError > LINEERR_RESOURCEUNAVAIL", _form.Log().Last().Text);

                _form.Press("ShutdownTapiButton_Click");
                // Shutdown clears the counters and enables the start button again.
                Assert.Equal(string.Empty, _form.Get<TextBox>("txTapiLinesFound").Text);
                Assert.True(_form.Get<Button>("StartTapiButton").Enabled);

                // A second start after shutdown must find the same lines again.
                _form.Press("StartTapiButton_Click");
                Assert.Equal("3", _form.Get<TextBox>("txTapiLinesFound").Text);
                _form.Press("ShutdownTapiButton_Click");
            }
        }

        [Fact]
        public void ActivateWithoutLinesLogsTheError()
        {
            // Null removes the variable, so the TAPI layer reports no lines at all.
            Environment.SetEnvironmentVariable("ADDTAPI_LINES", null);
            using (var _form = new CheckupForm())
            {
                _form.Press("StartTapiButton_Click");

                Assert.Equal("0", _form.Get<TextBox>("txTapiLinesFound").Text);
                Assert.Contains(_form.Log(), i => i.Type == LoggingTypes.ERROR && i.Text == "Keine TAPI-Leitungen verfügbar.");
                // Shutdown is still called after a start that found no lines.
                _form.Press("ShutdownTapiButton_Click");
            }
        }
    }
}
