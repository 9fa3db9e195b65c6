/*
 * Produces the printable quote as a PDF. MontaFonteDados gathers the quote, its installments,
 * payment method and items from IOrcamentoService, the branch from IFilialService and the customer
 * address from IClienteService. It writes them as formatted strings into a typed DataSetOrcamento.
 * The Orcamento action then loads the Orcamento.rdlc layout from the Report folder and binds the
 * dataset's Informacoes, Itens and Parcelas tables as named report data sources. It renders the
 * local report to bytes that are returned as a file. Currency and dates are formatted here, so the
 * report receives text rather than raw numbers.
 */
using GalraRo.Core;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Contratos.Cliente;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;
using GalraRo.Orcamento.Comum.Pesquisa;
using GalraRo.Orcamento.Servicos.Spec;
using GalraRo.Orcamento.Web.Report;
using GalraRo.Security;
using GalraRo.Spring.Services;
using Microsoft.Reporting.WebForms;
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Mvc;
using AuthorizeAttribute = GalraRo.Web.AuthorizeAttribute;

namespace GalraRo.Orcamento.Web.Controllers
{
    public class RelatorioController : ControllerBase
    {
        #region Métodos Privados

        /// <summary>
        /// Builds one header row plus one row per installment and one per item. numeroOrcamento is
        /// the quote number as text and is converted with ToInt32 for the lookup. Every later call
        /// uses the IdentificadorOrcamento of the quote found, not the number.
        /// </summary>
        private DataSetOrcamento MontaFonteDados(string numeroOrcamento)
        {
            var dataSet = new DataSetOrcamento();
            using (var contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
            {
                var orcamento = contexto.Service.ObterOrcamentoPorNumero(numeroOrcamento.ToInt32());
                var parcelas = contexto.Service.ObterParcelas(orcamento.IdentificadorOrcamento);

                var totaisOrcamento = contexto.Service.ObterTotaisOrcamento(orcamento.IdentificadorOrcamento);
                var formaPagamento = contexto.Service.ObterFormaPagamento(orcamento.IdentificadorOrcamento);

                var itensOrcamento = contexto.Service.ObterItensOrcamento(orcamento.IdentificadorOrcamento);

                var informacoes = dataSet.Informacoes.NewRow(); //preenche o cabeçalho

                // Starts as an empty contract, so with no seller logged in the branch fields are
                // taken from an empty object. The null checks further down cover ObterFilial
                // returning null.
                FilialContract filialAtual = new FilialContract();
                using (var contextoFilial = new ServiceContext<IFilialService>(UsuarioLogado))
                {
                    if (VendedorLogado != null)
                    {
                        // The branch printed on the report comes from the logged-in seller's
                        // CodigoFilial.
                        filialAtual = contextoFilial.Service.ObterFilial(VendedorLogado.CodigoFilial);
                    }
                }

                ClienteContract clienteOrcamento;
                using (var contextoCliente = new ServiceContext<IClienteService>(UsuarioLogado))
                {
                    clienteOrcamento = contextoCliente.Service.ObterCliente(orcamento.CodigoCliente);
                    informacoes["Endereco"] = clienteOrcamento.Endereco;
                    informacoes["TelefoneFax"] = clienteOrcamento.Telefone;
                    informacoes["Bairro"] = clienteOrcamento.Bairro;
                    informacoes["Cidade"] = clienteOrcamento.NomeCidade;
                    informacoes["Cep"] = clienteOrcamento.Cep;
                    // The delivery address is the customer's registered address joined with single
                    // spaces. The four parts Endereco, Bairro, NomeCidade and Cep become one line
                    // with three separating spaces.
                    informacoes["EnderecoEntrega"] = clienteOrcamento.Endereco +" "+ clienteOrcamento.Bairro+" "+ clienteOrcamento.NomeCidade+" "+ clienteOrcamento.Cep;
                }

                informacoes["NomeCliente"] = orcamento.NomeCliente;
                if (filialAtual != null)
                {
                    informacoes["NomeFilial"] = filialAtual.Nome;
                }
                informacoes["Usuario"] = "Usuário: " + UsuarioLogado.Name;
                if (filialAtual != null)
                {
                    informacoes["CnpjFilial"] = filialAtual.Identificador;
                }
                informacoes["CnpjCpfCliente"] = orcamento.CpfCnpjCliente;
                informacoes["NumeroDocumento"] = "Número do Documento: " + numeroOrcamento;
                informacoes["NumeroOrcamento"] = numeroOrcamento;

                // Without a logged-in seller, the report prints the fixed text Não informado in
                // the seller field.
                if (VendedorLogado != null)
                {
                    informacoes["Vendedor"] = VendedorLogado.NomeVendedor;
                }
                else
                {
                    informacoes["Vendedor"] = "Não informado";
                }

                // Format C, in upper or lower case, is the .NET currency format of the current
                // culture, so the symbol and separators follow the server thread's culture.
                informacoes["ValorMercadorias"] = orcamento.ValorTotalMercadorias.ToString("C");
                informacoes["ValorDesconto"] = orcamento.ValorDesconto.ToString("C");
                informacoes["SubTotal"] = orcamento.SubTotal.ToString("c");
                informacoes["Frete"] = orcamento.ValorFrete.ToString("c");
                informacoes["ValorTotal"] = orcamento.ValorTotal.ToString("c");
                // Validity is computed at print time, not stored. A quote printed today shows a
                // date 15 days ahead, and reprinting it later moves that date forward.
                informacoes["DataValidade"] = DateTime.Now.AddDays(15).ToShortDateString();
                informacoes["DataImpressao"] = (DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                informacoes["CondicaoPagamento"] = formaPagamento.Nome;
                informacoes["TipoOperacao"] = orcamento.TipoOperacaoDescricao;

                // The observation and message columns get empty or blank strings, so every header
                // column holds a value.
                informacoes["Observacao1"] = "";
                informacoes["Observacao2"] = "";
                informacoes["Observacao3"] = "";
                informacoes["MensagemAmigavel"] = @" ";

                dataSet.Informacoes.Rows.Add(informacoes); //adicionando as informações do cabeçalho

                // preenchendo as parcelas  

                foreach (var parcela in parcelas)
                {
                    var row = dataSet.Parcelas.NewRow();
                    row["Documento"] = parcela.Documento;
                    row["Valor"] = parcela.Valor.ToString("c");
                    // An installment without a due date yields null through the null-conditional
                    // operator instead of throwing.
                    row["Vencimento"] = parcela.Vencimento?.ToShortDateString();
                    dataSet.Parcelas.Rows.Add(row);
                }

                // adicionando os dados dos itens

                foreach (var item in itensOrcamento)
                {
                    DataRow rowItem = dataSet.Itens.NewRow();
                    rowItem["Referencia"] = item.ReferenciaProduto;
                    rowItem["Descricao"] = item.DescricaoProduto;
                    rowItem["Codigo"] = item.CodigoProduto;
                    // Quantity is the only item value stored unformatted, while prices go in as
                    // currency text.
                    rowItem["Quantidade"] = item.Quantidade;
                    rowItem["PrecoUnitario"] = item.PrecoProduto.ToString("c");
                    rowItem["PrecoTotal"] = item.ValorTotal.ToString("c");
                    dataSet.Itens.Rows.Add(rowItem);
                }
            }
            return dataSet;
        }

        #endregion


        #region Orçamento

        [Authorize]
        public ActionResult Orcamento(string id)
        {
            // PDF is used both as the render format and as the OutputFormat in the device info XML
            // built below.
            string reportType = "PDF";

            LocalReport localReport = new LocalReport();
            string reportPath = Path.Combine(Server.MapPath("~/Report"), "Orcamento.rdlc");
            if (System.IO.File.Exists(reportPath))
            {
                localReport.ReportPath = reportPath;
            }
            else
            {
                // If the layout file is missing, no data is loaded and the Index view is returned
                // instead of a file.
                return View("Index");
            }

            DataSetOrcamento dadosRelatorio = MontaFonteDados(id);


            // The names Informacoes, Itens and Parcelas are how the report layout finds each
            // table, so they must match the datasets declared in the .rdlc file.
            ReportDataSource reportDataSource = new ReportDataSource("Informacoes", dadosRelatorio.Informacoes);
            localReport.DataSources.Add(reportDataSource);

            ReportDataSource reportDataSourceItens = new ReportDataSource("Itens", dadosRelatorio.Itens);
            localReport.DataSources.Add(reportDataSourceItens);

            ReportDataSource reportDataSourceParcelas = new ReportDataSource("Parcelas", dadosRelatorio.Parcelas);
            localReport.DataSources.Add(reportDataSourceParcelas);

            string mimeType, encoding, fileNameExtension;

            //Renderizando o relatório.
            string deviceInfo = "<DeviceInfo>" + "  <OutputFormat>" + reportType + "</OutputFormat>" + "</DeviceInfo>";

            Warning[] warnings;
            string[] streams;

            // Render sets mimeType from the renderer, and that value becomes the content type of
            // the returned file.
            byte[] renderedBytes = localReport.Render(reportType, deviceInfo, out mimeType, out encoding, out fileNameExtension, out streams, out warnings);

            return File(renderedBytes, mimeType);
        }

        #endregion
    }
}
