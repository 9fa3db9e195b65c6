/*
 * Reads an orcamento's document type and payment plans. Each method opens its own InvokeContext on
 * the orcamento, which the using disposes on every return path. ObterTipoDocumento builds its
 * result from three context.Read calls, and ListarPlanosPagamento passes a delegate and a dynamic
 * target to context.List.
 */
using System;
using System.Collections.Generic;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        #region IOrcamentoRepository Members

        #region TipoDocumento

        public GalraRo.Dominio.Entidades.TipoDocumento ObterTipoDocumento(Dominio.Entidades.Orcamento.Orcamento orcamento)
        {
            using(InvokeContext context = new InvokeContext(orcamento, true))
            {
                // A zero code returns null before any Read call is made.
                if (orcamento.CodigoTipoDocumento == 0)
                    return null;

                // The direct casts require Read to yield ints for Codigo and Tipo and a string for
                // Descricao; any other type throws.
                return new GalraRo.Dominio.Entidades.TipoDocumento()
                {
                    Codigo = (int)context.Read(i => i.oParcelamento.oTipoDeDocumento.ObterOID()),
                    Tipo = (int)context.Read(i => i.oParcelamento.oTipoDeDocumento.ObterTipo()),
                    Descricao = (string)context.Read(i => i.oParcelamento.oTipoDeDocumento.ObterNome())
                };
            }
        }

        #endregion

        #region PlanoPagamento

        public IList<PlanoPagamento> ListarPlanosPagamento(Dominio.Entidades.Orcamento.Orcamento orcamento)
        {
            // The ?. yields null instead of throwing when context.List returns null.
            using (InvokeContext context = new InvokeContext(orcamento, true))
                return context.List<PlanoPagamento>
                    ((Func<dynamic, FenixContext, string>)delegate(dynamic i, FenixContext c) 
                        {
                            // The result of BuscarLista is cast to string and handed back to
                            // context.List for the plan object passed below.
                            return (string)i.BuscarLista();
                        },
                    context.DynamicInstance.oParcelamento.oControlePlanodePagamento.oPlanoDePagamento)?.Entities;
        }

        #endregion
                
        #endregion
    }
}
