using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Orcamento.Dominio.Entidades;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    /// <summary>
    /// Configuração (cor e logo) da filial, pelo código da filial (GalraRo.Orcamento.Dominio.Repositorio.NH ConfiguracaoFilialRepository).
    /// </summary>
    [ObjectMap("ConfiguracaoFilialRepository")]
    public interface IConfiguracaoFilialRepository : IRepositoryBase<ConfiguracaoFilial>
    {
    }
}
