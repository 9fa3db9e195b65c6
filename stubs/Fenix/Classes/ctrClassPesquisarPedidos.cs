// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ctrClassPesquisarPedidos": the search of the quotes saved (OrcamentoVenda.Gravar) by number,
// salesperson, dates of the order, branch, client and situation; ObterTotalOrcamentos sums the value of
// those the last search found; ObterListaSituacaoVenda lists the sale situations (section "situacoesVenda").
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class ctrClassPesquisarPedidos : ObjetoNegocio
    {
        private double _total;

        public string cFiltroCodigoVendedorLogado { get; set; }
        public int nFiltroNumeroPedido { get; set; }
        public string cFiltroCodigoVendedor { get; set; }
        public DateTime? dFiltroDataInicial { get; set; }
        public DateTime? dFiltroDataFinal { get; set; }
        public string cFiltroFilial { get; set; }
        public int nFiltroOIDCliente { get; set; }
        public string cFiltroSituacaoPedido { get; set; }

        public string Pesquisar()
        {
            var vendedor = string.IsNullOrEmpty(cFiltroCodigoVendedor) ? cFiltroCodigoVendedorLogado : cFiltroCodigoVendedor;
            var linhas = OrcamentoVenda.Gravados.Select(o => o.LinhaPesquisa())
                .Where(l => nFiltroNumeroPedido == 0 || (int)l["numped"] == nFiltroNumeroPedido)
                .Where(l => string.IsNullOrEmpty(vendedor) || (string)l["codvend"] == vendedor)
                .Where(l => string.IsNullOrEmpty(cFiltroFilial) || (string)l["filial"] == cFiltroFilial)
                .Where(l => nFiltroOIDCliente == 0 || (int)l["codclie"] == nFiltroOIDCliente)
                .Where(l => string.IsNullOrEmpty(cFiltroSituacaoPedido) || (string)l["sitven"] == cFiltroSituacaoPedido)
                .Where(l => Data(l["dtpedido"]) >= (dFiltroDataInicial?.Date ?? DateTime.MinValue) && Data(l["dtpedido"]) <= (dFiltroDataFinal?.Date ?? DateTime.MaxValue))
                .OrderByDescending(l => (int)l["numped"])
                .ToList();

            _total = Math.Round(linhas.Sum(l => (double)l["valped"]), 2);
            return Listar(linhas);
        }

        public double ObterTotalOrcamentos() => _total;

        /// <summary>The argument is not read.</summary>
        public string ObterListaSituacaoVenda(object parametros) => Listar(Dados.Linhas("situacoesVenda"));
    }
}
