// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class "Segmento":
// the clients' market segments of the database (section "segmentos": oid, nome).
namespace fenix
{
    public class Segmento : ObjetoNegocio
    {
        public string BuscarLista() => Listar(Dados.Linhas("segmentos"));
    }
}
