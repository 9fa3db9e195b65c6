/*
 * Shipment history entry that ties an outgoing NotaFiscalSaida to a carrier, a situation, an
 * expected delivery date and the people involved.
 */
using System;
using GalraRo.Core.Enums;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;
using GalraRo.Transporte;

namespace GalraRo.Entidades.Transporte
{
    public class HistoricoExpedicao
    {
        public virtual int Codigo { get; set; }

        public virtual DateTime Data { get; set; }

        public virtual DateTime? DataPrevisaoEntrega { get; set; }

        public virtual string DescricaoSituacao
        {
            // Computed on each read from Situacao through EnumHelper, using the enum member's
            // name, so it is not stored separately.
            get { return EnumHelper.GetItemDescription(typeof (SituacaoHistoricoExpedicao),Situacao.ToString()); }
        }

        public virtual NotaFiscalSaida NotaFiscal { get; set; }

        public virtual string Observacao { get; set; }

        public virtual string Responsavel { get; set; }

        public virtual SituacaoHistoricoExpedicao? Situacao { get; set; }

        public virtual Transportadora Transportadora { get; set; }

        /// <summary>
        /// Usuário de utilização do sistema
        /// </summary>
        public virtual string Usuario { get; set; }
    }
}
