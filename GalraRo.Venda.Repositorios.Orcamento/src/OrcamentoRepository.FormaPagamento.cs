/*
 * Builds a FormaPagamento for an orcamento by reading values from its parcelamento's forma de
 * pagamento and tipo de documento through one InvokeContext.
 */
using GalraRo.Data;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Produto;
using GalraRo.Repositorios.Venda.Orcamento;
using Spring.Objects.Factory;
using GalraRo.Core;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        public FormaPagamento ObterFormaPagamento(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            // The context is disposed only after the object initializer finishes, so all four
            // reads run within it.
            using (InvokeContext _ = new InvokeContext(orcamento,true))
            {
                // Codigo and CodigoTipoDocumento both use ObterOID, but on different objects: the
                // forma de pagamento and the tipo de documento.
                return new FormaPagamento() {
					Codigo = _.Read(i=>i.ObterOID(), i=>i.oParcelamento.oFormaDePagamento),
					Nome = _.Read(i=>i.ObterNome(), i=>i.oParcelamento.oFormaDePagamento),
					QuantidadeParcelasPrazo = _.Read(i=>i.ObterParcelasAPrazo(), i=>i.oParcelamento.oFormaDePagamento),
					CodigoTipoDocumento = _.Read(i=>i.ObterOID(), i=>i.oParcelamento.oTipoDeDocumento)
				};
            }
        }
    }
}
