/*
 * Covers the supplier service in three parts: the search and suppliers' orders, reading a seeded
 * supplier as a person by code or CPF/CNPJ, and saving a new supplier with its address and a phone
 * contact. The save test chains calls on the code Salvar returns, so the person must exist before
 * AtualizarEndereco and AtualizarComunicacao run. The final Obter then reads all three writes
 * back. An unknown document or code gives null rather than an exception.
 */
using System.Linq;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Fornecedor.Contratos;
using GalraRo.Fornecedor.Servicos;
using GalraRo.Spring.Services;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Fornecedor.Servicos FornecedorService through ServiceContext (see UsuarioServiceTests): the search and the
    /// suppliers' orders of the Fenix stand-in, the supplier as a person of the seed (PESSOA 501).
    /// </summary>
    public class FornecedorServiceTests
    {
        private static IFornecedorService Servico => new ServiceContext<IFornecedorService>().Service;

        [Fact]
        public void PesquisaEPedidosDoFenixEPessoaDoBanco()
        {
            // Assert.Single fails unless exactly one supplier matches the partial name, and it
            // returns that supplier for the checks below.
            var fornecedor = Assert.Single(Servico.PesquisarFornecedor(new GalraRo.Fornecedor.Contratos.PesquisaFornecedorContract { Nome = "sul", TamanhoPagina = 10, NumeroPagina = 1 }).Entities);
            Assert.Equal("TINTAS DO SUL LTDA", fornecedor.RazaoSocial);
            Assert.Equal("12.345.678/0001-95", fornecedor.CpfCnpj);

            var pedido = Assert.Single(Servico.ConsultarPedidoFornecedor(new GalraRo.Fornecedor.Contratos.PesquisaPedidoFornecedorContract { CodigoProduto = "1001", CodigoFilial = "90", TamanhoPagina = 10, NumeroPagina = 1 }).Entities);
            Assert.Equal(7001, pedido.NumeroPedido);
            // Only the day is compared; .Value throws if the service leaves the expected receipt
            // date null.
            Assert.Equal(28, pedido.DataPrevisaoRecebimento.Value.Day);

            Assert.Equal("TINTAS DO SUL", Servico.Obter(501).Nome);
            Assert.Equal(501, Servico.ObterPorCpfCnpj("12.345.678/0001-95").Codigo);
        }

        [Fact]
        public void SalvarGravaAPessoaComEnderecoEComunicacao()
        {
            // Salvar returns the new person's code, which the next two calls and the final read
            // need.
            var codigo = Servico.Salvar(new FornecedorContract { Nome = "ARGAMASSAS VALE", RazaoSocial = "ARGAMASSAS VALE LTDA", CpfCnpj = "45.723.174/0001-10", InscricaoEstadual = "456789012" });
            // Only the city's code is sent, and the CURITIBA check below shows that the name is
            // filled in when the supplier is read back.
            Servico.AtualizarEndereco(codigo, new EnderecoPessoaContract { Rua = "RUA DAS INDUSTRIAS", Numero = "300", Bairro = "CENTRO", Cep = "80020-310", Cidade = new CidadeContract { Codigo = 4106902 } });
            Servico.AtualizarComunicacao(codigo, new ComunicacaoContract { Tipo = TipoComunicacao.Telefone, Valor = "(41) 3333-4000" });

            var fornecedor = Servico.Obter(codigo);
            Assert.Equal("ARGAMASSAS VALE LTDA", fornecedor.RazaoSocial);
            Assert.Equal("45.723.174/0001-10", fornecedor.CpfCnpj);
            Assert.Equal("CURITIBA", Assert.Single(fornecedor.Enderecos).Cidade.Nome);
            // Value and CodigoItem are joined so that one comparison checks both: the contact's
            // text and that its CodigoItem equals the supplier's code.
            Assert.Equal("(41) 3333-4000 " + codigo, Assert.Single(fornecedor.Comunicacoes).Valor + " " + fornecedor.Comunicacoes[0].CodigoItem);
        }

        [Fact]
        public void CpfCnpjDesconhecidoNaoAchaFornecedor()
        {
            // An unknown document and an unknown code both return null, not an exception.
            Assert.Null(Servico.ObterPorCpfCnpj("99.999.999/0001-91"));
            Assert.Null(Servico.Obter(999999));
        }
    }
}
