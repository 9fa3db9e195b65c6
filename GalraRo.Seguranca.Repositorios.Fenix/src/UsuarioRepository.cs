using GalraRo.Data.Pagging;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Seguranca;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Spring.Data.NHibernate;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Seguranca.Repositorios
{
    /// <summary>
    /// Repository that reads users through the management system's automation classes rather than
    /// NHibernate queries; every method opens its own invoke context on the current session.
    /// </summary>
    public class UsuarioRepository : RepositoryBase<Usuario>, IUsuarioRepository
    {
        /// <summary>
        /// Automation class names handed to InvokeContext; they must match the names the external
        /// system exposes.
        /// </summary>
        private const string UsuarioClasse = "Usuario";
        private const string ConsultarUsuarioClasse = "ctrClassConsultaUsuario";

        public PageMessage<Usuario> Listar(string nome, int pagina, int tamanhoPagina)
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(true), ConsultarUsuarioClasse, false))
            {
                return context.List<Usuario>(delegate (dynamic o, FenixContext c)
                {
                    // A null or empty name leaves the filter unset, so the query returns every
                    // user, paged.
                    if (!string.IsNullOrEmpty(nome))
                        o.cFiltroUsuario = nome;

                    return o.Consultar();
                }, tamanhoPagina, pagina, true);
            }
        }

        public IList<Usuario> ListarGrupos(Usuario usuario)
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(true), ConsultarUsuarioClasse, false))
            {
                var page = context.List<Usuario>(delegate (dynamic o, FenixContext c)
                {
                    // Groups are filtered by the user's code, so Codigo must be set on the
                    // argument before calling.
                    o.nFiltroOIDGrupo = usuario.Codigo;
                    return o.Consultar();
                }, 0, 0, false);

                // Returns null rather than an empty list when no page or entities come back, so
                // callers must check for null.
                return page?.Entities?.ToList();
            }
        }

        public IList<Usuario> ListarGruposPrincipais()
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(true), ConsultarUsuarioClasse, false))
            {
                var page = context.List<Usuario>(delegate (dynamic o, FenixContext c)
                {
                    // Fixed filter value of 1 rather than a parameter.
                    o.nFiltroOIDUsuario = 1;
                    return o.Consultar();
                }, 0, 0, false);

                return page?.Entities?.ToList();
            }
        }

        public Usuario Obter()
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(true), UsuarioClasse, false))
            {
                return ObterUsuario(context.DynamicInstance);
            }
        }

        public Usuario Obter(int codigo)
        {
            // Obtém o contexto atual da classe de serviço
            InvokeContext context = new InvokeContext(FenixSession.GetCurrent(false), UsuarioClasse, false);

            // Definir must run before any Read below, since the reads come from the instance it
            // positions on the given code.
            context.Call(d =>
            {
                // Define qual é o código do tipo do registro a ser alterado
                return d.Definir(codigo);
            },
            // Informa para criar a instância caso ela ainda não exista
            true,
            // Essa chamada não depende de comunicação com o servidor
            false,
            null,
            true);

            // Cria um novo objeto tipado para ser devolvido pelo processo
            Usuario usuario = new Usuario(context.DynamicInstance);

            // Atribui as propriedades do novo objeto a partir dos valores
            // retornados da instância que atualmente está sendo gerenciada
            usuario.Codigo = context.Read(d => d.OIDUsuario);
            usuario.Nome = context.Read(d => d.cNome);
            // Only this overload fills OidGrupoPrincipal; the no-argument Obter fills
            // FiliaisAutorizadas instead.
            usuario.OidGrupoPrincipal = context.Read(d => d.ObterGrupoPrincipal());
            usuario.Empresa = new Entidades.Empresa.Empresa()
            {
                Codigo = context.Read(d => d.CodigoEmpresa),
                Oid = context.Read(d => d.OIDEmpresa),
                Nome = context.Read(d => d.NomeEmpresa)
            };

            usuario.Filial = new Filial()
            {
                Codigo = context.Read(d => d.ObterIDFilialUsuario()),
                Oid = context.Read(d => d.ObterOIDFilialUsuario()),
                Nome = context.Read(d => d.ObterNomeFilialUsuario())
            };

            return usuario;
        }

        public Usuario ObterUsuarioLogado()
        {
            FenixContext context = FenixSession.GetCurrent(true);

            // With no current session the method returns null instead of throwing.
            if (context != null)
            {
                // Runs on the system instance of the session rather than on a named class; it
                // answers the session's "Usuario" object, read as Obter() reads it.
                using (InvokeContext invoker = new InvokeContext(context, context.SistemaFenixInstance))
                    return ObterUsuario(invoker.Call(o => o.ObterObjetoUsuario(), true));
            }

            return null;
        }

        /// <summary>
        /// Shared by Obter(); reads from an instance already created by the caller's context,
        /// wrapped in a second context on the same session.
        /// </summary>
        private Usuario ObterUsuario(dynamic dynamicInstance)
        {
            // Obtém o contexto atual da classe de serviço
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(true), dynamicInstance))
            {
                // Cria um novo objeto tipado para ser devolvido pelo processo
                Usuario usuario = new Usuario();

                // Atribui as propriedades do novo objeto a partir dos valores
                // retornados da instância que atualmente está sendo gerenciada
                usuario.Codigo = context.Read(d => d.OIDUsuario);
                usuario.Nome = context.Read(d => d.cNome);
                // Filled only on this path; users from Obter(int) leave FiliaisAutorizadas unset.
                usuario.FiliaisAutorizadas = context.Read(d => d.cOidFiliaisAutorizadas);
                usuario.Empresa = new Entidades.Empresa.Empresa()
                {
                    Codigo = context.Read(d => d.CodigoEmpresa),
                    Oid = context.Read(d => d.OIDEmpresa),
                    Nome = context.Read(d => d.NomeEmpresa)
                };

                usuario.Filial = new Filial()
                {
                    Codigo = context.Read(d => d.ObterIDFilialUsuario()),
                    Oid = context.Read(d => d.ObterOIDFilialUsuario()),
                    Nome = context.Read(d => d.ObterNomeFilialUsuario())
                };

                return usuario;
            }
        }
    }
}
