/*
 * Groups the module's enums as nested types of a plain class, so callers write them as
 * Enums.Parametros, Enums.TipoDocumentoAberto or Enums.TipoPesquisa.
 */
using System;

namespace GalraRo.Orcamento.Comum.Enum
{
    public class Enums
    {
        /// <summary>
        /// Only the first member has an explicit value, so the rest count up from zero and
        /// TipoParceiro is 11. Inserting or reordering members changes every later value.
        /// </summary>
        public enum Parametros
        {
            UTILIZA_SISTEMA_TINTOMETRICO = 0,

            PRODUTO_EM_TRANSITO,

            EXIBIR_QUANTIDADE_ESTOQUE_CONSULTA_PRODUTOS,

            EXIBIR_PRECO_COMISSAO_NA_CONSULTA_PRODUTOS,

            EXIBIR_QUANTIDADE_MINIMA_VENDA_CONSULTA_PRODUTOS,

            CHAVE_MOVIMENTACAO,

            SistemaOrigem,

            CodigoReferencia,

            ModeloPrint,

            UrlFormulario,

            EnderecoLogo,

            TipoParceiro,
        }

        public enum TipoDocumentoAberto
        {
            ApenasAberto = 1,
            
            EmProtesto = 2,

            TituloVencido = 3
        }

        /// <summary>
        /// Numbering starts at 1, so a default or zero value matches no named member.
        /// </summary>
        public enum TipoPesquisa
        {
            Produto = 1,

            Cliente = 2
        }
    }
}
