using System.Data;

namespace GalraRo.Orcamento.Web.Report
{
    /// <summary>
    /// Dados do relatório do orçamento (~/Report/Orcamento.rdlc): o cabeçalho, os itens e as parcelas,
    /// com as colunas que o RelatorioController preenche.
    /// </summary>
    public class DataSetOrcamento : DataSet
    {
        public DataSetOrcamento()
        {
            DataSetName = "DataSetOrcamento";

            Informacoes = Tabela("Informacoes", "Endereco", "TelefoneFax", "Bairro", "Cidade", "Cep", "EnderecoEntrega",
                "NomeCliente", "NomeFilial", "Usuario", "CnpjFilial", "CnpjCpfCliente", "NumeroDocumento", "NumeroOrcamento",
                "Vendedor", "ValorMercadorias", "ValorDesconto", "SubTotal", "Frete", "ValorTotal", "DataValidade",
                "DataImpressao", "CondicaoPagamento", "TipoOperacao", "Observacao1", "Observacao2", "Observacao3",
                "MensagemAmigavel");

            Itens = Tabela("Itens", "Referencia", "Descricao", "Codigo", "PrecoUnitario", "PrecoTotal");
            Itens.Columns.Add("Quantidade", typeof(double));

            Parcelas = Tabela("Parcelas", "Documento", "Valor", "Vencimento");
        }

        public DataTable Informacoes { get; }

        public DataTable Itens { get; }

        public DataTable Parcelas { get; }

        /// <summary>
        /// Tabela do relatório com colunas de texto.
        /// </summary>
        private DataTable Tabela(string nome, params string[] colunas)
        {
            var tabela = Tables.Add(nome);

            foreach (var coluna in colunas)
                tabela.Columns.Add(coluna);

            return tabela;
        }
    }
}
