using System;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace selvoTra.Shared.Adapter
{
    /// <summary>
    /// Outcome of one HTTP request to a server: Success on a 2xx answer, StatusCode, StatusDescription
    /// and ResponseBody on another answer, Message, StackTrace and ExceptionType when none came.
    /// </summary>
    public class AccessibilityResult
    {
        public bool Success { get; set; }
        public long TimeElapsed { get; set; }
        public int StatusCode { get; set; }
        public string StatusDescription { get; set; }
        public string Message { get; set; }
        public string ResponseBody { get; set; }
        public string StackTrace { get; set; }
        public string ExceptionType { get; set; }

        /// <summary>
        /// Sends a GET to the address and times it; never throws.
        /// </summary>
        public static AccessibilityResult Check(string url)
        {
            var _result = new AccessibilityResult();
            var _watch = Stopwatch.StartNew();
            try
            {
                var _request = (HttpWebRequest)WebRequest.Create(url);
                _request.Timeout = 10000;
                using (var _response = (HttpWebResponse)_request.GetResponse())
                {
                    _result.Success = true;
                }
            }
            catch (WebException exc) when (exc.Response is HttpWebResponse _response)
            {
                _result.StatusCode = (int)_response.StatusCode;
                _result.StatusDescription = _response.StatusDescription;
                using (var _reader = new StreamReader(_response.GetResponseStream()))
                {
                    _result.ResponseBody = _reader.ReadToEnd();
                }
            }
            catch (Exception exc)
            {
                _result.Message = exc.Message;
                _result.StackTrace = exc.StackTrace;
                _result.ExceptionType = exc.GetType().FullName;
            }
            _result.TimeElapsed = _watch.ElapsedMilliseconds;
            return _result;
        }
    }
}
