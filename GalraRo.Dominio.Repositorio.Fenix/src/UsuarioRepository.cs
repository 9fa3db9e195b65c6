/*
 * Maps users from the dynamic Fenix integration into Usuario entities. Each method opens an
 * InvokeContext on the current FenixSession, built from a class name or an existing instance. It
 * then reads members off that dynamic object into a Usuario. Obter and ObterUsuarioLogado share
 * ObterUsuario for the mapping. The list methods hand InvokeContext.List a lambda that sets
 * filters on the query object and calls Consultar.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Repositorios;
using GalraRo.Integracao.Fenix;
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using System.Linq;

namespace GalraRo.Dominio.Repositorio.Fenix
{
    public class UsuarioRepository : RepositoryBase, IUsuarioRepository
    {
        /// <summary>
        /// Class names passed to InvokeContext so it creates an instance of that integration class,
        /// instead of wrapping an object already in hand.
        /// </summary>
        private const string UsuarioClasse = "Usuario";
        private const string ConsultarUsuarioClasse = "ctrClassConsultaUsuario";

        /// <summary>
        /// Obtem os dados do usuario a partir de uma instancia dinamica 
        /// </summary>
        /// <param name="dynamicInstance"></param>
        /// <returns></returns>
        private Usuario ObterUsuario(dynamic dynamicInstance)
        {
            // Opens its own context over the given dynamic object, so callers may still have an
            // outer context open. It reads FiliaisAutorizadas but not OidGrupoPrincipal, the
            // reverse of Obter(int) and ObterUsuarioAutenticado.
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(), dynamicInstance))
            {
                return new Usuario
                {
                    Codigo = context.Read(i => i.OIDUsuario),
                    OidFilial = context.Read(i => i.OIDFilial),
                    OidEmpresa = context.Read(i => i.OIDEmpresa),
                    CodigoFilial = context.Read(i => i.ObterIDFilialUsuario()),
                    Filial = context.Read(i => i.ObterNomeFilialUsuario()),
                    Nome = context.Read(i => i.cNome),
                    FiliaisAutorizadas = context.Read(i => i.cOidFiliaisAutorizadas)
                };
            }
        }

        /// <summary>
        /// Obtem os dados do usuario atualmente logado
        /// </summary>
        /// <returns></returns>
        public Usuario Obter()
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(), UsuarioClasse))
            {
                // Runs before any member is read, so a user message already raised on the new
                // instance surfaces here rather than after mapping.
                context.ThrowUserMessageIfExists();

                return ObterUsuario(context.DynamicInstance);
            }
        }

        /// <summary>
        /// Obtem o usuário que está logado no contexto atual
        /// </summary>
        /// <returns></returns>
        public Usuario ObterUsuarioLogado()
        {
            FenixContext fenixContext = FenixSession.GetCurrent();

            using (InvokeContext context = new InvokeContext(fenixContext, fenixContext.SistemaFenixInstance))
            {
                // The user object comes from a call on the system instance, not from creating a
                // Usuario class instance as Obter() does.
                var obj = context.Call((i) => i.ObterObjetoUsuario());
                return ObterUsuario(obj);
            }
        }

        /// <summary>
        /// Pesquisa de Usuarios
        /// </summary>
        /// <param name="nome"></param>
        /// <param name="pagina"></param>
        /// <param name="tamanhoPagina"></param>
        /// <returns></returns>
        public PageMessage<Usuario> Listar(string nome, int pagina, int tamanhoPagina)
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(), ConsultarUsuarioClasse))
            {
                // List takes the page size before the page number, the reverse of this method's
                // parameter order.
                return context.List<Usuario>((o, c) =>
                {
                    // With a null or empty name no filter is set, so Consultar returns the
                    // unfiltered query.
                    if (!String.IsNullOrEmpty(nome))
                    {
                        o.cFiltroUsuario = nome;
                    }

                    return o.Consultar();
                }, tamanhoPagina, pagina);
            }
        }

        /// <summary>
        /// Obtem os dados do usuario a partir do codigo
        /// </summary>
        /// <param name="codigo"></param>
        /// <returns></returns>
        public Usuario Obter(int codigo)
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(), UsuarioClasse))
            {
                // Definir must run first. The reads below take their values from whatever user it
                // loads for the given code.
                context.Call(i => i.Definir(codigo));

                // Unlike ObterUsuario, the dynamic instance is also handed to the Usuario
                // constructor.
                return new Usuario(context.DynamicInstance)
                {
                    Codigo = context.Read(i => i.OIDUsuario),
                    OidFilial = context.Read(i => i.OIDFilial),
                    OidEmpresa = context.Read(i => i.OIDEmpresa),
                    CodigoFilial = context.Read(i => i.ObterIDFilialUsuario()),
                    Filial = context.Read(i => i.ObterNomeFilialUsuario()),
                    Nome = context.Read(i => i.cNome),
                    OidGrupoPrincipal = context.Read(i => i.ObterGrupoPrincipal()),
                };
            }
        }

        public IList<Usuario> ListarGrupos(Usuario usuario)
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(), ConsultarUsuarioClasse))
            {
                PageMessage<Usuario> page = context.List<Usuario>((o, c) =>
                {
                    // The user's Codigo is used as a group filter, so a null usuario throws inside
                    // the lambda.
                    o.nFiltroOIDGrupo = usuario.Codigo;

                    return o.Consultar();
                }, 0, 0, false);

                // Returns null, not an empty list, when List yields no page or the page has no
                // Entities.
                return page?.Entities?.ToList();
            }
        }

        /// <summary>
        /// Lista o código e o nome de todos os usuários que são grupo principal
        /// </summary>
        /// <returns></returns>
        public IList<Usuario> ListarGruposPrincipais()
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(), ConsultarUsuarioClasse))
            {
                PageMessage<Usuario> page = context.List<Usuario>((o, c) =>
                {
                    // Sets the user filter to 1 and calls Consultar, with the same 0, 0, false
                    // arguments to List as ListarGrupos.
                    o.nFiltroOIDUsuario = 1;

                    return o.Consultar();
                }, 0, 0, false);

                return page?.Entities?.ToList();
            }
        }

        /// <summary>
        /// Obtem os dados do usuario atualmente logado
        /// </summary>
        /// <returns></returns>
        public Usuario ObterUsuarioAutenticado()
        {
            FenixContext fenixContext = FenixSession.GetCurrent();

            if (fenixContext == null)
                return null;

            dynamic obj = fenixContext.ObterUsuarioLogado();

            // Both a null and a DBNull result mean there is no logged-in user, so null is returned
            // rather than mapping an empty object.
            if (obj == null || obj is DBNull)
                return null;

            Usuario usuario = new Usuario(obj);

            // The context wraps the Usuario itself, and its fields are filled in place on the
            // object that was already created.
            using (InvokeContext context = new InvokeContext(usuario))
            {
                usuario.Codigo = context.Read(i => i.OIDUsuario);
                usuario.OidFilial = context.Read(i => i.OIDFilial);
                usuario.OidEmpresa = context.Read(i => i.OIDEmpresa);
                usuario.CodigoFilial = context.Read(i => i.ObterIDFilialUsuario());
                usuario.Filial = context.Read(i => i.ObterNomeFilialUsuario());
                usuario.Nome = context.Read(i => i.cNome);
                usuario.OidGrupoPrincipal = context.Read(i => i.ObterGrupoPrincipal());
            }

            return usuario;
        }

    }
}
