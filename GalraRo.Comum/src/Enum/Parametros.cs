/*
 * Names the system parameters with explicit values from 0 to 28 and no gaps; since every member
 * states its number, reordering the lines does not change any value.
 */
namespace GalraRo.Comum.Enum
{
    /// <summary>
    /// Lista de Parâmetros
    /// </summary>
    public enum Parametros
    {
        /// <summary>
        /// 0 is also the default of an unset Parametros variable, so an uninitialised value reads
        /// as UTILIZA_SISTEMA_TINTOMETRICO.
        /// </summary>
        UTILIZA_SISTEMA_TINTOMETRICO = 0,
        PRODUTO_EM_TRANSITO = 1,
        EXIBIR_QUANTIDADE_ESTOQUE_CONSULTA_PRODUTOS = 2,
        EXIBIR_PRECO_COMISSAO_NA_CONSULTA_PRODUTOS = 3,
        EXIBIR_QUANTIDADE_MINIMA_VENDA_CONSULTA_PRODUTOS = 4,
        ALTERAR_FILIAL_ORC = 5,
        EXIBIR_OUTRAS_DESPESAS_ITENS_ORCAMENTO = 6,
        AMBIENTE_ORCAMENTO = 7,
        NOVO_CLIENTE_ORCAMENTO = 8,
        CHAVE_MOVIMENTACAO = 9,
        EXIBIR_PERCENTUAL_DESCONTO_ACUMULADO_ORCAMENTO = 10,
        DESCONTO_ACUMULADO = 11,
        DEFINIR_PREVISAO_ENTREGA_POR_ITEM = 12,
        ACRESCIMO_FINANCEIRO_VENDA_PRAZO = 13,
        VENDA_COM_ENTREGA_POSTERIOR = 14,
        VENDA_COM_ENTREGA_POSTERIOR_POR_ITEM = 15,
        TRATAR_VENDAS_SOB_ENCOMENDA = 16,
        PROD_SEM_EST = 17,
        EMPRESA_UTILIZA_PLANO_DE_PAGAMENTO = 18,
        EXIBIR_ESTOQUE_OUTRAS_FILIAIS = 19,
        APURAR_ST_ORCAMENTO = 20,
        APURA_IPI_VENDA = 21,
        BLOQUEAR_EDICAO_VALOR_IPI_ORCAMENTO = 22,
        PADRAO_INCLUSAO_DE_EMAIL_DE_CLIENTE = 23,
        PADRAO_INCLUSAO_DE_TELEFONE_DE_CLIENTE = 24,
        PERMITE_INFORMAR_LINHA_PEDIDO_COMPRA_ORCAMENTO = 25,
        PERMITE_INCLUIR_DESCRICAO_TEMP_PRODUTO_ORCAMENTO = 26,
        UTILIZAR_ENDERECO_FATURAMENTO_ORC = 27,
        /// <summary>
        /// Last and highest member, at 28.
        /// </summary>
        UTILIZA_TRATAMENTO_COMISSAO_POR_INDICACAO = 28
    }
}
