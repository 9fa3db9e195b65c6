/*
 * Lists the stages of a shipment's history, each tagged with a StringValue code and a description,
 * and converted through EnumConverter.
 */
using System.ComponentModel;
using GalraRo.Core.Enums;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;

namespace GalraRo.Transporte
{
    [TypeConverter(typeof(EnumConverter<SituacaoHistoricoExpedicao>))]
    public enum SituacaoHistoricoExpedicao
    {
        /// <summary>
        /// Each StringValue code matches its numeric value, "1" through "5". No member is zero, so
        /// default(SituacaoHistoricoExpedicao) is 0 and matches no named stage.
        /// </summary>
        [StringValue("1", "Faturada e aguardando liberação de mercadoria")]
        FaturadaAguardandoLiberacaoMercadoria = 1,
        [StringValue("2", "Selecionando transportadora e carregando")]
        SelecionandoTransportadoraCarregando = 2,
        [StringValue("3", "Em poder da transportadora")]
        EmPoderDaTransportadora = 3,
        [StringValue("4", "Já entregue")]
        JaEntregue = 4,
        [StringValue("5", "Nota Fiscal devolvida")]
        NotaFiscalDevolvida = 5
    }
}
