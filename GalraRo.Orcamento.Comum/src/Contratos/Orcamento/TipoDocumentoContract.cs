/*
 * Document type record with code, Cid, numeric type and description. The integers default to zero.
 */
namespace GalraRo.Orcamento.Comum.Contratos.Orcamento
{
    public class TipoDocumentoContract
    {
        public int Codigo { get; set; }

        public int Cid { get; set; }

        public int Tipo { get; set; }

        public string Descricao { get; set; }
    }
}
