/*
 * Authenticates users, issues and checks stored tokens, loads and saves users with their groups
 * and action permissions, and reads or updates each user's grid column choices. Every method
 * reaches data through the static DomainBase, DomainBaseRepository and DomainBaseNoRules accessors
 * and maps entities to contracts with TransformHelper. The two token methods set the logged-in
 * credential through UsuarioLogado before loading the user record. The edit and permission methods
 * combine the full module or feature list with the user's own action records to mark each action
 * as selected or permitted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using GalraRo.Comum.Contratos;
using GalraRo.Comum.Contratos.Seguranca;
using GalraRo.Core;
using GalraRo.Core.Security;
using GalraRo.Core.Security.Credentials;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Entidades.Seguranca;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Dominio.Repositorios.Seguranca;
using GalraRo.Seguranca.Comum.Contratos;
using GalraRo.Seguranca.Dominio.Entidades;
using GalraRo.Seguranca.Dominio.Repositorios;
using GalraRo.Seguranca.Servicos.Spec;
using GalraRo.Security;
using GalraRo.Spring.Data;
using GalraRo.Data.Pagging;
using Spring.Transaction.Interceptor;

namespace GalraRo.Seguranca.Dominio.Servicos
{
    public class UsuarioService : IUsuarioService
    {
        #region Metodos de instancia

        /// <summary>
        /// Authentication is left to the user rules; the credential they return is wrapped
        /// unchanged, and any exception they throw reaches the caller.
        /// </summary>
        public AutenticacaoContract Autenticar(string usuario, string senha, string estacao)
        {
            var credential = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Rules.Autenticar(usuario, senha, estacao);
            return new AutenticacaoContract {Credential = credential};
        }

        public TokenUsuarioContract AutenticarGerarToken(string usuario, string senha, string ip)
        {
            UserCredential credential = null;
            // Any exception from the rules is caught and dropped, so a thrown error and a refused
            // login both end in the same Erro contract instead of a fault.
            try
            {
                credential = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Rules.Autenticar(usuario, senha, ip);
            }
            catch (Exception ex)
            {
            }
            if (credential == null)
                return new TokenUsuarioContract { Erro = "Falha na autenticação do usuário." };

            // A token is built only for a non-null credential, from the user's oid, the login, the
            // password and the ip given here, and it is stored before being mapped to the returned
            // contract.
            var token = new TokenUsuario(credential.OidUsuario, usuario, senha, ip);
            token.SaveOrUpdate();

            return TransformHelper.Transform<TokenUsuarioContract>(token);
        }

        /// <summary>
        /// Returns null for an empty token, an unknown hash, a token whose Validar rejects this ip,
        /// or a token whose user is not found; otherwise it builds a full credential from the user
        /// record plus the login, password and ip held in the token.
        /// </summary>
        public UserCredential ValidarToken(string token, string ip)
        {
            if (string.IsNullOrEmpty(token)) return null;
            var tokenUsuario = DomainBaseRepository<TokenUsuario, ITokenUsuarioRepository>.Repository.ObterPorHash(token);
            if (tokenUsuario == null || !tokenUsuario.Validar(ip)) return null;
            // This credential holds only the token's login, password and ip, and it is set before
            // the user is loaded, so it stays set even when the lookup below returns null.
            UsuarioLogado.SetCredential(new UserCredential {Login = tokenUsuario.Token.Usuario, Password = tokenUsuario.Token.Senha, Estacao = tokenUsuario.Token.Ip});
            var usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Obter(tokenUsuario.CodigoUsuario);
            if (usuario == null) return null;
            return new UserCredential
                   {
                       Id = usuario.Codigo, 
					   OidUsuario = usuario.Codigo, 
					   OidEmpresa = usuario.OidEmpresa, 
					   OidFilial = usuario.OidFilial, 
                       Login = tokenUsuario.Token.Usuario, 
                       Name = usuario.Nome, 
					   CodigoFilial = usuario.CodigoFilial,
					   Filial = usuario.Filial, 
                       Password = tokenUsuario.Token.Senha, 
                       Estacao = tokenUsuario.Token.Ip
                    };
        }

        public UsuarioContract ObterUsuarioPorToken(string token)
        {
            if (string.IsNullOrEmpty(token)) return null;
            var tokenUsuario = DomainBaseRepository<TokenUsuario, ITokenUsuarioRepository>.Repository.ObterPorHash(token);
            // Unlike ValidarToken, the token is checked against its own stored ip, so no ip from
            // the caller is compared.
            if (tokenUsuario == null || !tokenUsuario.Validar(tokenUsuario.Token.Ip)) return null;
            UsuarioLogado.SetCredential(new UserCredential { Login = tokenUsuario.Token.Usuario, Password = tokenUsuario.Token.Senha, Estacao = tokenUsuario.Token.Ip });
            var usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Obter(tokenUsuario.CodigoUsuario);
            if (usuario == null) return null;
            return TransformHelper.Transform<UsuarioContract>(usuario);
        }

        public void FazerLogoffUsuario(UserCredential credential)
        {
            DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Rules.FazerLogoffUsuario(credential);
        }

        public PageMessage<UsuarioContract> Listar(string nome, int pagina, int tamanhoPagina)
        {
            var pageMessage = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Listar(nome, pagina, tamanhoPagina);
            // A null page from the repository gives null, not an empty page.
            return pageMessage == null ? null : TransformHelper.Transform<PageMessage<UsuarioContract>>(pageMessage);
        }

        [Transaction(ReadOnly = true)]
        public UsuarioEdicaoContract ObterEdicao(int codigoUsuario)
        {
            var usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Obter(codigoUsuario);
            if (usuario == null) return null;
            var usuarioContract = TransformHelper.Transform<UsuarioEdicaoContract>(usuario);
            var modulos = DomainBaseNoRules<Modulo, IModuloRepository>.Repository.Listar();
            // A null or empty module list leaves Modulos null, and the contract is returned with
            // no permission marks.
            usuarioContract.Modulos = modulos != null && modulos.Any() ? TransformHelper.TransformList<ModuloContract>(modulos) : null;
            if (usuarioContract.Modulos == null) return usuarioContract;
            foreach (var modulo in usuarioContract.Modulos)
            {
                foreach (var funcionalidade in modulo.Funcionalidades)
                {
                    foreach (var acao in funcionalidade.AcoesCadastro)
                    {
                        // Selecionado is true when the user has an action record matching both the
                        // feature code and the action code; Permitido copies that record's flag,
                        // or is null when there is none. For example, a user with a record only
                        // for feature 3, action 2 gets Selecionado true there and false with a
                        // null Permitido for every other action.
                        acao.Selecionado = usuario.Acoes != null && usuario.Acoes.Any(a => a.Funcionalidade.Codigo == funcionalidade.Codigo && a.Acao.Codigo == acao.Codigo);
                        var auxPermissao = usuario.Acoes != null ? usuario.Acoes.FirstOrDefault(a => a.Funcionalidade.Codigo == funcionalidade.Codigo && a.Acao.Codigo == acao.Codigo) : null;
                        acao.Permitido = auxPermissao == null ? (bool?)null : auxPermissao.Permitido;
                    }
                }
            }
            return usuarioContract;
        }

        [Transaction]
        public UsuarioEdicaoContract Salvar(UsuarioEdicaoContract usuarioContract)
        {
            var usuario = Usuario.Obter(usuarioContract.Codigo);
            // The Definir steps all change the same loaded entity, and only the final Salvar
            // writes it.
            usuario
                .DefinirSenha(usuarioContract.Senha)
                .DefinirPermissoes(usuarioContract.Modulos)
                .DefinirGrupoPrincipal(usuarioContract.OidGrupoPrincipal)
                .DefinirGrupos(usuarioContract.Grupos)
                .Salvar();
            return TransformHelper.Transform<UsuarioEdicaoContract>(usuario);
        }

        public IList<UsuarioContract> ListarGruposPrincipais()
        {
            var grupos = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ListarGruposPrincipais();
            return grupos == null ? null : TransformHelper.TransformList<UsuarioContract>(grupos);
        }

        public IList<UsuarioContract> ListarGruposUsuario(int codigoUsuario)
        {
            var usuario = Usuario.Obter(codigoUsuario);
            // A user without Grupos gives null, not an empty list.
            if (usuario.Grupos == null) return null;
            return TransformHelper.TransformList<UsuarioContract>(usuario.Grupos);
        }

        [Transaction]
        public GridContract AtualizarGridUsuario(int codigoUsuario, string modulo, string nomeGrid, IList<ColunaGridContract> colunas)
        {
            // When no grid exists for this module and name a new one is created, so this call can
            // register a grid as well as store the user's columns.
            var grid = DomainBaseRepository<Grid, IGridRepository>.Repository.Obter(modulo, nomeGrid) ?? new Grid(modulo, nomeGrid);
            grid.AtualizarColunas(colunas);
            grid.AtualizarColunasUsuario(codigoUsuario, colunas);
            var gridContract = TransformHelper.Transform<GridContract>(grid);
            var colunasUsuario = DomainBaseRepository<UsuarioColunaGrid, IUsuarioColunaGridRepository>.Repository.ListarColunas(codigoUsuario, grid.Codigo);
            // The user's columns are read back after the update; when there are none, the contract
            // keeps Selecionada as mapped.
            if (colunasUsuario == null || !colunasUsuario.Any()) return gridContract;
            foreach (var coluna in gridContract.Colunas)
            {
                // A column counts as selected when any stored user column has the same column
                // code.
                coluna.Selecionada = colunasUsuario.Any(c => c.Coluna.Codigo == coluna.Codigo);
            }
            return gridContract;
        }

        [Transaction(ReadOnly = true)]
        public GridContract ObterGridUsuario(int codigoUsuario, string modulo, string nomeGrid)
        {
            var grid = DomainBaseRepository<Grid, IGridRepository>.Repository.Obter(modulo, nomeGrid);
            // Unlike AtualizarGridUsuario, a missing grid gives null and nothing is created.
            if (grid == null) return null;
            var gridContract = TransformHelper.Transform<GridContract>(grid);
            var colunasUsuario = DomainBaseRepository<UsuarioColunaGrid, IUsuarioColunaGridRepository>.Repository.ListarColunas(codigoUsuario, grid.Codigo);
            if (colunasUsuario == null || !colunasUsuario.Any()) return gridContract;
            foreach (var coluna in gridContract.Colunas)
            {
                coluna.Selecionada = colunasUsuario.Any(c => c.Coluna.Codigo == coluna.Codigo);
            }
            return gridContract;
        }

        [Transaction(ReadOnly = true)]
        public List<PermissaoContract> ListarPermissoes(string modulo, int codigoUsuario)
        {
            var funcionalidades = DomainBaseNoRules<Funcionalidade, IFuncionalidadeRepository>.Repository.ListarPorModulo(modulo);
            // Returns null when the module has no features or the user is not found; features
            // without actions are skipped below.
            if (funcionalidades == null || !funcionalidades.Any()) return null;
            var usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Obter(codigoUsuario);
            if (usuario == null) return null;
            var listaRetorno = new List<PermissaoContract>();
            foreach (var funcionalidade in funcionalidades)
            {
                if (funcionalidade.AcoesCadastro == null || !funcionalidade.AcoesCadastro.Any()) continue;

                foreach (var acaoFunc in funcionalidade.AcoesCadastro)
                {
                    var acaoRetorno = TransformHelper.Transform<PermissaoContract>(acaoFunc);
                    // When the mapping leaves CodigoFuncionalidade at 0, the code, description and
                    // sigla are taken from the enclosing feature.
                    if (acaoRetorno.CodigoFuncionalidade == 0)
                    {
                        acaoRetorno.CodigoFuncionalidade = funcionalidade.Codigo;
                        acaoRetorno.DescricaoFuncionalidade = funcionalidade.Descricao;
                        acaoRetorno.SiglaFuncionalidade = funcionalidade.Sigla;
                    }

                    // Permitido is decided by the user's own check for this feature code and
                    // action.
                    acaoRetorno.Permitido = usuario.VerificarPermissaoAcao(funcionalidade.Codigo, acaoFunc);
                    listaRetorno.Add(acaoRetorno);
                }
            }
            return listaRetorno;
        }
        #endregion
    }
}
