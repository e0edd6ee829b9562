using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using selvoTra.OnCall.CheckUp;
using selvoTra.OnCall.Logging;
using Xunit;

// Mono crashes when forms are built on several test threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace selvoTra.OnCall.Tests
{
    /// <summary>
    /// Reaches the form's controls, handlers and log the way the designer wires them.
    /// </summary>
    static class FormAccess
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(this object target, string name)
        {
            var _type = target.GetType();
            var _field = _type.GetField(name, Members);
            return (T)(_field != null ? _field.GetValue(target) : _type.GetProperty(name, Members).GetValue(target));
        }

        public static void Press(this CheckupForm form, string handler, EventArgs args = null)
        {
            typeof(CheckupForm).GetMethod(handler, Members).Invoke(form, new object[] { form, args ?? EventArgs.Empty });
        }

        public static List<LoggingItem> Log(this CheckupForm form)
        {
            return form.Get<LoggingQueue>("_logging").GetItems();
        }

        /// <summary>
        /// Waits for an entry that another thread writes; the queue may change while it is read.
        /// </summary>
        public static LoggingItem WaitFor(this LoggingQueue queue, LoggingTypes type, string text)
        {
            for (var _try = 0; _try < 100; _try++)
            {
                try
                {
                    var _item = queue.GetItems().FirstOrDefault(i => i.Type == type && i.Text.Contains(text));
                    if (_item != null) return _item;
                }
                catch (InvalidOperationException) { }
                Thread.Sleep(50);
            }
            throw new Xunit.Sdk.XunitException($"No {type} entry with '{text}'.");
        }
    }
}
