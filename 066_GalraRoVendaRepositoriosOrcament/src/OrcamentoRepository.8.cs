using GalraRo.Comum.Base;
using GalraRo.Comum.Excecao;
using GalraRo.Data;
using GalraRo.Entidades.Exceptions;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Financeiro.Conta;
using GalraRo.Entidades.Financeiro.DesembolsoVenda;
using GalraRo.Entidades.Financeiro.Parcela;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Entidades.Financeiro.ReceitaVenda;
using GalraRo.Entidades.Financeiro.Transacao;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Produto.ProdutoVO;
using GalraRo.Entidades.Venda._Exceptions;
using GalraRo.Entidades.Venda.CaixaFechamento;
using GalraRo.Entidades.Venda.CaixaFechamento.Gerenciamento;
using GalraRo.Entidades.Venda.Motivo;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Entidades.Venda.Orcamento.Consolidado;
using GalraRo.Entidades.Venda.TrocaProduto;
using GalraRo.Entidades.Venda.Venda;
using GalraRo.Entidades.Venda.VendaImpostos;
using GalraRo.Financeiro.Repositorios.Fenix.Financeiro.Conta;
using GalraRo.Financeiro.Repositorios.Fenix.Venda;
using GalraRo.Integracao.Fenix;
using GalraRo.Integracao.Fenix.Venda;
using GalraRo.Produto.NH.Repositorios;
using GalraRo.Produto.Repositorios.Fenix;
using GalraRo.Produto.Repositorios.Fenix.Produto;
using GalraRo.Produto.Repositorios.NH.Produto;
using GalraRo.Repositorios.Financeiro.Conta;
using GalraRo.Repositorios.Financeiro.Venda;
using GalraRo.Repositorios.Produto;
using GalraRo.Repositorios.Produto.Produto;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Repositorios.Venda.TrocaProduto;
using GalraRo.Venda.Repositorios.Fenix.Venda.Orcamento.Consolidado;
using GalraRo.Venda.Repositorios.Fenix.Venda.Orcamento.SituacaoOrcamentoVenda;
using GalraRo.Venda.Repositorios.Fenix.Venda.Venda.Emissor;
using Spring.Objects.Factory;
using GalraRo.Core;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        /// <summary>
        /// Builds a FormaPagamento from the installment plan chosen on the quote. Each field is
        /// read separately through the shared context, so the four values come from four
        /// independent reads rather than one plan object fetched once.
        /// </summary>
        public FormaPagamento ObterFormaPagamento(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            // The context wraps the quote for dynamic reads and is disposed when the block exits,
            // including when a read throws, so every Read call must stay inside this using block.
            using (InvokeContext _ = new InvokeContext(orcamento,true))
            {
                // Each Read names the method to call and the object path to reach first; the
                // document type is reached through its own path, separate from the other three
                // fields.
                return new FormaPagamento() {
					Codigo = _.Read(i=>i.ObterOID(), i=>i.oFormaDePagamento.oParcelamento),
					Nome = _.Read(i=>i.ObterNome(), i=>i.oFormaDePagamento.oParcelamento),
					QuantidadeParcelasPrazo = _.Read(i=>i.ObterParcelasAPrazo(), i=>i.oFormaDePagamento.oParcelamento),
					CodigoTipoDocumento = _.Read(i=>i.ObterOID(), i=>i.oParcelamento.oTipoDeDocumento)
				};
            }
        }
    }
}
