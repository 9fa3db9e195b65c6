/*
 * Repository contract for report Template entities, labelled TemplateRelatorioRepository, with a
 * paged filtered list, a list and a padrão lookup keyed by functionality and action sigla, and a
 * bulk delete by template codes.
 */
using GalraRo.Comum.Contratos.Relatorio;
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Comum.Relatorio;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Comum.Relatorio
{
    [ObjectMap("TemplateRelatorioRepository")]
    public interface ITemplateRepository : IRepositoryBase<Template>
    {
        /// <summary>
        /// This overload returns a PageMessage driven by a filter contract; the other overload
        /// returns a plain IList.
        /// </summary>
        PageMessage<Template> Listar(FiltrosListarTemplateRelatorioContract filtros);
        IList<Template> Listar(string siglaFuncionalidade, string siglaAcao);
        Template ObterPadrao(string siglaFuncionalidade, string siglaAcao);
        void ExcluirTemplates(IList<int> codigosTemplates);
    }
}
