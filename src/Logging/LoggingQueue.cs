/*
 * Collects log entries under rising index numbers and optionally caps how many are kept. Add
 * numbers the item, stores it and raises OnQueueModified with it before trimming. If trimming
 * removes anything, the event is raised again with null. The queue can be written to a text file
 * in index order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selvoTra.OnCall.Logging
{

    public class LoggingQueue
    {

        #region Events and Delegates
        public event EventHandler<LoggingItem> OnQueueModified;

        #endregion

        #region Properties
        protected Dictionary<int, LoggingItem> _queue { get; set; }
        protected int _maxItems { get; set; }

     


        #endregion
        #region Constructor


        /// <summary>
        /// A maximum of 0 means no limit, because CheckMaximum returns at once.
        /// </summary>
        public LoggingQueue()
            : this(0)
        {
        }

        public LoggingQueue(int maxItems)
        {
            _maxItems = maxItems;
            _queue = new Dictionary<int, LoggingItem>();
        }

        #endregion



        #region Methods

        public void Add(LoggingTypes type, string text)
        {
            Add(type, text, null);
        }

        public void Add(LoggingTypes type, string text, Exception exc)
        {
            string _text = text;
            if (exc != null)
            {
                _text = text + " | Fehler: " + exc.Message;
            }
           
            // The next index is one above the highest still stored, so numbers keep rising after
            // trimming: with 5, 6 and 7 left, the new item gets 8. An empty queue starts at 1.
            var _item = new LoggingItem() { Index = _queue.Values.Count == 0 ? 1 : _queue.Values.Max(l => l.Index) + 1, Type = type, Text = _text, Error=exc };
            _queue.Add(_item.Index, _item);
            OnQueueModified?.Invoke(this, _item);
            CheckMaximum();
        }

        public List<LoggingItem> GetItems()
        {
            return _queue.Values.ToList();
        }

        protected void CheckMaximum()
        {
            if (_maxItems == 0) return;
            if (_queue.Count > _maxItems)
            {
                // Removes the lowest index until Count is back at the maximum; with a maximum of 3
                // and four items, only the oldest goes.
                while (_queue.Count >= _maxItems + 1)
                {
                    _queue.Remove(_queue.OrderBy(l => l.Key).ElementAt(0).Key);
                }
                OnQueueModified?.Invoke(this, null);
            }
        }


        public StoreResult StoreQueueToFile(string fileName)
        {
            try
            {
                // A StreamWriter opened on a path replaces any existing file.
                using (var file = new System.IO.StreamWriter(fileName))
                {
                    foreach (var entry in _queue.OrderBy(e => e.Key))
                    {
                        // Each line is the timestamp in its default string form, a dot, the
                        // milliseconds padded to three digits (7 becomes 007), the level label and
                        // the text.
                        file.WriteLine(string.Format("{0}.{1} {2} {3}",entry.Value.TimeStamp,entry.Value.TimeStamp.Millisecond.ToString("000"), entry.Value.TypeAsName, entry.Value.Text));
                    }
                }
                return new StoreResult(true);
            }
            catch(Exception exc)
            {
                return new StoreResult() { Result = false, ErrorMessage = exc.Message };
            }
        }

        #endregion

    }
}
