/*
 * Severity levels; Context raises Warn or Error from collected messages.
 */
namespace GalraRo.Core
{
    public enum ErrorLevel
    {
        Info,
        Warn,
        Error
    }
}
