/*
 * Applies edits to a quote and its items through a Fenix InvokeContext opened on the quote and
 * disposed when each method ends. Item edits first read the matching entry from the quote's oItens
 * by the item's Index, then call a setter on that entry or on its oProduto. Most edits finish with
 * AtualizarTotaisOrcamento, while the entry-document edit instead reloads the installment data
 * from the repository. Each method picks either CallWithouException or Call with its flags.
 */
namespace GalraRo.Venda.Regras.Orcamento
{
    using GalraRo.Entidades.Venda.Orcamento;
    using GalraRo.Regras.Venda.Orcamento;

    /// <summary>
    /// Classe de negócio básica que implementa os métodos do tipo regras para a entidade Orcamento
    /// </summary>
    public partial class OrcamentoRules : IOrcamentoRules
    {
        /// <summary>
        /// Sets a new description on the product of an out-of-stock item through
        /// DefinirNovaDescricao; unlike DefinirDescricaoProdutoItemOrcamento, it leaves the local
        /// DescricaoProduto unchanged.
        /// </summary>
        public void DefinirDescricaoProdutoForaEstoqueItemOrcamento(Orcamento orcamento, ItemOrcamento itemOrcamento, string descricao)
        {
            using(var _ = new GalraRo.Integracao.Fenix.InvokeContext(orcamento))
            {
                dynamic item = new object();
                // The entry is looked up by itemOrcamento.Index, so that index must match the
                // item's position in oItens; the empty object assigned just before is always
                // replaced here.
                item = _.Read(i=> i.Obter(itemOrcamento.Index), i=> i.oItens);
                
                _.CallWithouException(i=> i.DefinirNovaDescricao(descricao), i=> item.oProduto);
            }
        }
        
        public void DefinirDescricaoProdutoItemOrcamento(Orcamento orcamento, ItemOrcamento itemOrcamento, string descricao)
        {
            using(var _ = new GalraRo.Integracao.Fenix.InvokeContext(orcamento))
            {
                dynamic item = new object();
                item = _.Read(i=> i.Obter(itemOrcamento.Index), i=> i.oItens);
                
                _.CallWithouException(i=> i.DefinirDescricaoTemporaria(descricao), i=> item.oProduto);
                
                // Copies the description onto the local item after the remote call, so both hold
                // the same text.
                itemOrcamento.DescricaoProduto = descricao;
            }
        }
        
        public void DefinirDespesasInclusas(Orcamento orcamento, double valorDespesasInclusas)
        {
            using(var _ = new GalraRo.Integracao.Fenix.InvokeContext(orcamento))
            {
                // Sets the quote-level included-expenses amount with no nested target, then totals
                // are recalculated.
                _.CallWithouException(i=> i.nValorDespesasInclusas = valorDespesasInclusas, null);
                
                AtualizarTotaisOrcamento(orcamento);
            }
        }
        
        public void DefinirDespesasInclusasItemOrcamento(Orcamento orcamento, ItemOrcamento itemOrcamento, bool despesasInclusas)
        {
            using(var _ = new GalraRo.Integracao.Fenix.InvokeContext(orcamento))
            {
                dynamic item = new object();
                item = _.Read(i=> i.Obter(itemOrcamento.Index), i=> i.oItens);
                
                // The flag is set on the item entry itself, not on its product.
                _.CallWithouException(i=> i.lRatearOutrasDespesas = despesasInclusas, i=> item);
                
                AtualizarTotaisOrcamento(orcamento);
            }
        }
        
        public void DefinirDocumentoEntrada(Orcamento orcamento, int? codigoDocumentoEntrada)
        {
            using(var _ = new GalraRo.Integracao.Fenix.InvokeContext(orcamento))
            {
                // A null code is sent as 0, so null gives DefinirValor(0).
                _.Call(i=> i.DefinirValor(codigoDocumentoEntrada??0), i=> i.oParcelamento.oControlePlanodePagamento.oTipoDeDocumentoEntrada, true, false, null, true);
                
                // Reads Parcelamento back from the repository after the change, so the local quote
                // does not keep its earlier installment data.
                orcamento.Parcelamento = GalraRo.Spring.Data.DomainBase<Entidades.Venda.Orcamento.Orcamento, GalraRo.Repositorios.Venda.Orcamento.IOrcamentoRepository, GalraRo.Regras.Venda.Orcamento.IOrcamentoRules>.Repository.ObterParcelamento(orcamento);
            }
        }
        
        public void DefinirEntregaPosteriorItemOrcamento(Orcamento orcamento, ItemOrcamento itemOrcamento, bool entregaPosterior)
        {
            using(var _ = new GalraRo.Integracao.Fenix.InvokeContext(orcamento))
            {
                dynamic item = new object();
                item = _.Read(i=> i.Obter(itemOrcamento.Index), i=> i.oItens);
                
                // The boolean is sent as a number: true becomes 1, false becomes 0.
                _.Call(i=> i.DefinirEntregaPosterior(entregaPosterior?1:0), i=> item, true, false, null, true);
                
                AtualizarTotaisOrcamento(orcamento);
            }
        }
        
        public void DefinirFilialRetiradaItemOrcamento(Orcamento orcamento, ItemOrcamento itemOrcamento, string codigoFilialRetirada)
        {
            using(var _ = new GalraRo.Integracao.Fenix.InvokeContext(orcamento))
            {
                dynamic item = new object();
                item = _.Read(i=> i.Obter(itemOrcamento.Index), i=> i.oItens);
                
                // The branch code is passed through as given, without any check.
                _.CallWithouException(i=> i.DefinirFilialRetirada(codigoFilialRetirada), i=> item);
                
                AtualizarTotaisOrcamento(orcamento);
            }
        }
    }
}
