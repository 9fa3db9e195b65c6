/*
 * Sale status enum with two conversion hooks: SituacaoVendaConverter for reading JSON and
 * EnumConverter for TypeConverter use. Members 0 to 5 have digit codes equal to their numbers,
 * while members 6 to 11 use letter codes. From ApenasOrcandoNaoFazReservaEstoque onward, the
 * numeric value and the code no longer match.
 */
using System.ComponentModel;

using GalraRo.Core.Enums;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using GalraRo.Comum.JsonConverters;
using Newtonsoft.Json;

namespace GalraRo.Comum
{
    [JsonConverter(typeof(SituacaoVendaConverter))]
    [TypeConverter(typeof(EnumConverter<SituacaoVenda>))]
    public enum SituacaoVenda
    {
        [StringValue("0", "Aguardando liberação")]
        AguardandoLiberacao = 0,

        [StringValue("1", "Aguardando faturamento")]
        AguardandoFaturamento = 1,

        [StringValue("2", "Faturado")]
        Faturado = 2,

        [StringValue("3", "Cancelado")]
        Cancelado = 3,

        [StringValue("4", "Não aprovado")]
        NaoAprovado = 4,

        [StringValue("5", "Pendente")]
        Pendente = 5,

        /// <summary>
        /// From here on the code is a letter, so code A corresponds to the value 6.
        /// </summary>
        [StringValue("A", "Apenas orçando, não faz reserva de estoque")]
        ApenasOrcandoNaoFazReservaEstoque = 6,

        [StringValue("E", "Orcamento de venda aguardando transferência")]
        EmUsoGeracaoNotaFiscal = 7,

        [StringValue("H", "Faturado parcialmente")]
        FaturadoParcialmente = 8,

        [StringValue("M", "Confirmação da montagem do orçamento interno")]
        ConfirmacaoMontagemOrcamentoInterno = 9,

        [StringValue("P", "Orçamento aguardando produção")]
        OrcamentoAguardandoProducao = 10,
        
        [StringValue("Q", "Orçamento em produção")]
        OrcamentoEmProducao = 11
    }
}
