/*
 * Reads the logged-in user and per-company parameter values from the current Fenix session,
 * reaching the session objects by class name through late-bound dynamic calls. Each call fetches
 * the session context again, so no state is kept between calls. Any non-empty log text reported by
 * a session object is thrown as a DomainLayerException instead of returning a result.
 */
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Enum;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    /// <summary>
    /// Reads user identity and configuration values from the current host session. It is also
    /// GalraRo.Dominio.Repositorio.Fenix's UsuarioRepository, since both generations name the Spring object "UsuarioRepository"
    /// (GalraRo.Dominio.Repositorio.Fenix ProdutoRepository reads the logged-in user through the GalraRo interface).
    /// </summary>
    public class UsuarioRepository : GalraRo.Dominio.Repositorio.Fenix.UsuarioRepository, IUsuarioRepository
    {
         
        /// <summary>
        /// These are the class names passed to ObterInstancia, and the members used on each
        /// returned dynamic object are only resolved at run time.
        /// </summary>
        private const string UsuarioClasse = "Usuario";
        private const string ParametroClasse = "ParametroFenix";

        /// <summary>
        /// Because this hides the base Obter with new, a caller holding a base-class reference runs
        /// the base version. The user is rejected before any field is mapped when the session has
        /// log text.
        /// </summary>
        public new Usuario Obter()
        {
            FenixContext fenixContext = FenixSession.GetCurrent();
            dynamic usuarioSessao = fenixContext.ObterInstancia(UsuarioClasse);

            if (!string.IsNullOrEmpty(usuarioSessao.LogUsuario))
                throw new GalraRo.Core.Exceptions.DomainLayerException(usuarioSessao.LogUsuario);

            Usuario usuario = new Usuario()
            {
                Codigo = usuarioSessao.OIDUsuario,
                OidFilial = usuarioSessao.OIDFilial,
                OidEmpresa = usuarioSessao.OIDEmpresa,
                CodigoFilial = usuarioSessao.ObterIDFilialUsuario(),
                Filial = usuarioSessao.ObterNomeFilialUsuario(),
                Nome = usuarioSessao.cNome
            };


            return usuario;
        }

        public string ObterParametro(Enums.Parametros nomeInterno)
        {
            FenixContext fenixContext = FenixSession.GetCurrent();
            dynamic usuarioSessao = fenixContext.ObterInstancia(UsuarioClasse);
            dynamic parametrosSessao = fenixContext.ObterInstancia(ParametroClasse);

            // This is the scope key for the lookup. The five company-level parameters use the
            // company OID and TipoParceiro uses the branch OID. Any other parameter keeps 0, since
            // the switch has no default.
            int oidEmpresa = 0;
            switch (nomeInterno)
            {
                case Enums.Parametros.SistemaOrigem:
                case Enums.Parametros.CodigoReferencia:
                case Enums.Parametros.ModeloPrint:
                case Enums.Parametros.UrlFormulario:
                case Enums.Parametros.EnderecoLogo:
                    oidEmpresa = usuarioSessao.OIDEmpresa;
                    break;
                case Enums.Parametros.TipoParceiro:
                    oidEmpresa = usuarioSessao.OIDFilial;
                    break;
             
            }

            // The enum member name is the lookup key, so TipoParceiro asks for "TipoParceiro" with
            // the user's OIDFilial. The log fields are read after this call, and LogUsuario wins
            // over Log when both are set.
            string parametro = parametrosSessao.ObterParametro(nomeInterno.ToString(), oidEmpresa);

            //Testa se esse Parâmetro realmente existe no sistema, caso contrário não prossegue com a operação.
            if (!string.IsNullOrEmpty(parametrosSessao.LogUsuario))
                throw new GalraRo.Core.Exceptions.DomainLayerException(parametrosSessao.LogUsuario);
            else if (!string.IsNullOrEmpty(parametrosSessao.Log))
                throw new GalraRo.Core.Exceptions.DomainLayerException(parametrosSessao.Log);

            return parametro;
        }
    }
}
