/*
 * Saved search entry for a user with a pinned flag; it gets a repository through
 * DomainBaseRepository and has no JSON mappings.
 */
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using System;

namespace GalraRo.Dominio.Entidades
{
    public class HistoricoPesquisa : DomainBaseRepository<HistoricoPesquisa, IHistoricoPesquisaRepository>
    {
        #region Properties
        public virtual int Id { get; set; }
        public virtual int Usuario { get; set; }
        public virtual int TipoPesquisa { get; set; }
        public virtual string Filtro { get; set; }
        public virtual string FiltroFormatado { get; set; }
        public virtual DateTime Data { get; set; }
        public virtual bool Selecionado { get; set; }

        /// <summary>
        /// Turns Selecionado into class names for the pin icon: true gives "icone-pin ativo", false
        /// gives "icone-pin". It is read-only and recomputed on each read.
        /// </summary>
        public virtual string SelecionadoClass
        {
            get
            {
                if (Selecionado)
                {
                    return "icone-pin ativo";
                }
                return "icone-pin";
            }
        }
        #endregion
    }
}
