/*
 * Saved search-history entry for one user and search type, handled through
 * IHistoricoPesquisaRepository; every property is virtual, so derived types can override any of
 * them.
 */
using System;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    public class HistoricoPesquisa : DomainBaseRepository<HistoricoPesquisa, IHistoricoPesquisaRepository>
    {
        public virtual int Id { get; set; }

        public virtual int Usuario { get; set; }

        public virtual int TipoPesquisa { get; set; }

        public virtual string Filtro { get; set; }

        public virtual string FiltroFormatado { get; set; }

        public virtual DateTime Data { get; set; }

        public virtual bool Selecionado { get; set; }

        /// <summary>
        /// Computed from Selecionado for display: a selected entry yields "icone-pin ativo",
        /// otherwise only "icone-pin".
        /// </summary>
        public virtual string SelecionadoClass
        {
            get { return Selecionado ? "icone-pin ativo" : "icone-pin"; }
        }
    }
}
