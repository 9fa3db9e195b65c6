/*
 * Numeric codes for additional data entries, for aditivo entries and for additional data types,
 * all as plain enums without attributes.
 */
namespace GalraRo.Comum
{
    public enum CodigosDadoAdicional
    {
        AreaVendaPrecoCompraFranquia = 38076,
        CodigoParaIntegracaoExterna = 34755,
        InscricaoEstadual = 3009,
        CpfCnpj = 9038
    }

    public enum CodigosAditivo
    {
        /// <summary>
        /// Same number as CodigosDadoAdicional.CodigoParaIntegracaoExterna, 34755.
        /// </summary>
        CodigoParaIntegracaoExternaFormaPagamento = 34755,
        CodigoParaIntegracaoExternaTipoDocumentomento = 27879,
        CodigoParaIntegracaoExternaAdministradoraCartao = 27880,
        // Names the promotion plans read the same integration codes under.
        FormaPagamentoParcelamento = CodigoParaIntegracaoExternaFormaPagamento,
        /// <summary>
        /// TipoDocumentoPedV and TipoDocumentoPedFaturar share the value 27879 with
        /// CodigoParaIntegracaoExternaTipoDocumentomento. Converting 27879 back to a name therefore
        /// cannot tell these three members apart.
        /// </summary>
        TipoDocumentoPedV = CodigoParaIntegracaoExternaTipoDocumentomento,
        TipoDocumentoPedFaturar = CodigoParaIntegracaoExternaTipoDocumentomento
    }

    public enum TipoDadoAdicional
    {
        Caracter = 1013,
        Numerico = 1014,
        DataHora = 1015,
        TextoLongo = 1016,
        Identidade = 21611,
    }    
}
