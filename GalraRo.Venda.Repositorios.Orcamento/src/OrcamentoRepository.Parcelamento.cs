/*
 * Reads the sale area name, installment plan, installment list and document type of an Orcamento.
 * Each method opens its own InvokeContext on the given Orcamento, reads or executes through the
 * object that context exposes, and disposes the context before returning. No state is kept between
 * calls.
 */
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Venda.Orcamento;
using System.Collections.Generic;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        public string ObterNomeAreaVenda(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento, controlSerialization: true))
                return context.Read(i => i.ObterNomeAreaDeVenda());
        }

        /// <summary>
        /// The installment plan comes from the context's oParcelamento member, through Execute
        /// rather than Read.
        /// </summary>
        public Entidades.Financeiro.Parcelamento.Parcelamento ObterParcelamento(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento, controlSerialization: true))
                return context.Execute<Entidades.Financeiro.Parcelamento.Parcelamento>((o, c) => o.oParcelamento.ObterParcelamento(), true, true);
        }

        public IList<Parcela> ObterParcelas(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento, controlSerialization: true))
                return context.Execute<IList<Parcela>>((o, c) => o.oParcelamento.ObterParcelas(), true, true);
        }

        public TipoDocumento ObterTipoDocumento(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento, controlSerialization: true))
            {
                // A zero CodigoTipoDocumento means no document type, so the method returns null
                // before any read. The context is still created and disposed.
                if (orcamento.CodigoTipoDocumento == 0)
                    return null;

                // Code, type and name come from three separate Read calls on the same
                // oTipoDeDocumento.
                return new TipoDocumento
                {
                    Codigo = context.Read(i => i.oParcelamento.oTipoDeDocumento.ObterOID()),
                    Tipo = context.Read(i => i.oParcelamento.oTipoDeDocumento.ObterTipo()),
                    Descricao = context.Read(i => i.oParcelamento.oTipoDeDocumento.ObterNome())
                };
            }
        }
    }
}
