/*
 * A plain pair of Codigo and Nome with no base class.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class DocumentoPlanoPagamentoContract
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
    }
}
