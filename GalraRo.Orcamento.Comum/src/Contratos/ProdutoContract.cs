using GalraRo.Core.Reflection;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class ProdutoContract
    {
        public string Codigo { get; set; }

        /// <summary>
        /// Comments marked "Campos Auxiliar" flag helper fields that sit beside the core product
        /// data.
        /// </summary>
        public string CodigoProduto { get; set; } //Campos Auxiliar

        public string Referencia { get; set; }

        public string Descricao { get; set; }

        /// <summary>
        /// Preco is double while PrecoAVista is decimal; mixing them in arithmetic needs an
        /// explicit conversion.
        /// </summary>
        public double Preco { get; set; }

        public string Modelo { get; set; }

        [Map("Fornecedor.Codigo")]
        public string CodigoFornecedor { get; set; }

        [Map("Fornecedor.Nome")]
        public string Fornecedor { get; set; }

        [Map("Classe.Descricao")]
        public string Classe { get; set; }

        public string Status { get; set; }

        public decimal PrecoAVista { get; set; }

        public string Unidade1 { get; set; }

        public string Unidade2 { get; set; }

        public int Quantidade { get; set; } //Campos Auxiliar

        [Map("Disponibilidade.Nome")]
        public string DescricaoDisponibilidade { get; set; }

        public string CodigoFabricante { get; set; }

        public decimal PrecoAgregado { get; set; } //Campos Auxiliar

        public string UnidadeAgregado { get; set; } //Campos Auxiliar

        public decimal QuantidadeMinimaVenda { get; set; } //Campos Auxiliar

        /// <summary>
        /// Formatted strings shadow their decimal fields and must be refreshed whenever the numeric
        /// value changes.
        /// </summary>
        public string QuantidadeMinimaVendaFormatado { get; set; } //Campos Auxiliar

        public decimal ComissaoVenda { get; set; } //Campos Auxiliar

        public string ComissaoVendaFormatado { get; set; } //Campos Auxiliar

        public string TextoTecnico { get; set; } //Campos Auxiliar

        /// <summary>
        /// FatorConversao is a decimal, and the two unit fields are the units it would convert
        /// between.
        /// </summary>
        public decimal FatorConversao { get; set; } //Campos Auxiliar

        public string FatorConversaoFormatado { get; set; } //Campos Auxiliar

        public string Ambiente { get; set; }

        /// <summary>
        /// Cor da tinta; nula quando o produto não é tinta.
        /// </summary>
        public GalraRo.Comum.Contratos.CorProdutoContract CorTinta { get; set; }

        /// <summary>
        /// Stock available (stock less reserved) at the user's priority branch, at the other branches
        /// and at the quote's branch, as GalraRo.Dominio.Repositorio.Fenix ProdutoRepository.ListarProdutos projects them.
        /// </summary>
        public double QuantidadeEstoqueCD { get; set; }

        public double QuantidadeEstoqueOutraFilial { get; set; }

        public double QuantidadeEstoqueFilial { get; set; }
    }
}
