/*
 * Carries one formatted log line from a logger to the writer thread.
 */
using System;

namespace GalraRo.Core.Logging
{
    public class LogData
    {
        public String Message { get; set; }
    }
}
