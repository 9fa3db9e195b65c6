// A plain stand-in for ReportViewer's render Warning written for GalraRo. The stand-in renderer
// gives no warnings, so it carries nothing.
namespace Microsoft.Reporting.WebForms
{
    public sealed class Warning
    {
    }
}
