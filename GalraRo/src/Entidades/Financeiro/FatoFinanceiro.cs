/*
 * Repository-backed record tying an AtoFinanceiro to a DataConciliado; the date is not nullable,
 * so an unset one reads as DateTime's default.
 */
using GalraRo.Repositorios.Financeiro;
using GalraRo.Spring.Data;
using System;

namespace GalraRo.Entidades.Financeiro
{
    public class FatoFinanceiro : DomainBaseRepository<FatoFinanceiro, IFatoFinanceiroRepository>
    {
        #region Propriedades

        public virtual int Codigo { get; set; }
        public virtual AtoFinanceiro AtoFinanceiro { get; set; }
        public virtual DateTime DataConciliado { get; set; }

        #endregion
    }
}
