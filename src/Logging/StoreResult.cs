/*
 * Reports whether writing the log to a file worked; the parameterless constructor means failure,
 * and ErrorMessage is set only on that path.
 */
using System;

namespace selvoTra.OnCall.Logging
{
    public class StoreResult
    {
        public bool Result { get; set; }
        public String ErrorMessage { get; set; }

        public StoreResult() : this(false)
        {
        }

        public StoreResult(bool result)
        {
            this.Result = result;
        }
    }
}
