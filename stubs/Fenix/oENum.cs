// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", the value of
// the "à vista / a prazo" filter of its .NET data model (GalraRo.Financeiro.Repositorios.Fenix TipoDocumentoRepository passes it to
// TipoDeDocumento.AdicionarFiltro with the field Enum_VistaPrazo).
namespace TALNEREN.FENIXNET.DataModel
{
    public enum oENum
    {
        VISTA,
        PRAZO
    }
}
