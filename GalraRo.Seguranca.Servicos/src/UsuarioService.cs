/*
 * Exposes authentication, token handling, per-user grid layouts, user listing and permission
 * checks, turning domain entities into contracts. Login runs through the user rules, then a
 * TokenUsuario is persisted; its hash later lets ValidarToken and ObterUsuarioPorToken rebuild a
 * credential, set it as the logged user, and only then read the user from the repository. Rules
 * and repositories are reached through the static DomainBase, DomainBaseNoRules and
 * DomainBaseRepository accessors rather than through fields, so the class holds no state of its
 * own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Remoting;
using GalraRo.Spring.Data;
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Core.Security.Credentials;
using GalraRo.Core.Security;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Regras.Seguranca;
using GalraRo.Entidades.Seguranca;
using GalraRo.Security;
using GalraRo.Seguranca.Contratos;
using GalraRo.Entidades.Empresa;
using GalraRo.Repositorios.Empresa;
using GalraRo.Empresa.Contratos;
using Spring.Transaction.Interceptor;

namespace GalraRo.Seguranca.Servicos
{
    /// <summary>
    /// Servico de gerenciamento de usuario
    /// </summary>
    public class UsuarioService : IUsuarioService
    {
        #region Métodos interface Autenticação
        
        /// <summary>
        /// Autentica o usuario e gera o token de autenticação se o usuário for inválido retorna nulo.
        /// </summary>
        /// <param name="usuario">Login do Usuario</param>
        /// <param name="senha">senha do Usuario</param>
        /// <returns>credencial de usuario</returns>
        public GalraRo.Core.Security.Credentials.UserCredential Autenticar(string usuario, string senha, string estacao, string ip)
        {
            // A refused login is not turned into null here: the rules throw a DomainLayerException
            // that reaches the caller, and null comes back only when no logged user could be read
            // after the session opened.
            var credential = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Rules.Autenticar(usuario, senha, estacao);

            if (credential == null) return null;

            // OidUsuario is read from the data bag the rules filled; the token stores the login,
            // password, ip and the management-system session id of this login.
            dynamic tokenHash = GerarToken(credential.Data.OidUsuario, usuario, senha, ip, credential.SessionId);

            // The null-conditional leaves Token null if GerarToken gives back null instead of
            // throwing.
            credential.Token = tokenHash?.Token;

            // CodigoFilial comes from the user's branch code set by the rules; an empty code skips
            // the configuration lookup entirely.
            if (!string.IsNullOrEmpty(credential.Data?.CodigoFilial))
            {
                // The cast reaches the generic Get of IRepositoryBase, keyed by the branch code
                // string rather than by an Oid.
                var configuracao = ((IRepositoryBase<GalraRo.Entidades.Empresa.ConfiguracaoFilial>)DomainBaseRepository<GalraRo.Entidades.Empresa.ConfiguracaoFilial, IConfiguracaoFilialRepository>.Repository).Get(credential.GetData<string>("CodigoFilial"));

                // A branch without configuration simply leaves the ConfiguracaoFilial key out of
                // the credential.
                if (configuracao != null)
                    credential.AddData("ConfiguracaoFilial", configuracao.Transform<ConfiguracaoFilialContract>());
            }

            return credential;
        }
        
        /// <summary>
        /// Autentica o usuario e gera o token caso autenticado retorna o token caso tenha algum erro também retorna esse erro.
        /// </summary>
        /// <param name="autenticar">Contrato de autenticação</param>
        /// <param name="ip">Ip da máquina</param>
        /// <returns>Token caso tenha se autenticado, ou o código de erro caso não possa ser autenticado, se o contrato de autenticar for null retorna exception</returns>
        public TokenUsuarioContract AutenticarGerarToken(AutenticarContract autenticar, string ip)
        {
            // Only a missing contract throws; every other failure is reported through the Erro
            // field of the returned contract.
            if (autenticar == null) throw new Exception("Contrato de autenticação não fornecido");

            Core.Security.Credentials.UserCredential credential = null;

            // The ip is passed as the station argument, so it becomes the credential's Estacao;
            // any exception from the rules, including a refused login, is swallowed so that it
            // ends in the same error contract below.
            try
            {
                credential = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Rules.Autenticar(autenticar.Usuario, autenticar.Senha, ip);
            }
            catch { }

            // A null credential, whether from a refused login or no logged user, yields a contract
            // carrying only Erro with a fixed message.
            dynamic tokenHash = credential != null ? GerarToken(credential.Data.OidUsuario, autenticar.Usuario, autenticar.Senha, ip, credential.SessionId) : new TokenUsuarioContract() { Erro = "Usuário ou senha inválidos" };

            return tokenHash;
        }

        /// <summary>
        /// Gerar um token de autenticação
        /// </summary>
        /// <param name="codigoUsuario">Código do usuário</param>
        /// <param name="ip">Ip da máquina</param>
        /// <returns>Token de autenticação do usuario</returns>
        public TokenUsuarioContract GerarToken(int codigoUsuario, string usuario, string senha, string ip, int sessaoAplicativo)
        {
            // The token is saved before it is transformed; ValidarToken and ObterUsuarioPorToken
            // later look tokens up by hash through the token repository.
            var token = new TokenUsuario(codigoUsuario, usuario, senha, ip, sessaoAplicativo);

            token.SaveOrUpdate();

            return token.Transform<TokenUsuarioContract>();
        }

        /// <summary>
        /// Faz o logoff do usuario, ele remove o registro da sua sessão aberta da base de dados.
        /// </summary>
        /// <param name="credential">Credential do usuario que vai ser deslogado</param>
        public void FazerLogoffUsuario(UserCredential credential)
        {
            // The rules end the management-system session and drop it from FenixSession;
            // TokenUsuario records created by GerarToken are not touched.
            DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Rules.FazerLogoffUsuario(credential);
        }

        #endregion

        #region Métodos da interface Usuario

        [Transaction(IsolationLevel.ReadUncommitted)]
        public GalraRo.Seguranca.Contratos.GridContract AtualizarGridUsuario(int codigoUsuario, string modulo, string nomeGrid, IList<ColunaGridContract> colunas)
        {
            // An unknown module and grid name pair gets a new Grid built in memory, so this method
            // never returns null for the grid.
            var grid = GalraRo.Spring.Data.DomainBaseRepository<GalraRo.Entidades.Seguranca.Grid, GalraRo.Repositorios.Seguranca.IGridRepository>.Repository.Obter(modulo, nomeGrid) ?? new GalraRo.Entidades.Seguranca.Grid(modulo, nomeGrid);

            // Grid-wide columns are updated before the user's own columns, and the user's columns
            // are read back only after both updates.
            grid.AtualizarColunas(colunas);

            grid.AtualizarColunasUsuario(codigoUsuario, colunas);

            IList<UsuarioColunaGrid> os = grid.ListarColunasUsuario(codigoUsuario);
            
            GridContract gridContract = grid.Transform<GridContract>();
            // With no user columns the contract keeps the grid's own columns from Transform;
            // otherwise they are replaced by the user's.
            if (os == null || !os.Any()) return gridContract;

            gridContract.Colunas = os.TransformList<ColunaGridContract>();

            return gridContract;
        }
        
        /// <summary>
        /// Listar todos os usuarios
        /// </summary>
        public PageMessage<UsuarioContract> Listar(string nome, int pagina, int tamanhoPagina)
        {
            var usuarios = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Listar(nome, pagina, tamanhoPagina);

            // A null page passes through as null instead of an empty page.
            return usuarios != null ? usuarios.Transform<PageMessage<UsuarioContract>>() : null;
        }

        /// <summary>
        /// Listar todos os usuarios que são grupos principais
        /// </summary>
        public IList<UsuarioContract> ListarGruposPrincipais()
        {
            var gruposPrincipais = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ListarGruposPrincipais();

            return gruposPrincipais != null ? gruposPrincipais.TransformList<UsuarioContract>() : null;
        }

        /// <summary>
        /// Lista os grupos de um determinado usuario
        /// </summary>
        /// <param name="codigoUsuario">Código do usuário</param>
        public IList<UsuarioContract> ListarGruposUsuario(int codigoUsuario) 
        {
            var usuario = GalraRo.Entidades.Seguranca.Usuario.Obter(codigoUsuario);

            var grupos = usuario.Grupos;

            // A user without a group list yields null, not an empty list.
            if (grupos == null) return null;
           
            return grupos.TransformList<UsuarioContract>();
        }

        [Transaction(ReadOnly = true)]
        public List<PermissaoContract> ListarPermissoes(string modulo, int codigoUsuario)
        {
            var funcionalidades = DomainBaseNoRules<Funcionalidade, IFuncionalidadeRepository>.Repository.ListarPorModulo(modulo);

            // A module with no functionalities returns null, not an empty list, and skips the user
            // lookup.
            if (funcionalidades == null || !funcionalidades.Any()) return null;

            var usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Obter(codigoUsuario);

            if (usuario == null) return null;

            List<PermissaoContract> permissoes = new List<PermissaoContract>();

            foreach (var funcionalidade in funcionalidades)
            {
                // Functionalities without registered actions contribute no permission entries.
                if (funcionalidade.AcoesCadastro == null || !funcionalidade.AcoesCadastro.Any()) continue;

                foreach (var acao in funcionalidade.AcoesCadastro)
                {
                    var permissao = acao.Transform<PermissaoContract>();

                    // Functionality data is copied from the loop only when the transformed action
                    // left the code at 0; an action whose transform already set, say, code 7 keeps
                    // it.
                    if (permissao.CodigoFuncionalidade == 0)
                    {
                        permissao.CodigoFuncionalidade = funcionalidade.Codigo;
                        permissao.DescricaoFuncionalidade = funcionalidade.Descricao;
                        permissao.SiglaFuncionalidade = funcionalidade.Sigla;
                    }

                    // The ancestor check is always on here, so a permission missing on the
                    // functionality is looked up on the ancestor group.
                    permissao.Permitido = usuario.VerificarPermissaoAcao(funcionalidade.Codigo, acao, true);

                    permissoes.Add(permissao);
                }
            }

            return permissoes;
        }

        /// <summary>
        /// Obtem o usuario autenticado.
        /// </summary>
        /// <returns>Credential do usuario autenticado.</returns>
        public UsuarioAutenticadoContract Obter()
        {
            // The no-argument Obter reads the session's current Usuario instance, so this returns
            // whoever is logged into the current session.
            return DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Obter().Transform<UsuarioAutenticadoContract>();
        }

        /// <summary>
        /// Obtem um usuario através do seu código.
        /// </summary>
        /// <param name="codigoUsuario">Código do usuario</param>
        /// <returns>Informações do usuario</returns>
        [Transaction(ReadOnly = true)]
        public UsuarioEdicaoContract ObterEdicao(int codigoUsuario)
        {
            // Despite its name this holds the Usuario entity read through the management system;
            // its Acoes drive the selection flags below.
            var usuarioContract = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Obter(codigoUsuario);

            if (usuarioContract == null) return null;

            var usuarioEdicao = usuarioContract.Transform<UsuarioEdicaoContract>();

            // Administrador comes from a separate Get by code boxed as object; when that entity is
            // missing the value left by Transform stands.
            var usuario = ((IRepositoryBase<Usuario>)DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository).Get((object)codigoUsuario);

            if (usuario != null)
                usuarioEdicao.Administrador = usuario.Administrador;

            var modulos = DomainBaseNoRules<GalraRo.Entidades.Seguranca.Modulo, IModuloRepository>.Repository.Listar();

            // An empty module list becomes null, and the method then returns before any action
            // flags are set.
            usuarioEdicao.Modulos = (modulos != null && modulos.Any()) ? modulos.TransformList<ModuloContract>() : null;

            if(usuarioEdicao.Modulos == null) return usuarioEdicao;

            foreach (var modulo in usuarioEdicao.Modulos)
            {
                foreach (var funcionalidade in modulo.Funcionalidades)
                {
                    foreach (var acao in funcionalidade.AcoesCadastro)
                    {
                        // Selecionado is true only when the user has an entry matching both the
                        // functionality code and the action code; for functionality 3 and action
                        // 5, an entry (3, 5) selects it.
                        acao.Selecionado = usuarioContract.Acoes != null && usuarioContract.Acoes.Any(a => a.Funcionalidade.Codigo == funcionalidade.Codigo && a.Acao.Codigo == acao.Codigo);

                        var acaoSelecionada = usuarioContract.Acoes != null ? usuarioContract.Acoes.FirstOrDefault(a => a.Funcionalidade.Codigo == funcionalidade.Codigo && a.Acao.Codigo == acao.Codigo) : null;

                        // Permitido is three-state: null when the user has no entry for the
                        // action, otherwise the entry's own true or false.
                        acao.Permitido = acaoSelecionada == null ? (bool?)null : acaoSelecionada.Permitido;
                    }
                }
            }

            return usuarioEdicao;
        }

        [Transaction(ReadOnly = true)]
        public GalraRo.Seguranca.Contratos.GridContract ObterGridUsuario(int codigoUsuario, string modulo, string nomeGrid)
        {
            var grid = GalraRo.Spring.Data.DomainBaseRepository<GalraRo.Entidades.Seguranca.Grid, GalraRo.Repositorios.Seguranca.IGridRepository>.Repository.Obter(modulo, nomeGrid);

            // Unlike AtualizarGridUsuario, a missing grid returns null and nothing is created.
            if (grid == null) return null;

            IList<UsuarioColunaGrid> os = grid.ListarColunasUsuario(codigoUsuario);

            GridContract gridContract = grid.Transform<GridContract>();

            if (os == null || !os.Any()) return gridContract;

            gridContract.Colunas = os.TransformList<ColunaGridContract>();

            return gridContract;
        }

        public UsuarioContract ObterUsuarioPorToken(string token)
        {
            if (string.IsNullOrEmpty(token)) return null;

            var tokenUsuario = DomainBaseRepository<TokenUsuario, ITokenUsuarioRepository>.Repository.ObterPorHash(token);

            // Validar receives the ip stored in the token itself, unlike ValidarToken, which
            // passes the caller's ip.
            if (tokenUsuario == null || !tokenUsuario.Validar(tokenUsuario.Token.Ip)) return null;

            // This credential carries only login, password, session id and Estacao; it has no Id
            // or company and branch data.
            var credential = new Core.Security.Credentials.UserCredential()
            {
                Login = tokenUsuario.Token.Usuario,
                Password = tokenUsuario.Token.Senha,
                SessionId = tokenUsuario.SessaoAplicativo
            };

            credential.AddData("Estacao", tokenUsuario.Token.Ip);

            // The credential is set as the logged user before the user lookup below runs.
            UsuarioLogado.SetCredential(credential);

            var usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Obter(tokenUsuario.CodigoUsuario);

            return usuario != null ? usuario.Transform<UsuarioContract>() : null;
        }

        /// <summary>
        /// Salva o usuario editado no banco de dados.
        /// </summary>
        /// <param name="usuarioContract">Contrato do usuario</param>
        /// <returns>Usuario com o possivelmente com o Oid setado.</returns>
        [Transaction]
        public UsuarioEdicaoContract Salvar(UsuarioEdicaoContract usuarioContract)
        {
            // Each Definir call returns the same user so the chain applies administrator,
            // password, permissions, main group and groups in that order before Salvar runs.
            var usuario = GalraRo.Entidades.Seguranca.Usuario.Obter(usuarioContract.Codigo);

            usuario.DefinirAdministrador(usuarioContract.Administrador).DefinirSenha(usuarioContract.Senha).DefinirPermissoes(usuarioContract.Modulos).DefinirGrupoPrincipal(usuarioContract.OidGrupoPrincipal).DefinirGrupos(usuarioContract.Grupos).Salvar();

            return usuario.Transform<UsuarioEdicaoContract>();
        }

        /// <summary>
        /// Verifica se o usuario tem permissao a um determinado recurso do modulo.
        /// </summary>
        /// <param name="codigoUsuario">Código do usuário</param>
        /// <param name="siglaFuncionalidade">Sigla da funcionalidade</param>
        /// <param name="siglaAcao">Sigla da acao</param>
        /// <param name="validarAncestral">Valida as permissões do grupo ancestral, caso não seja localizada a permissão na funcionalidade atual</param>
        [Transaction(ReadOnly = true)]
        public bool? UsuarioPermitidoFuncionalidadeAcao(int codigoUsuario, string siglaFuncionalidade, string siglaAcao, bool validarAncestral = true)
        {
            var usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Obter(codigoUsuario);

            // A user not found gives false; a null result can only come from
            // VerificarPermissaoAcao.
            if (usuario == null) return false;

            return usuario.VerificarPermissaoAcao(siglaFuncionalidade, siglaAcao, validarAncestral);
        }

        public bool ValidarSenhaUsuario(string login, string senha)
        {
            // The rules validate against the current session when one exists, otherwise against a
            // new context.
            return DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Rules.ValidarSenha(login, senha);
        }

        [Transaction(ReadOnly = true)]
        public GalraRo.Core.Security.Credentials.UserCredential ValidarToken (string token, string ip)
        {
            if (string.IsNullOrEmpty(token)) return null;

            var tokenUsuario = DomainBaseRepository<GalraRo.Entidades.Seguranca.TokenUsuario, GalraRo.Repositorios.Seguranca.ITokenUsuarioRepository>.Repository.ObterPorHash(token);

            // Same lookup as ObterUsuarioPorToken, but the token is validated against the caller's
            // ip.
            if (tokenUsuario == null || !tokenUsuario.Validar(ip)) return null;

            var credencial = new GalraRo.Core.Security.Credentials.UserCredential()
            {
                Login = tokenUsuario.Token.Usuario,
                Password = tokenUsuario.Token.Senha,
                SessionId = tokenUsuario.SessaoAplicativo
            };

            credencial.AddData("Estacao", tokenUsuario.Token.Ip);

            // The credential is registered before the lookup, and the later additions below change
            // that same object.
            GalraRo.Security.UsuarioLogado.SetCredential(credencial);

            var usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Obter(tokenUsuario.CodigoUsuario);

            if (usuario == null) return null;

            // Id and Name are filled only once the user is found; a missing user returns null even
            // though the credential was already set.
            credencial.Id = usuario.Codigo;

            credencial.Name = usuario.Nome;

            // These keys mirror part of what Autenticar stores; NomeEmpresa, CodigoEmpresa,
            // Administrador, Token and ConfiguracaoFilial are not added here.
            credencial.AddData("OidUsuario", usuario.Codigo);
            credencial.AddData("OidEmpresa", usuario.Empresa.Oid);
            credencial.AddData("OidFilial", usuario.Filial.Oid);
            credencial.AddData("CodigoFilial", usuario.Filial.Codigo);
            credencial.AddData("Filial", usuario.Filial.Nome);
            credencial.AddData("Estacao", tokenUsuario.Token.Ip);

            return credencial;
        }
        #endregion
    }
}
