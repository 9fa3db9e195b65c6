// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "TIPODEENTREGA": the delivery types of the database (section "tiposEntrega").
namespace fenix
{
    public class TipoDeEntrega : ObjetoNegocio
    {
        public string BuscarLista(string filtro = "") => Listar(Dados.Linhas("tiposEntrega"));
    }
}
