/*
 * Lists payment forms by opening a Fenix invoke context on the current session for the
 * "FormaDePagamento" class and copying the returned entities into a new list, with no result
 * caching.
 */
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Repositorios;
using GalraRo.Integracao.Fenix;
using GalraRo.Data.Pagging;

using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Dominio.Repositorio.Fenix
{
    public class FormaPagamentoRepository : RepositoryBase, IFormaPagamentoRepository
    {
        private const string FormaDePagamentoClasse = "FormaDePagamento";

        public IList<FormaPagamento> Listar()
        {
            using (var ctx = new InvokeContext(FenixSession.GetCurrent(), FormaDePagamentoClasse))
            {
                var ctxResult = ctx.List<FormaPagamento>((o, c) => o.BuscarLista());
                // Returns null when either the context result or its Entities is null, so callers
                // must handle null as well as an empty list.
                return ctxResult?.Entities?.ToList();
            }
        }
    }
}
