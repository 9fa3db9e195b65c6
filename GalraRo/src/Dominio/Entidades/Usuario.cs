/*
 * Models a user or group with a main group, a group list and permission records, each loaded
 * lazily through the repositories. Permission changes write UsuarioFuncionalidadeAcao rows
 * directly. Password, group membership and saving are forwarded to the IUsuarioRules instance.
 * VerificarPermissaoAcao answers true, false or null by checking the user's own row first and the
 * main group second.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Comum.Contratos.Seguranca;
using GalraRo.Dominio.Entidades.Seguranca;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Dominio.Entidades
{
    public class Usuario : DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>
    {
        /// <summary>
        /// Cache for Acoes; an empty list counts as not cached.
        /// </summary>
        private IList<UsuarioFuncionalidadeAcao> _acoes;
        private Usuario _grupoPrincipal;
        private IList<Usuario> _grupos;
        private IList<Usuario> _gruposPrincipais;


        public Usuario()
        {
        }

        public Usuario(object comInstance) : base(comInstance)
        {
        }

        [JsonProperty("oid")]
        public int Codigo { get; set; }

        public int OidEmpresa { get; set; }

        public int OidFilial { get; set; }

        public string CodigoFilial { get; set; }

        public string Filial { get; set; }

        public string Nome { get; set; }

        public int? OidGrupoPrincipal { get; set; }

        public string FiliaisAutorizadas { get; set; }

        public Usuario GrupoPrincipal
        {
            get
            {
                // Loaded once from OidGrupoPrincipal; if the repository returns null nothing is
                // cached, so the next read queries again.
                if (_grupoPrincipal != null) return _grupoPrincipal;
                if (OidGrupoPrincipal == null) return null;
                return _grupoPrincipal = Repository.Obter(OidGrupoPrincipal.Value);
            }
        }

        public IList<Usuario> Grupos
        {
            // A null result from ListarGrupos is not cached, so each read retries the query.
            get { return _grupos ?? (_grupos = Repository.ListarGrupos(this)); }
        }

        /// <summary>
        /// Throws instead of returning null when the code is unknown.
        /// </summary>
        public static Usuario Obter(int codigo)
        {
            var entidade = Repository.Obter(codigo);
            if (entidade == null)
                throw new Exception(string.Format("Usuário {0} não encontrado.", codigo));
            return entidade;
        }

        public virtual IList<UsuarioFuncionalidadeAcao> Acoes
        {
            get
            {
                // Only a non-empty cached list short-circuits. When the repository finds nothing
                // the property returns null, not an empty list, and stays uncached.
                if (_acoes != null && _acoes.Any()) return _acoes;
                var acoes = UsuarioFuncionalidadeAcao.Repository.Listar(Codigo);
                return (acoes == null || !acoes.Any()) ? null : _acoes = acoes;
            }
        }

        public virtual Usuario DefinirPermissoes(IList<ModuloContract> modulos)
        {
            // Empty input, or modules with no functionalities, leave the user unchanged; returning
            // this lets the calls be chained.
            if (modulos == null || !modulos.Any()) return this;
            var funcionalidades = modulos.SelectMany(m => m.Funcionalidades);
            if (!funcionalidades.Any()) return this;
            foreach (var funcionalidade in funcionalidades)
            {
                // Unlike Funcionalidade.AdicionarPermissaoAcoes, a record is created and saved for
                // every listed action, including those whose Permitido is null.
                foreach (var acao in funcionalidade.AcoesCadastro)
                {
                    var acaoUsuario = UsuarioFuncionalidadeAcao.Repository.Obter(Codigo, funcionalidade.Codigo, acao.Codigo);

                    if (acaoUsuario == null)
                    {
                        // The loop items come from the contracts, so the functionality and action
                        // entities are loaded before the new record is built.
                        var type = Funcionalidade.Repository.Obter(funcionalidade.Codigo);
                        var at = Acao.Repository.Obter(acao.Codigo);
                        acaoUsuario = new UsuarioFuncionalidadeAcao(Codigo, type, at);
                    }
                    acaoUsuario.Permitido = acao.Permitido;
                    acaoUsuario.SaveOrUpdate();
                }
            }
            return this;
        }

        public virtual Usuario DefinirSenha(string senha)
        {
            Rules.DefinirSenha(this, senha);
            return this;
        }

        public virtual Usuario DefinirGrupoPrincipal(int codigoGrupo)
        {
            Rules.DefinirGrupoPrincipal(this, codigoGrupo);
            return this;
        }

        public virtual Usuario DefinirGrupos(IList<UsuarioContract> grupos)
        {
            if (grupos == null || !grupos.Any()) return this;
            foreach (var grupo in grupos)
            {
                // Only two cases act. An existing group marked excluded is removed. A new group is
                // added even if it is also marked excluded. Existing groups not marked excluded
                // are left as they are.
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

        public virtual void Salvar()
        {
            Rules.Salvar(this);
        }

        public virtual bool? VerificarPermissaoAcao(int codigoFuncionalidade, int codigoAcao)
        {
            var acao = Acao.Repository.Get(codigoAcao);
            // Null means the action code is unknown, which callers can tell apart from false.
            return acao == null ? (bool?) null : VerificarPermissaoAcao(codigoFuncionalidade, acao);
        }

        public virtual bool? VerificarPermissaoAcao(int codigoFuncionalidade, Acao acao)
        {
            // The user's own non-null Permitido wins. Otherwise the main group is asked, unless
            // the user is its own main group, and the answer is false when there is none. Example:
            // user 5 has no row and main group 9 has a row saying true, so the result is true.
            var acaoUsuario = UsuarioFuncionalidadeAcao.Repository.Obter(Codigo, codigoFuncionalidade, acao.Codigo);
            if (acaoUsuario != null)
                if (acaoUsuario.Permitido != null)
                    return acaoUsuario.Permitido;
            return GrupoPrincipal != null && GrupoPrincipal.Codigo != Codigo
                ? GrupoPrincipal.VerificarPermissaoAcao(codigoFuncionalidade, acao)
                : false;
        }
    }
}
