/*
 * Pages professionals filtered by name. It opens an InvokeContext on the current Fenix session
 * with the ProfissionalLista class name rather than on an entity instance.
 */
using GalraRo.Comum;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Venda.Orcamento;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public class ProfissionalRepository : RepositoryBase, IProfissionalRepository
    {
        private const string ProfissionalClasse = "Profissional";
        private const string ProfissionalListaClasse = "ProfissionalLista";

        public PageMessage<Entidades.Venda.Orcamento.Profissional> Listar(FiltrosListarProfissionaisContract filtros)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(true), ProfissionalListaClasse, false))
            {
                // Only the name filter reaches the remote call, while page size and page number
                // are handed to context.List.
                return context.List<Entidades.Venda.Orcamento.Profissional>((o, c) => o.ObterListaDeProfissionais(filtros.Nome),
                                                       filtros.TamanhoPagina,
                                                       filtros.NumeroPagina,
                                                       true);
            }
        }
    }
}
