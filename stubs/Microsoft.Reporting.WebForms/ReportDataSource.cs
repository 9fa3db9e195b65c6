// A plain stand-in for ReportViewer's ReportDataSource written for GalraRo: a named data source
// (a DataTable, or a list of objects) handed to LocalReport, as GalraRo.Orcamento.Web RelatorioController builds it.
namespace Microsoft.Reporting.WebForms
{
    public class ReportDataSource
    {
        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }
}
