/*
 * Repository for EnderecoPessoa with only the behaviour inherited from RepositoryBase.
 */
using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Repositorios.Comum;

namespace GalraRo.Dominio.Repositorios
{
    public class EnderecoPessoaRepository : RepositoryBase<EnderecoPessoa>, IEnderecoPessoaRepository
    {
    }
}
