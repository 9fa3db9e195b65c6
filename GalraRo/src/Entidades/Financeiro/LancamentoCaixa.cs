/*
 * Repository-backed cash entry recording a value paid on a date for a Filial and a Pedido, with
 * its document type held as an Item.
 */
using GalraRo.Repositorios.Financeiro;
using GalraRo.Spring.Data;
using GalraRo.Entidades.Empresa;
using System;
using GalraRo.Entidades.Venda;
using GalraRo.Entidades.Comum;

namespace GalraRo.Entidades.Financeiro
{
    public class LancamentoCaixa : DomainBaseRepository<LancamentoCaixa, ILancamentoCaixaRepository>
    {
        #region Propriedades

        public virtual int Codigo { get; set; }
        /// <summary>
        /// Not nullable here, unlike DocumentoOrigem's payment date, so every entry has a payment
        /// date, possibly the default.
        /// </summary>
        public virtual DateTime DataPagamento { get; set; }
        public virtual Filial Filial { get; set; }
        public virtual Pedido Pedido { get; set; }
        public virtual Item TipoDocumento { get; set; }
        public virtual double Valor { get; set; }

        #endregion
    }
}
