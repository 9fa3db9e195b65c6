/*
 * Static lookup of a named parameter value through the parameter repository.
 */
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;

namespace GalraRo.Dominio.Entidades
{
    public class Parametro :
        DomainBase<Parametro, IParametroRepository, IParametroRules>
    {
        #region Methods
        public static string Obter(string nome)
        {
            // Always passes true as the cache flag, unlike ComumService.ObterParametro, which lets
            // the caller choose.
            return DomainBase<Parametro, IParametroRepository, IParametroRules>.Repository.ObterParametro(nome, true);
        }
        #endregion Methods
    }
}
