using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Venda.Orcamento;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
    }
}
