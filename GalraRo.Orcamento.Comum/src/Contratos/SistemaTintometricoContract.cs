/*
 * Integer code and description for one tinting system entry.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class SistemaTintometricoContract
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
