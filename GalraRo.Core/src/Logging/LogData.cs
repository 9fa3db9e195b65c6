/*
 * Holds the text of a single log message in one settable property.
 */
namespace GalraRo.Core.Logging
{
    public class LogData
    {
        public string Message { get; set; }
    }
}
