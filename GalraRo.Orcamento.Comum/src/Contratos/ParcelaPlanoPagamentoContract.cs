/*
 * A plain pair of int Codigo and Quantidade with no base class.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class ParcelaPlanoPagamentoContract
    {
        public int Codigo { get; set; }
        public int Quantidade { get; set; }

    }
}
