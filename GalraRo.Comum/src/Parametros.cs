namespace GalraRo.Comum
{
    /// <summary>
    /// No explicit values; the bracketed index in each comment is the position, so adding or
    /// reordering members changes every later value.
    /// </summary>
    public enum Parametros
    {
        /// <summary>
        /// [0] Este flag indicará se o sistema deverá trabalhar com os produtos do Sistema Tintométrico.
        /// </summary>
        UTILIZA_SISTEMA_TINTOMETRICO,

        /// <summary>
        /// [1] Registra as vendas como produto em transito na filial de origem (informa que apenas
        /// foi faturado, aguarda entrega). Utilizado quando a venda da loja é feita com entrega
        /// final em locais desmembrados do deposito.
        /// </summary>
        PRODUTO_EM_TRANSITO,

        /// <summary>
        /// [2] Exibe a quantidade em estoque dos produtos na consulta de produtos nos orçamentos (Estoque).
        /// </summary>
        EXIBIR_QUANTIDADE_ESTOQUE_CONSULTA_PRODUTOS,

        /// <summary>
        /// [3] Exibe o percentual de comissão na consulta de produtos nos Orçamentos.
        /// </summary>
        EXIBIR_PRECO_COMISSAO_NA_CONSULTA_PRODUTOS,
        
        /// <summary>
        /// [4] Exibe a quantidade mínima de venda do produto na consulta de produtos nos Orçamentos.
        /// </summary>
        EXIBIR_QUANTIDADE_MINIMA_VENDA_CONSULTA_PRODUTOS,
        
        /// <summary>
        /// [5] Alterar Filial: Habilitar as funcionalidade de alterar Filial no Orçamento quando o mesmo for novo e não possuir itens,
        /// </summary>
        ALTERAR_FILIAL_ORC,
        
        /// <summary>
        /// [6] Detalhamento do valor unitário dos itens no Orçamento: exibe tela com detalhamento de outras despesas
        /// (Fretes e outros).
        /// </summary>
        EXIBIR_OUTRAS_DESPESAS_ITENS_ORCAMENTO,
        
        /// <summary>
        /// [7] Ambiente de operação do orçamento, se estiver marcado como GESTÃO o orçamento sempre será efetivado ou se estiver marcado como FRENTE CAIXA o orçamento será efetivado de acordo com a configuração da tabela Item, Tabela Empresa.
        /// </summary>
        AMBIENTE_ORCAMENTO,
        
        /// <summary>
        /// [8] Novo cliente orçamento: Parâmetro para solicitar a cópia de documento do cliente ao incluir cliente novo no orçamento.
        /// </summary>
        NOVO_CLIENTE_ORCAMENTO,
        
        /// <summary>
        /// [9] Chave movimentação:Parâmetro para informar a chave da movimentação (SAT) na solicitação de baixa de caixa no orçamento.
        /// </summary>
        CHAVE_MOVIMENTACAO,
        
        /// <summary>
        /// [10] Exibe o percentual de de desconto acumulado na tela de desconto do orçamento.
        /// </summary>
        EXIBIR_PERCENTUAL_DESCONTO_ACUMULADO_ORCAMENTO,
        
        /// <summary>
        /// [11] Desconto acumulado para ser aplicado na tela de desconto do orçamento antes que sejam calculados os percentuais de desconto das classificações de produto, classificação de pessoas e acréscimo financeiro.
        /// </summary>
        DESCONTO_ACUMULADO,
        
        /// <summary>
        /// [12] Definir previsão da entrega do item no orçamento.
        /// </summary>
        DEFINIR_PREVISAO_ENTREGA_POR_ITEM,
        
        /// <summary>
        /// [13] Este parametro informa se é calculado acréscimo financeiro nas formas de pagamento a prazo.
        /// </summary>
        ACRESCIMO_FINANCEIRO_VENDA_PRAZO,
        
        /// <summary>
        /// [14] Filial que suporta venda com entrega posterior (Produto disponível no estoque local e cenários que a filial não tem o produto no estoque local, não possui estoque do produto em filial ou centro de distribuição)
        /// </summary>
        VENDA_COM_ENTREGA_POSTERIOR,
        
        /// <summary>
        /// [15] Defini previsão de entrega do item
        /// </summary>
        VENDA_COM_ENTREGA_POSTERIOR_POR_ITEM,
        
        /// <summary>
        /// [16] AGUARDA TRANSFINANSFERÊNCIA
        /// </summary>
        TRATAR_VENDAS_SOB_ENCOMENDA,
        
        /// <summary>
        /// Members from here on have no description; the count continues from 17.
        /// </summary>
        PROD_SEM_EST,

        EMPRESA_UTILIZA_PLANO_DE_PAGAMENTO,

        EXIBIR_ESTOQUE_OUTRAS_FILIAIS,

        APURAR_ST_ORCAMENTO,

        APURA_IPI_VENDA,

        BLOQUEAR_EDICAO_VALOR_IPI_ORCAMENTO,

        PADRAO_INCLUSAO_DE_EMAIL_DE_CLIENTE,

        PADRAO_INCLUSAO_DE_TELEFONE_DE_CLIENTE,

        PERMITE_INFORMAR_LINHA_PEDIDO_COMPRA_ORCAMENTO,

        PERMITE_INCLUIR_DESCRICAO_TEMP_PRODUTO_ORCAMENTO,
        
        UTILIZAR_ENDERECO_FATURAMENTO_ORC,
        
        UTILIZA_TRATAMENTO_COMISSAO_POR_INDICACAO
    }
}
