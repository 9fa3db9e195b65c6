/*
 * Clears the Padrao flag on the TemplateAcao rows of an action with one bulk HQL update. When the
 * given template has a code, that template's own row is left untouched.
 */
using System.Linq;
using System.Text;
using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Comum.Relatorio;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Repositorios.Comum.Relatorio;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;

namespace GalraRo.Dominio.Repositorios.Relatorio
{
    public class TemplateAcaoRepository : RepositoryBase<TemplateAcao>, ITemplateAcaoRepository
    {
        #region ITemplateAcaoRepository Members

        public void AtualizarPadraoAcao(TemplateAcao templateAcao)
        {
            // faz o update de todos conforme o template ou o codigo da acao passado
            var query = new StringBuilder(@"update TemplateAcao t set t.Padrao = false 
                                          where t.Acao.Codigo = :codigoAcao");

            int? codigoTemplate = null;

            // With a template code of 0 the filter is not added and every row of the action is
            // cleared. For example, action 5 with template 9 clears all of action 5's rows except
            // template 9's.
            if (templateAcao.Template.Codigo != 0)
            {
                query.Append(" and t.Template.Codigo <> :codigoTemplate");
                codigoTemplate = templateAcao.Template.Codigo;
            }

            var updateQuery = Session.CreateQuery(query.ToString())
                                     .SetInt32("codigoAcao", templateAcao.Acao.Codigo);

            // The parameter is bound only when its clause was appended, because binding a name
            // that the query does not contain fails.
            if (codigoTemplate.HasValue)
                updateQuery.SetInt32("codigoTemplate", codigoTemplate.Value);

            // The bulk update runs directly in the database and does not change TemplateAcao
            // objects already loaded in the session.
            updateQuery.ExecuteUpdate();
        }

        #endregion
    }
}
