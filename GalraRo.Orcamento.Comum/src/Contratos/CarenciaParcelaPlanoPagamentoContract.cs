/*
 * A plain pair of Codigo and Dias integers with no base class.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class CarenciaParcelaPlanoPagamentoContract
    {
        public int Codigo { get; set; }
        public int Dias { get; set; }
    }
}
