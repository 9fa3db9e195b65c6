/*
 * Reads and deletes report templates through the NHibernate session from RepositoryBase. Templates
 * are tied to actions through TemplateAcao rows, and each action belongs to a functionality;
 * queries walk that chain to find templates by functionality and action abbreviation. Deletion is
 * done by bulk HQL, and the paged listing turns an empty page into an exception.
 */
using System.Collections.Generic;
using GalraRo.Comum.Contratos.Relatorio;
using GalraRo.Core.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Comum.Relatorio;
using GalraRo.Entidades.Seguranca;
using GalraRo.Repositorios.Comum.Relatorio;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;

namespace GalraRo.Dominio.Repositorios.Relatorio
{
    public class TemplateRepository : RepositoryBase<Template>, ITemplateRepository
    {
        /// <summary>
        /// Bulk HQL deletes skip cascades and do not touch objects already loaded in the session.
        /// </summary>
        public void ExcluirTemplates(IList<int> codigosTemplates)
        {
            // TemplateAcao rows go first so none is left pointing at a Template removed by the
            // next statement.
            Session.CreateQuery("delete TemplateAcao t where t.Template.Codigo in (:codigos)")
                .SetParameterList("codigos", codigosTemplates)
                .ExecuteUpdate();

            Session.CreateQuery("delete Template t where t.Codigo in (:codigos)")
                .SetParameterList("codigos", codigosTemplates)
                .ExecuteUpdate();
        }

        /// <summary>
        /// Builds a QueryOver with optional filters and returns one page of matches, throwing
        /// RegisterNotFoundException when nothing matches.
        /// </summary>
        public PageMessage<Template> Listar(FiltrosListarTemplateRelatorioContract filtros)
        {
            Template templateAlias = null;
            var consulta = Session.QueryOver(() => templateAlias);

            // Each filter is added only when supplied; with neither, every template is paged.
            if (filtros.Codigo.HasValue)
                consulta.Where(q => q.Codigo == filtros.Codigo.Value);

            // MatchMode.Anywhere wraps the text in wildcards, so "nota" matches a description such
            // as "Modelo nota fiscal".
            if (!string.IsNullOrEmpty(filtros.Descricao))
                consulta.WhereRestrictionOn(q => q.Descricao).IsLike(filtros.Descricao, MatchMode.Anywhere);

            // Page number and size come straight from the filter contract.
            var retorno = consulta.Page(new PageMessage
            {
                ActualPage = filtros.NumeroPagina,
                PageSize = filtros.TamanhoPagina
            });

            // An empty result throws, so callers never receive an empty page.
            if (retorno == null || !retorno.HasEntities)
                throw new RegisterNotFoundException();

            return retorno;
        }

        /// <summary>
        /// Returns active templates linked to the action whose abbreviation is siglaAcao within the
        /// functionality siglaFuncionalidade.
        /// </summary>
        public IList<Template> Listar(string siglaFuncionalidade, string siglaAcao)
        {
            Template templateAlias = null;
            TemplateAcao templateAcaoAlias = null;
            Acao acaoAlias = null;
            Funcionalidade funcionalidadeAlias = null;

            // JoinAlias makes inner joins, so a template with no TemplateAcao, Acao or
            // Funcionalidade row is left out.
            return Session.QueryOver(() => templateAlias)
                .JoinAlias(() => templateAlias.Acoes, () => templateAcaoAlias)
                .JoinAlias(() => templateAcaoAlias.Acao, () => acaoAlias)
                .JoinAlias(() => acaoAlias.Funcionalidade, () => funcionalidadeAlias)
                .Where(() => templateAlias.Ativo)
                .Where(() => funcionalidadeAlias.Sigla == siglaFuncionalidade)
                .Where(() => acaoAlias.Sigla == siglaAcao)
                .List();
        }

        /// <summary>
        /// Same search as the list overload, but only through a TemplateAcao marked Padrao; returns
        /// null when none qualifies.
        /// </summary>
        public Template ObterPadrao(string siglaFuncionalidade, string siglaAcao)
        {
            Template templateAlias = null;
            TemplateAcao templateAcaoAlias = null;
            Acao acaoAlias = null;
            Funcionalidade funcionalidadeAlias = null;

            // Take(1) keeps SingleOrDefault from throwing when several rows qualify; with no
            // ordering set, the database decides which one comes back.
            return Session.QueryOver(() => templateAlias)
                .JoinAlias(() => templateAlias.Acoes, () => templateAcaoAlias)
                .JoinAlias(() => templateAcaoAlias.Acao, () => acaoAlias)
                .JoinAlias(() => acaoAlias.Funcionalidade, () => funcionalidadeAlias)
                .Where(() => templateAlias.Ativo)
                .Where(() => funcionalidadeAlias.Sigla == siglaFuncionalidade)
                .Where(() => acaoAlias.Sigla == siglaAcao)
                .Where(() => templateAcaoAlias.Padrao)
                .Take(1)
                .SingleOrDefault();
        }
    }
}
