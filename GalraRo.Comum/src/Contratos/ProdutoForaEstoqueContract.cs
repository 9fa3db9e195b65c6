/*
 * Out-of-stock product line with code, description, unit price, unit, quantity and a selection
 * flag, on ContractBase.
 */
using GalraRo.Core;

namespace GalraRo.Comum.Contratos
{
    public class ProdutoForaEstoqueContract : ContractBase
    {
        public string Codigo { get; set; }

        public string Descricao { get; set; }

        public double PrecoUnitario { get; set; }

        public string Unidade { get; set; }

        public double Quantidade { get; set; }

        public bool selecionado { get; set; }
    }
}
