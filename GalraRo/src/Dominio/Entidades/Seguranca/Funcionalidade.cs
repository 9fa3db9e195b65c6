/*
 * Represents a functionality of a module and the actions that can be allowed on it, and writes
 * per-user permission records for those actions. AcoesCadastro merges the functionality's own
 * actions with two lists from the action repository. AdicionarPermissaoAcoes uses contracts to
 * create or update UsuarioFuncionalidadeAcao rows keyed by user, this functionality's Codigo and
 * action code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum.Contratos.Seguranca;
using GalraRo.Dominio.Repositorios.Seguranca;
using GalraRo.Spring.Data;

namespace GalraRo.Dominio.Entidades.Seguranca
{
    public class Funcionalidade : DomainBaseNoRules<Funcionalidade, IFuncionalidadeRepository>
    {
        public virtual int Codigo { get; set; }

        public virtual string Descricao { get; set; }

        public virtual string Sigla { get; set; }

        public virtual Modulo Modulo { get; set; }

        public virtual IList<Acao> Acoes { get; set; }

        /// <summary>
        /// Rebuilt on every read: own Acoes come first, then results of Listar() and Listar(Codigo)
        /// whose Codigo is not yet in the list. Example: own codes 1,2 and Listar() codes 2,3 give
        /// 1,2,3.
        /// </summary>
        public virtual IList<Acao> AcoesCadastro
        {
            get
            {
                var acoes = new List<Acao>();
                if (Acoes != null && Acoes.Any())
                {
                    acoes.AddRange(Acoes);
                }

               var acoesIndependentes = Acao.Repository.Listar();
               if (acoesIndependentes != null && acoesIndependentes.Any())
               {
                   acoes.AddRange(acoesIndependentes.Where(ad => acoes.All(a => a.Codigo != ad.Codigo)));
               }

                var porModulo = Acao.Repository.Listar(Codigo);
                if (porModulo != null && porModulo.Any()) acoes.AddRange(porModulo.Where(ad => acoes.All(a => a.Codigo != ad.Codigo)));

                return acoes;
            }
        }

        /// <summary>
        /// Throws when the code is not found rather than returning null, so callers can use the
        /// result directly.
        /// </summary>
        public static Funcionalidade Obter(int codigo)
        {
            var entidade = Repository.Get(codigo);
            if (entidade == null)
                throw new Exception(string.Format("Funcionalidade {0} não encontrada.", codigo));
            return entidade;
        }

        public virtual void AdicionarPermissaoAcoes(int codigoUsuario, IList<AcaoContract> acoes)
        {
            if (acoes == null || !acoes.Any()) return;
            foreach (var acaoContract in acoes)
            {
                var acaoUsuario = UsuarioFuncionalidadeAcao.Repository.Obter(codigoUsuario, Codigo,
                    acaoContract.Codigo);
                // With no existing row and a null Permitido nothing is created. An existing row is
                // always updated, so a null Permitido clears a stored decision.
                if (acaoUsuario == null)
                {
                    if (acaoContract.Permitido != null)
                    {
                        var acao = Acao.Repository.Get(acaoContract.Codigo);
                        acaoUsuario = new UsuarioFuncionalidadeAcao(codigoUsuario, this, acao);
                    }
                }
                if (acaoUsuario != null)
                {
                    acaoUsuario.Permitido = acaoContract.Permitido;
                    acaoUsuario.SaveOrUpdate();
                }
            }
        }
    }
}
