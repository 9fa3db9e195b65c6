/*
 * Paged product search filter. It holds the requesting user, the sort order, and the code, text,
 * supplier, class, region, quote and availability criteria to match.
 */
using GalraRo.Orcamento.Comum.Contratos;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Pesquisa
{
    public class PesquisaProdutoContract : PesquisaPadraoContract
    {
        #region Propriedades

        public int OidUsuario { get; set; }

        public string Ordem { get; set; }

        public string Codigo { get; set; }

        public string CodigoFilial { get; set; }

        public string Referencia { get; set; }

        public string Fornecedor { get; set; }

        public string NomeFornecedor { get; set; }

        public string Classe { get; set; }

        public string ClasseProduto { get; set; }

        public string Descricao { get; set; }

        public string Uf { get; set; }

        public string AreaVenda { get; set; }

        public string IdentificadorOrcamento { get; set; }

        /// <summary>
        /// Filial do orçamento (IdentificadorOrcamento), que ProdutoService põe aqui antes de pesquisar.
        /// </summary>
        public string CodigosFilialOrcamento { get; set; }

        public string CodigoFabricante { get; set; }

        public string SistemaTintometrico { get; set; }

        public string TextoTecnico { get; set; }

        public string ModeloProduto { get; set; }

        /// <summary>
        /// Not initialised here, so it stays null unless the caller assigns a list. Code that reads
        /// it must handle null as well as an empty list.
        /// </summary>
        public List<string> Disponibilidade { get; set; }

        /// <summary>
        /// These two are strings rather than bools, so whoever reads them decides which values they
        /// accept.
        /// </summary>
        public string ProdutoEmTransito { get; set; }

        public string ProdutoFinal { get; set; }
        #endregion
    }
}
