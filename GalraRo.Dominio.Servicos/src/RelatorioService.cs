/*
 * Manages report templates: listing them with paging, choosing which ones a user may print with,
 * and loading, saving and deleting them. All reads run in read-only transactions, while saving and
 * deleting run in writable ones. Repository entities are mapped to contract objects before they
 * are returned. Whether a user may choose freely among print templates depends on a security
 * permission; without it they get only the default template.
 */
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Comum.Contratos.Relatorio;
using GalraRo.Comum.Servicos;
using GalraRo.Core;
using GalraRo.Repositorios.Comum.Relatorio;
using Spring.Transaction.Interceptor;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Comum.Relatorio;
using GalraRo.Entidades.Seguranca;
using System.Collections.Generic;
using System.Linq;
using Template = GalraRo.Entidades.Comum.Relatorio.Template;
using TemplateExtensions = GalraRo.Entidades.Comum.Relatorio.TemplateExtensions;

namespace GalraRo.Dominio.Servicos
{
    public class RelatorioService : IRelatorioService
    {
        #region Public

        [Transaction()]
        public void ExcluirTemplates(IList<int> codigosTemplates)
        {
            // Deletes every given code in a single repository call inside one transaction.
            GalraRo.Spring.Data.DomainBaseRepository<Template, ITemplateRepository>.Repository.ExcluirTemplates(codigosTemplates);
        }

        [Transaction(ReadOnly = true)]
        public PageMessage<ListarTemplateRelatorioContract> ListarTemplates(FiltrosListarTemplateRelatorioContract filtros)
        {
            var templates = GalraRo.Spring.Data.DomainBaseRepository<Template, ITemplateRepository>.Repository.Listar(filtros);
            return templates != null ? templates.Transform<PageMessage<ListarTemplateRelatorioContract>>() : null;
        }

        [Transaction(ReadOnly = true)]
        public IList<ListarTemplateRelatorioContract> ListarTemplatesImpressao(string siglaFuncionalidade, string siglaAcao, int? codigoUsuario)
        {
            var templates = GalraRo.Spring.Data.DomainBaseRepository<Template, ITemplateRepository>.Repository.Listar(siglaFuncionalidade, siglaAcao);
            // Returns null, not an empty list, when the functionality and action have no
            // templates.
            if (templates == null || !templates.Any())
                return null;

            // With no user code, or a code that finds no user, every template is returned
            // unfiltered.
            if (codigoUsuario != null)
            {
                var usuario = Usuario.Obter(codigoUsuario.Value);
                if (usuario != null)
                {
                    // The permission result is nullable; both null and false count as not allowed.
                    var podeSelecionarTemplate = usuario.VerificarPermissaoAcao("SEGURANCA_RELATORIOS", "PERMITIR_SELECIONAR_TEMPLATE", true);
                    // Keeps at most one template, the first with an action whose sigla matches
                    // siglaAcao and is marked Padrao; if none match, the result is an empty list.
                    if (!podeSelecionarTemplate.HasValue || !podeSelecionarTemplate.Value)
                        return templates.Where(t => t.Acoes.Any(a => a.Acao.Sigla == siglaAcao && a.Padrao))
                             .Take(1)
                             .TransformList<ListarTemplateRelatorioContract>();
                }
            }

            return templates.TransformList<ListarTemplateRelatorioContract>();
        }

        [Transaction(ReadOnly = true)]
        public TemplateRelatorioContract ObterTemplate(int codigo)
        {
            var template = GalraRo.Spring.Data.DomainBaseRepository<Template, ITemplateRepository>.Repository.Get(codigo);
            return template != null ? template.Transform<TemplateRelatorioContract>() : null;
        }

        [Transaction(ReadOnly = true)]
        public TemplateRelatorioContract ObterTemplatePadrao(string siglaFuncionalidade, string siglaAcao, int usuarioLogadoOidUsuario)
        {
            // The default is chosen by functionality and action alone; the user code is not passed
            // to the repository.
            var template = GalraRo.Spring.Data.DomainBaseRepository<Template, ITemplateRepository>.Repository.ObterPadrao(siglaFuncionalidade, siglaAcao);
            return template != null ? template.Transform<TemplateRelatorioContract>() : null;
        }

        [Transaction()]
        public void SalvarTemplate(SalvarTemplateRelatorioContract templateContract)
        {
            // A contract with a Codigo loads the stored template for update; without one a new
            // template is created.
            var template = templateContract.Codigo.HasValue ? GalraRo.Spring.Data.DomainBaseRepository<Template, ITemplateRepository>.Repository.Get(templateContract.Codigo.Value) : new Template();
            // Each fluent step returns the template so the calls chain. SaveOrUpdate comes last,
            // so description, status, actions and file are all set before persisting within the
            // same transaction.
            template
                .Descricao(templateContract.Descricao)
                .Ativo(templateContract.Ativo)
                .AtualizarAcoes(templateContract.Acoes)
                .AtualizarArquivo(templateContract.Template)
                .SaveOrUpdate();
        }

        #endregion Public
    }
}
