// Stand-in for the maker's logging library Talmevel.LoggerLib, which cannot be had here: it writes
// one line per call to standard error.
using System;

namespace Talmevel.LoggerLib
{
    public static class Logger
    {
        /// <summary>
        /// Writes the event name and its arguments on one line; never throws.
        /// </summary>
        public static void LogSafe(EventDefinition eventDefinition, params object[] args)
        {
            try
            {
                Console.Error.WriteLine(eventDefinition + " " + string.Join(" ", args));
            }
            catch
            {
            }
        }
    }
}
