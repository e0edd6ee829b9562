/*
 * Tests the server checks of CheckupForm against a loopback HttpListener on port 18471 that
 * answers each expected path with a chosen status and the body "Antwort" plus that status. A 200
 * answer must give an INFO_SUCCESS entry with the elapsed milliseconds; an error status must give
 * an ERROR entry with code and description, followed by an entry carrying the response body. With
 * nothing listening, the check must log status 0 and the exception type instead.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using selvoTra.OnCall.CheckUp;
using selvoTra.OnCall.Logging;
using Xunit;

namespace selvoTra.OnCall.Tests
{
    /// <summary>
    /// A loopback HttpListener stands in for the servers that the test's App.config names.
    /// </summary>
    public class ServerCheckTests
    {
        /// <summary>
        /// Serves exactly answers.Length requests on a worker task while check runs on the calling
        /// thread, then waits up to five seconds for the worker before the listener is disposed.
        /// The status is chosen by path, not by arrival order, so checks that send several requests
        /// may send them in any order.
        /// </summary>
        static void Serve(Action<HttpListener> check, params (string path, int status)[] answers)
        {
            using (var _listener = new HttpListener())
            {
                _listener.Prefixes.Add("http://127.0.0.1:18471/");
                // Started before check runs, so the form's first request already finds the port
                // listening.
                _listener.Start();
                var _server = Task.Run(() =>
                {
                    foreach (var _ in answers)
                    {
                        var _context = _listener.GetContext();
                        // A path that isn't listed makes First throw, which ends the worker
                        // without answering.
                        _context.Response.StatusCode = answers.First(a => a.path == _context.Request.Url.AbsolutePath).status;
                        var _body = Encoding.UTF8.GetBytes("Antwort " + _context.Response.StatusCode);
                        _context.Response.OutputStream.Write(_body, 0, _body.Length);
                        _context.Response.Close();
                    }
                });
                check(_listener);
                _server.Wait(5000);
            }
        }

        [Fact]
        public void OnCallCheckLogsSuccessWithElapsedTime()
        {
            using (var _form = new CheckupForm())
            {
                Serve(_ => _form.Press("CheckAccessOnCallButton_Click"), ("/oncall/", 200));

                // The elapsed time is a whole number of milliseconds, e.g. "in 12 ms".
                Assert.Matches(@"^OnCall-Zugangsprüfung erfolgreich\. Eine Antwort vom Server wurde in \d+ ms empfangen\.$", _form.Log().Last(i => i.Type == LoggingTypes.INFO_SUCCESS).Text);
            }
        }

        [Fact]
        public void OnCallCheckLogsStatusOfAnErrorAnswerAndExceptionWithoutServer()
        {
            using (var _form = new CheckupForm())
            {
                Serve(_ => _form.Press("CheckAccessOnCallButton_Click"), ("/oncall/", 500));
                var _log = _form.Log();
                Assert.Equal("Fehler bei OnCall-Zugangsprüfung. StatusCode: 500 | StatusDescription: Internal Server Error", _log.Single(i => i.Type == LoggingTypes.ERROR).Text);
                // The entry after the error carries the body that the server sent, "Antwort 500".
                Assert.Contains("| ResponseBody: Antwort 500 |", _log.Last().Text);

                // Serve has disposed the listener by now, so this request gets no answer: the form
                // must log StatusCode 0, an empty description and a WebException.
                _form.Press("CheckAccessOnCallButton_Click");
                Assert.Equal("Fehler bei OnCall-Zugangsprüfung. StatusCode: 0 | StatusDescription: ", _form.Log().Last(i => i.Type == LoggingTypes.ERROR).Text);
                Assert.EndsWith("| ExceptionType: System.Net.WebException", _form.Log().Last().Text);
            }
        }

        [Fact]
        public void VeactCheckLogsAccountAndDatahub()
        {
            using (var _form = new CheckupForm())
            {
                // The account path answers 503 and the datahub 200, so exactly one ERROR and one
                // INFO_SUCCESS entry are expected, each naming its endpoint.
                Serve(_ => _form.Press("CheckAccessVeactButton_Click"), ("/account/", 503), ("/datahub/", 200));
                var _log = _form.Log();

                Assert.StartsWith("Fehler bei Veact-Zugangsprüfung (Account). StatusCode: 503", _log.Single(i => i.Type == LoggingTypes.ERROR).Text);
                Assert.StartsWith("Veact-Zugangsprüfung (Data) erfolgreich.", _log.Single(i => i.Type == LoggingTypes.INFO_SUCCESS).Text);
            }
        }
    }
}
