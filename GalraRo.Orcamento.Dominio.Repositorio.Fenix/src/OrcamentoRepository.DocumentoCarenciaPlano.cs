/*
 * Reads payment-plan data for an orcamento through the Fenix integration. Both methods open an
 * InvokeContext on the orcamento and reach the plan through the dynamic chain
 * oParcelamento.oControlePlanodePagamento. One builds a document record from the plan's document
 * type, and the other lists the plan's installment grace entries filtered by installment code.
 */
using Microsoft.CSharp.RuntimeBinder;
using GalraRo.Comum;
using GalraRo.Data;
using GalraRo.Integracao.Fenix;
using GalraRo.Security;
using GalraRo.Dominio;
using GalraRo.Orcamento.Comum;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        #region Métodos Públicos

        public DocumentoPlanoPagamento ObterDocumentoPlanoPagamento(Entidades.Orcamento.Orcamento orcamento)
        {
            using (InvokeContext Contexto = new InvokeContext(orcamento, true))
            {
                // Codigo comes from ObterOID and Nome from ObterNome, each read separately through
                // the same context.
                var oDocumento = new DocumentoPlanoPagamento()
                {
                    Codigo = Contexto.Read(i => i.oParcelamento.oControlePlanodePagamento.oTipoDeDocumento.ObterOID()),
                    Nome = Contexto.Read(i => i.oParcelamento.oControlePlanodePagamento.oTipoDeDocumento.ObterNome())
                };

                return oDocumento;
            }
        }

        public IList<Entidades.CarenciaParcelaPlanoPagamento> ListarCarenciasParcelaPlanoPagamento(Entidades.Orcamento.Orcamento orcamento, Int32 codigoParcela)
        {
            using (InvokeContext Contexto = new InvokeContext(orcamento, true))
            {
                Func<dynamic, FenixContext, string> Filter = new Func<dynamic, FenixContext, string>((o, c) =>
                {               
                    // Clearing first stops any filter already set on the passed object from also
                    // narrowing this search.
                    o.LimparFiltro();

                    o.AdicionarFiltro(o.oEnum.ENum_ParcelaPlano(), codigoParcela);    // Filtro do Parcelamento do Orcamento
                    
                    return o.BuscarLista();
                });

                // The filter runs on the plan's oCarenciaParcela object, and its results are
                // mapped to CarenciaParcelaPlanoPagamento entities.
                var Lista = Contexto.List<Entidades.CarenciaParcelaPlanoPagamento>(Filter, ((dynamic)orcamento.DynamicInstance).oParcelamento.oControlePlanodePagamento.oCarenciaParcela);

                // A null result from List gives null rather than an empty list, so callers must
                // handle both.
                return Lista != null ? Lista.Entities.ToList() : null;
            }
        }
        #endregion
    }
}
