/*
 * Data contract for a document type listed per payment form by
 * IFormaPagamentoService.ListarTiposDocumento; its TipoParcela field is a plain int rather than
 * the TipoParcela enum.
 */
using GalraRo.Core;

namespace GalraRo.Financeiro.Contratos
{
    public class TipoDocumentoContract : ContractBase
    {
        public int Cid { get; set; }

        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public int Tipo { get; set; }

        public int TipoParcela { get; set; }

        public int QuantidadeMinimaParcelaVista { get; set; }

        public int QuantidadeMaximaParcelaVista { get; set; }
    }
}
