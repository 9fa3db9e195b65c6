/*
 * Repository-backed base record for ContaPagar and ContaReceber, holding the document's number,
 * branch, amounts and dates; its Situacao and TipoVencimento are Categoria links and its document
 * type is an Item.
 */
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Comum;
using System;
using GalraRo.Repositorios.Financeiro;
using GalraRo.Spring.Data;
using GalraRo.Comum;

namespace GalraRo.Entidades.Financeiro
{
    public class DocumentoOrigem : DomainBaseRepository<DocumentoOrigem, IDocumentoOrigemRepository>
    {
        #region Propriedades

        public virtual int Codigo { get; set; }
        public virtual int CodigoDocumentoOrigem { get; set; }
        /// <summary>
        /// DataPagamento is nullable while DataVencimento is not, so a due date always has a value,
        /// possibly the default, and a payment date may be absent.
        /// </summary>
        public virtual DateTime? DataPagamento { get; set; }
        public virtual DateTime DataVencimento { get; set; }
        public virtual Filial Filial { get; set; }
        public virtual string Numero { get; set; }
        public virtual Categoria Situacao { get; set; }
        public virtual Item TipoDocumento { get; set; }
        public virtual Categoria TipoVencimento { get; set; }
        public virtual double Valor { get; set; }
        public virtual double ValorPago { get; set; }

        public virtual SituacaoPrevisao SituacaoPrevisao { get; set; }
        #endregion
    }
}
