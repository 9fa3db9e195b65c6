/*
 * Feature entity inside a Modulo that owns actions and records per-user permissions on them.
 * AcoesCadastro merges the feature's own actions with repository lists, and
 * AdicionarPermissaoAcoes turns incoming action contracts into saved UsuarioFuncionalidadeAcao
 * rows keyed by user, feature and action.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Seguranca.Contratos;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Seguranca
{
    public class Funcionalidade : DomainBaseNoRules<Funcionalidade, IFuncionalidadeRepository>
    {
        #region Colunas BD

        public virtual IList<Acao> Acoes { get; set; }

        /// <summary>
        /// Builds a new list on every read: own Acoes first, then universal actions, then those
        /// listed for this Codigo, each skipping any Codigo already present, so the earlier source
        /// wins. Example: own {1,2}, universal {2,3}, specific {3,4} gives 1,2,3,4.
        /// </summary>
        public virtual IList<Acao> AcoesCadastro
        {
            get
            {
                var acoes = new List<Acao>();
                if (Acoes != null && Acoes.Any())
                    acoes.AddRange(Acoes);

                var acoesUniversais = Acao.Repository.Listar();
                if (acoesUniversais != null && acoesUniversais.Any())
                    acoes.AddRange(acoesUniversais.Where(ad => acoes.All(a => a.Codigo != ad.Codigo)));

                var acoesEspecificas = Acao.Repository.Listar(Codigo);
                if (acoesEspecificas != null && acoesEspecificas.Any())
                    acoes.AddRange(acoesEspecificas.Where(ad => acoes.All(a => a.Codigo != ad.Codigo)));

                return acoes;
            }
        }
        public virtual int Codigo { get; set; }

        public virtual string Descricao { get; set; }

        public virtual Modulo Modulo { get; set; }

        public virtual string Sigla { get; set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Null or empty input does nothing. An existing permission row is updated with Permitido,
        /// even when it is null. A new row is created only when Permitido has a value. Each row is
        /// saved on its own.
        /// </summary>
        public virtual void AdicionarPermissaoAcoes(int codigoUsuario, IList<AcaoContract> acoes)
        {
            if ((acoes == null) || !acoes.Any())
                return;

            foreach (var acao in acoes)
            {
                var usuarioFuncionalidadeAcao = UsuarioFuncionalidadeAcao.Repository.Obter(codigoUsuario, Codigo, acao.Codigo);
                if (usuarioFuncionalidadeAcao == null && acao.Permitido.HasValue)
                {
                    var acaoEntidade = Acao.Repository.Get(acao.Codigo);
                    usuarioFuncionalidadeAcao = new UsuarioFuncionalidadeAcao(codigoUsuario, this, acaoEntidade);
                }

                if (usuarioFuncionalidadeAcao != null)
                {
                    usuarioFuncionalidadeAcao.Permitido = acao.Permitido;
                    usuarioFuncionalidadeAcao.SaveOrUpdate();
                }
            }
        }

        /// <summary>
        /// Unlike Repository.Get, this throws when no feature has the code, so callers never get
        /// null.
        /// </summary>
        public static Funcionalidade Obter(int codigo)
        {
            var funcionalidade = Repository.Get(codigo);
            if (funcionalidade == null)
                throw new System.Exception(string.Format("Funcionalidade {0} não encontrada.", codigo));

            return funcionalidade;
        }

        #endregion
    }
}
