/*
 * Persisted chart-of-accounts record with a code and date range, loaded and saved through
 * IPlanoContasRepository.
 */
using GalraRo.Repositorios.Contabilidade;
using GalraRo.Spring.Data;
using System;

namespace GalraRo.Entidades.Contabilidade
{
    /// <summary>
    /// Chart of accounts valid between PeriodoInicial and PeriodoFinal.
    /// </summary>
    public class PlanoContas : DomainBaseRepository<PlanoContas, IPlanoContasRepository>
    {
        #region Propriedades

        public virtual int Codigo { get; set; }
        /// <summary>
        /// Both bounds are non-nullable DateTime, so every plan holds a start and an end date.
        /// </summary>
        public virtual DateTime PeriodoInicial { get; set; }
        public virtual DateTime PeriodoFinal { get; set; }

        #endregion
    }
}
