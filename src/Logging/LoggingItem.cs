/*
 * A single log entry holding its sequence number, creation time, level, text and optional
 * exception, plus a German display label for the level used when the log is written to a file.
 */
using System;

namespace selvoTra.OnCall.Logging
{
    public class LoggingItem
    {
        public int Index { get; set; }
        public DateTime TimeStamp { get; private set; }
        public LoggingTypes Type { get; set; }
        public string Text { get; set; }
        public Exception Error { get; set; }

        public string TypeAsName
        {
            get
            {
                switch (Type)
                {
                    case LoggingTypes.ERROR:
                        return "FEHLER";
                    case LoggingTypes.INFO:
                        return "INFO";
                    case LoggingTypes.INFO_CALL:
                        return "ANRUF";
                    case LoggingTypes.INFO_SUCCESS:
                        return "ERFOLG";
                    case LoggingTypes.WARN:
                        return "WARNUNG";
                    case LoggingTypes.DEBUG:
                        return "DEBUG";
                }

                // Levels without a label give a single space, so the written line still has
                // separate columns.
                return " ";
            }
        }


        public LoggingItem()
        {
            Index = 0;
            // TimeStamp is taken here and cannot be changed later, so it records when the item was
            // built.
            TimeStamp = DateTime.Now;
            Type = LoggingTypes.INFO;
        }
    }
}
