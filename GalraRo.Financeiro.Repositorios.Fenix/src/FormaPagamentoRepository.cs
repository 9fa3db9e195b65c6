/*
 * Loads payment forms through a Fenix invoke context and finds one by code by filtering the full
 * list in memory.
 */
using GalraRo.Data.Pagging;
using GalraRo.Dominio;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Financeiro;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Financeiro.Repositorios
{
    public class FormaPagamentoRepository : RepositoryBase, IFormaPagamentoRepository
    {
        private const string FormaDePagamentoClasse = "FormaDePagamento";

        public IList<FormaPagamento> Listar()
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(true), FormaDePagamentoClasse, false))
            {
                // BuscarLista is bound at run time through dynamic, so a missing method fails only
                // when called.
                var page = context.List<FormaPagamento>((o, c) => { dynamic app = o; return app.BuscarLista(); }, 0, 0, true);
                // Gives null, not an empty list, when the page or its entities are null.
                return page?.Entities?.ToList();
            }
        }

        public FormaPagamento Obter(int codigo)
        {
            var lista = this.Listar();
            // Fetches the whole list on each call; yields null when nothing matches and the first
            // match on duplicate codes.
            return lista?.Where(i => i.Codigo == codigo).FirstOrDefault();
        }
    }
}
