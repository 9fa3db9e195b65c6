/*
 * A ContractBase subclass with four strings, TipoEntrega through Carga, and two doubles, PesoTotal
 * and Valor, which are 0 by default.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class FreteContract : Core.ContractBase
    {
        public string TipoEntrega { get; set; }
        public string DescricaoTipoEntrega { get; set; }
        public string Ticket { get; set; }
        public string Carga { get; set; }
        public double PesoTotal { get; set; }
        public double Valor { get; set; }
    }
}
