using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Regras.Seguranca;
using GalraRo.Entidades.Empresa;
using GalraRo.Seguranca.Contratos;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using GalraRo.Entidades.Financeiro;

namespace GalraRo.Entidades.Seguranca
{
    /// <summary>
    /// Classe que representa um objeto de negocio do tipo Usuario.
    /// </summary>
    public class Usuario : DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>
    {
        private IList<UsuarioFuncionalidadeAcao> _acoes;
        private Usuario _grupoPrincipal;
        private IList<Usuario> _grupos;
        private IList<Usuario> _gruposPrincipais;

        /// <summary>
        /// Construtor vazio para uso do NHibernate
        /// </summary>
        public Usuario()
        {
        }

        /// <summary>
        /// Construtor para instancia do instanceCom utilizando os serviços do Spring.
        /// Criado para apoiar o TestCaseUtil
        /// </summary>
        /// <param name="comInstance">Instância repassada ao construtor base</param>
        public Usuario(object comInstance) : base(comInstance)
        {
        }

        /// <summary>
        /// Propriedade virtual que representa as acoes (UsuarioFuncionalidadeAcao) deste Usuario. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual IList<UsuarioFuncionalidadeAcao> Acoes
        {
            get
            {
                if (_acoes != null && _acoes.Any())
                    return _acoes;

                var acoes = UsuarioFuncionalidadeAcao.Repository.Listar(Codigo);
                return (acoes == null || !acoes.Any()) ? null : (_acoes = acoes);
            }
        }

        /// <summary>
        /// Indica se este Usuario é um administrador do sistema
        /// </summary>
        public virtual bool Administrador { get; set; }

        /// <summary>
        /// Propriedade virtual que representa o codigo deste Usuario. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        [JsonProperty("oid")]
        public virtual int Codigo { get; set; }

        /// <summary>
        /// Filiais que o usuário pode cadastrar um pedido para elas
        /// </summary>
        public virtual string FiliaisAutorizadas { get; set; }

        /// <summary>
        /// Qual o grupo principal deste usuario.
        /// Exemplo: Um caixa tem a propriedade GrupoPrincipal apontando para o grupo Caixa.
        /// Se solicitado verifica no sistema se não possui nenhuma permissao dada ao usuario, solicita permissão do grupo principal dele.
        /// </summary>
        public virtual Usuario GrupoPrincipal
        {
            get { return _grupoPrincipal ?? (_grupoPrincipal = OidGrupoPrincipal.HasValue ? Repository.Obter(OidGrupoPrincipal.Value) : null); }
        }

        /// <summary>
        /// Propriedade virtual que representa os Grupos a qual este Usuario pertencente. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual IList<Usuario> Grupos
        {
            get { return _grupos ?? (_grupos = Repository.ListarGrupos(this)); }
        }

        /// <summary>
        /// Propriedade virtual que representa o nome deste Usuario. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual string Nome { get; set; }

        /// <summary>
        /// Propriedade virtual que representa o Empresa deste Usuario. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual Entidades.Empresa.Empresa Empresa { get; set; }

        /// <summary>
        /// Propriedade virtual que representa o Filial deste Usuario. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual Filial Filial { get; set; }

        /// <summary>
        /// Guarda o Codigo do Grupo Principal
        /// Exemplo: Um caixa tem a propriedade GrupoPrincipal apontando para o grupo Caixa.
        /// Se solicitado verifica no sistema se não possui nenhuma permissao dada ao usuario, solicita permissão do grupo principal dele.
        /// </summary>
        public virtual int? OidGrupoPrincipal { get; set; }

        /// <summary>
        /// Indica se possui usuário superior do mesmo grupo principal do usuário principal
        /// </summary>
        public virtual bool PossuiUsuarioSuperior
        {
            get { return UsuarioSuperior != null && UsuarioSuperior.Codigo != 7 && UsuarioSuperior.Codigo != Codigo; }
        }

        /// <summary>
        /// Propriedade virtual que representa os usuários que herdam as configurações deste
        /// usuário
        /// </summary>
        public virtual IList<Usuario> Usuarios { get; set; }

        /// <summary>
        /// Usuário superior, que será solicitado caso não encontre liberação para um determinado usuário
        /// </summary>
        public virtual Usuario UsuarioSuperior { get; set; }

        /// <summary>
        /// /// Atribui o valor de Administrador a este Usuario.
        /// </summary>
        /// <param name="administrador">Valor de Administrador para atribuir a este Usuario</param>
        /// <returns>O objeto instânciado</returns>
        public virtual Usuario DefinirAdministrador(bool administrador)
        {
            Administrador = administrador;
            return this;
        }

        /// <summary>
        /// Define o grupo principal deste usuário.
        /// Exemplo: Um caixa pode ter seu grupo principal apontando para o grupo Caixa.
        /// </summary>
        /// <param name="codigoGrupo">Codigo do grupo principal</param>
        /// <returns>O objeto instânciado</returns>
        public virtual Usuario DefinirGrupoPrincipal(int codigoGrupo)
        {
            Rules.DefinirGrupoPrincipal(this, codigoGrupo);
            return this;
        }

        /// <summary>
        /// Atribui os grupos a este Usuario.
        /// </summary>
        /// <param name="grupos">Valores de Grupos para atribuir a este Usuario</param>
        /// <returns>O objeto instânciado</returns>
        public virtual Usuario DefinirGrupos(IList<UsuarioContract> grupos)
        {
            if (grupos == null || !grupos.Any())
                return this;

            foreach (UsuarioContract grupo in grupos)
            {
                if (!grupo.novo && grupo.Excluido)
                {
                    Rules.ExcluirGrupo(this, grupo.Codigo);
                }
                else if (grupo.novo)
                {
                    Rules.AdicionarGrupo(this, grupo.Codigo);
                }
            }
            return this;
        }

        /// <summary>
        /// Atribui as permissoes a este Usuario.
        /// </summary>
        /// <param name="modulos">Permissoes para atribuir a este Usuario</param>
        /// <returns>O objeto instânciado</returns>
        public virtual Usuario DefinirPermissoes(IList<ModuloContract> modulos)
        {
            if (modulos == null || !modulos.Any())
                return this;

            var funcionalidades = modulos.SelectMany(m => m.Funcionalidades);
            if (!funcionalidades.Any())
                return this;

            foreach (var funcionalidade in funcionalidades)
            {
                foreach (var acao in funcionalidade.AcoesCadastro)
                {
                    var usuarioFuncionalidadeAcao = UsuarioFuncionalidadeAcao.Repository.Obter(Codigo, funcionalidade.Codigo, acao.Codigo);
                    if (usuarioFuncionalidadeAcao == null)
                    {
                        var funcionalidadeObj = Funcionalidade.Repository.Obter(funcionalidade.Codigo);
                        var acaoObj = Acao.Repository.Obter(acao.Codigo);
                        usuarioFuncionalidadeAcao = new UsuarioFuncionalidadeAcao(Codigo, funcionalidadeObj, acaoObj);
                    }

                    usuarioFuncionalidadeAcao.Permitido = acao.Permitido;
                    usuarioFuncionalidadeAcao.SaveOrUpdate();
                }
            }

            return this;
        }

        /// <summary>
        /// Atribui um valor à senha deste Usuario.
        /// </summary>
        /// <param name="senha">Valor da senha para atribuir a este Usuario</param>
        /// <returns>O objeto instânciado</returns>
        public virtual Usuario DefinirSenha(string senha)
        {
            Rules.DefinirSenha(this, senha);
            return this;
        }

        /// <summary>
        /// Obtem um Usuario pelo seu ID
        /// </summary>
        /// <param name="codigo">ID do Usuario buscado</param>
        /// <returns>O usuario de acordo com o codigo passado</returns>
        public static Usuario Obter(int codigo)
        {
            var usuario = Repository.Obter(codigo);
            if (usuario == null)
                throw new Exception(string.Format("Usuário {0} não encontrado.", codigo));

            return usuario;
        }

        /// <summary>
        /// Metodo para salvar Usuario.
        /// </summary>
        public virtual void Salvar()
        {
            Rules.Salvar(this);
        }

        /// <summary>
        /// Verifica se este Usuario possui determinada permissão de acordo com as descrições de Funcionalidade e Acao.
        /// </summary>
        /// <param name="siglaFuncionalidade">Sigla da funcionalidade</param>
        /// <param name="siglaAcao">Sigla da ação</param>
        /// <param name="validarAncestral">Informa se deve ser validado o acesso de forma ancestral</param>
        /// <returns>true caso este Usuario esteja Autorizado a executar a Acao desta Funcionalidade
        /// false caso este Usuario esteja Bloqueado a executar a Acao desta Funcionalidade
        /// null caso esta Funcionalidade esteja Indefinida para este Usuario</returns>
        public virtual bool? VerificarPermissaoAcao(string siglaFuncionalidade, string siglaAcao, bool validarAncestral = true)
        {
            var usuario = Repository.Get(Codigo);
            if (usuario != null && usuario.Administrador)
                return true;

            var funcionalidade = Funcionalidade.Repository.Obter(siglaFuncionalidade);
            if (funcionalidade == null)
                return true; // Caso a funcionalidade não exista no BD permite executar qualquer ação. Isto não significa que irá aparecer para o usuário.

            var acao = Acao.Repository.Obter(funcionalidade.Codigo, siglaAcao);
            if (acao == null)
                return true; // Caso a ação não exista na funcionalidade no BD permite executar a mesma. Isto não significa que irá aparecer para o usuário.

            return VerificarPermissaoAcao(funcionalidade.Codigo, acao.Codigo, validarAncestral);
        }

        /// <summary>
        /// Verifica se este Usuario possui determinada permissão de acordo com os Codigos de Funcionalidade e Acao.
        /// </summary>
        /// <param name="codigoFuncionalidade">Codigo da funcionalidade</param>
        /// <param name="codigoAcao">Codigo da ação</param>
        /// <param name="validarAncestral">Informa se deve ser validado o acesso de forma ancestral</param>
        /// <returns>true caso este Usuario esteja Autorizado a executar a Acao desta Funcionalidade
        /// false caso este Usuario esteja Bloqueado a executar a Acao desta Funcionalidade
        /// null caso esta Funcionalidade esteja Indefinida para este Usuario</returns>
        public virtual bool? VerificarPermissaoAcao(int codigoFuncionalidade, int codigoAcao, bool validarAncestral = true)
        {
            var usuario = Repository.Get(Codigo);
            if (usuario != null && usuario.Administrador)
                return true;

            var acao = Acao.Repository.Get(codigoAcao);
            if (acao == null)
                return null;

            return VerificarPermissaoAcao(codigoFuncionalidade, acao, validarAncestral);
        }

        /// <summary>
        /// Verifica se este Usuario possui determinada permissão de acordo com os Codigos de Funcionalidade e Acao.
        /// </summary>
        /// <param name="codigoFuncionalidade">Codigo da funcionalidade</param>
        /// <param name="acao">Ação</param>
        /// <param name="validarAncestral">Informa se deve ser validado o acesso de forma ancestral</param>
        /// <returns>true caso este Usuario esteja Autorizado a executar a Acao desta Funcionalidade
        /// false caso este Usuario esteja Bloqueado a executar a Acao desta Funcionalidade
        /// null caso esta Funcionalidade esteja Indefinida para este Usuario</returns>
        public virtual bool? VerificarPermissaoAcao(int codigoFuncionalidade, Acao acao, bool validarAncestral = true)
        {
            var usuarioFuncionalidadeAcao = UsuarioFuncionalidadeAcao.Repository.Obter(Codigo, codigoFuncionalidade, acao.Codigo);

            if ((usuarioFuncionalidadeAcao != null && usuarioFuncionalidadeAcao.Permitido.HasValue) || !validarAncestral)
                return usuarioFuncionalidadeAcao == null ? (bool?)null : usuarioFuncionalidadeAcao.Permitido;
            else if (OidGrupoPrincipal.HasValue && OidGrupoPrincipal.Value != Codigo && OidGrupoPrincipal.Value != 7 && GrupoPrincipal != null)
                return GrupoPrincipal.VerificarPermissaoAcao(codigoFuncionalidade, acao);

            return null;
        }
    }
}
