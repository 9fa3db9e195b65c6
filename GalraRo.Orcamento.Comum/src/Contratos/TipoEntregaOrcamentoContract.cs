/*
 * Holds the delivery choice for one item of a quote: item reference, quantity, delivery type,
 * option, load and total weight.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class TipoEntregaOrcamentoContract: ContractBase
    {
        /// <summary>
        /// Codigo is a long while CodigoObjetoItem is an int; they are distinct fields.
        /// </summary>
        public long Codigo { get; set; }

        public int CodigoObjetoItem { get; set; }

        public string Descricao { get; set; }

        public double Quantidade { get; set; }
        
        public string TipoEntrega { get; set; }

        public string DescricaoTipoEntrega { get; set; }

        public string OpcaoEntrega { get; set; }

        public string Carga { get; set; }

        public double PesoTotal { get; set; }
    }
}
