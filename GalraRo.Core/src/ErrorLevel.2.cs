/*
 * Severity levels, Info lowest; Context tags domain exceptions with Warn or Error.
 */
namespace GalraRo.Core
{
    public enum ErrorLevel
    {
        Info = 0,
        Warn = 1,
        Error = 2
    }
}
