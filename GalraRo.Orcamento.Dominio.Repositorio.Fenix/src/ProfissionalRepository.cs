/*
 * Returns one page of professionals by opening a context on the current Fenix session under the
 * list class name and passing the name filter to its list call.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Data.Pagging;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public class ProfissionalRepository : RepositoryBase, IProfissionalRepository
    {
        private const string ProfissionalClasse = "Profissional";
        private const string ProfissionalListaClasse = "ProfissionalLista";

        public PageMessage<Profissional> Listar(FiltrosListarProfissionaisContract filtros)
        {
            using (var c = new InvokeContext(FenixSession.GetCurrent(), ProfissionalListaClasse, false))
            {
                // Page size and page number come straight from the filter contract, and the page
                // is read while the context is still open.
                return c.List<Profissional>((o, ctx) => o.ObterListaDeProfissionais(filtros.Nome), filtros.TamanhoPagina, filtros.NumeroPagina, true);
            }
        }
    }
}
