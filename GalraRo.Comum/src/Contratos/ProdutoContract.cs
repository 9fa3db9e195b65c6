/*
 * Product view contract: identifiers, prices, units, supplier, class and availability names tied
 * to Map paths, stock quantities by location, a paint colour and images. Several numeric fields
 * have a string twin ending in Formatado; the two are plain auto-properties set independently, so
 * they can disagree if only one is updated.
 */
using System;
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Comum.Contratos
{
    public class ProdutoContract
    {
        public String Codigo { get; set; }

        public String CodigoProduto { get; set; }

        public String Referencia { get; set; }

        public String Descricao { get; set; }

        public Double Preco { get; set; }

        public String Modelo { get; set; }

        /// <summary>
        /// The Map paths Fornecedor.Codigo and Fornecedor.Nome name a supplier object; this
        /// contract has no Fornecedor property of its own.
        /// </summary>
        [Map("Fornecedor.Codigo")]
        public String CodigoFornecedor { get; set; }

        [Map("Fornecedor.Nome")]
        public String NomeFornecedor { get; set; }

        /// <summary>
        /// Classe is a plain string tied to Classe.Descricao, not a nested class contract.
        /// </summary>
        [Map("Classe.Descricao")]
        public String Classe { get; set; }

        public String Status { get; set; }

        public Double PrecoAVista { get; set; }

        public String Unidade1 { get; set; }

        public String Unidade2 { get; set; }

        public Double Quantidade { get; set; }

        [Map("Disponibilidade.Nome")]
        public String DescricaoDisponibilidade { get; set; }

        public string CodigoFabricante { get; set; }

        public Double PrecoAgregado { get; set; }

        public String UnidadeAgregado { get; set; }

        /// <summary>
        /// Kept both as a Double and as a separate formatted string; nothing here keeps them in
        /// step.
        /// </summary>
        public Double QuantidadeMinimaVenda { get; set; }

        public String QuantidadeMinimaVendaFormatado { get; set; }

        public Double ComissaoVenda { get; set; }

        public String ComissaoVendaFormatado { get; set; }

        public String TextoTecnico { get; set; }

        public Double FatorConversao { get; set; }

        public String FatorConversaoFormatado { get; set; }

        public String Ambiente { get; set; }

        public String Cor { get; set; }

        /// <summary>
        /// Stock is split into three quantities (CD, other branch, this branch); no total is
        /// computed here.
        /// </summary>
        public double QuantidadeEstoqueCD { get; set; }

        public Double QuantidadeEstoqueOutraFilial { get; set; }
        public Double QuantidadeEstoqueFilial { get; set; }
        public String TipoComponente { get; set; }
        public CorProdutoContract CorTinta { get; set; }
        /// <summary>
        /// ExisteImagem is not derived from Imagens; each is set on its own.
        /// </summary>
        public Boolean ExisteImagem { get; set; }
        public IList<ImagemProdutoContract> Imagens { get; set; }
    }
}
