namespace GalraRo.Fiscal
{
    using System.ComponentModel;
    using GalraRo.Core.Enums;
    using GalraRo.Data.NHibernate.Mapping.EnumMapper;

    /// <summary>
    /// Representa a enumeração da situação de NFe.
    /// </summary>
    [TypeConverter(typeof(EnumConverter<SituacaoNFe>))]
    public enum SituacaoNFe
    {
        /// <summary>
        /// Relacionado ao envio-falha de comunicação
        /// </summary>
        [StringValue("A", "Envio-Falha de Comunicação")]
        EnvioFalhaComunicacao,

        /// <summary>
        /// Relacionado ao cancelamento falha de comunicação
        /// </summary>
        [StringValue("J", "Cancelamento-Falha de Comunicação")]
        CancelamentoFalhaComunicacao,

        /// <summary>
        /// Relacionado a inutilização-falha de comunicação
        /// </summary>
        [StringValue("L", "Inutilização-Falha de Comunicação")]
        InutilizacaoFalhaComunicacao,

        /// <summary>
        /// Relacionado a contingência-Aguardando envio
        /// </summary>
        [StringValue("H", "Contingência-Aguardando Envio")]
        ContingenciaAguardandoEnvio,

        /// <summary>
        /// Relacionado ao envio-Sem retorno
        /// </summary>
        [StringValue("C", "Envio-Sem Retorno")]
        EnvioSemRetorno,

        /// <summary>
        /// Relacionado ao Cancelamento-Sem Retorno
        /// </summary>
        [StringValue("K", "Cancelamento-Sem Retorno")]
        CancelamentoSemRetorno,

        /// <summary>
        /// Relacionado a Inutilização-Sem retorno
        /// </summary>
        [StringValue("M", "Inutilização-Sem Retorno")]
        InutilizacaoSemRetorno,

        /// <summary>
        /// Relacionado a Contingencia-Sem Retorno
        /// </summary>
        [StringValue("E", "Contingência-Sem Retorno")]
        ContingenciaSemRetorno,

        /// <summary>
        /// Relacionado ao envio-com rejeição
        /// </summary>
        [StringValue("B", "Envio-Com Rejeição")]
        EnvioComRejeicao,

        /// <summary>
        /// Relacionado ao Cancelamento-Com rejeição por inconsistência
        /// </summary>
        [StringValue("P", "Cancelamento-Com Rejeição por Inconsistência")]
        CancelamentoComRejeicaoPorInconsistencia,

        /// <summary>
        /// Relacionado ao Cancelamento-Com rejeição por nota inexistente
        /// </summary>
        [StringValue("N", "Cancelamento-Com Rejeição por Nota Inexistente")]
        CancelamentoComRejeicaoPorNotaInexistente,

        /// <summary>
        /// Relacionado ao inutilização-com rejeição
        /// </summary>
        [StringValue("Q", "Inutilização-Com Rejeição")]
        InutilizacaoComRejeicao,

        /// <summary>
        /// Relacionado a contingência-com rejeição
        /// </summary>
        [StringValue("G", "Contingência-Com Rejeição")]
        ContingenciaComRejeicao,

        /// <summary>
        /// Relacionado ao envio-Aguardando envio para SEFAZ
        /// </summary>
        [StringValue("1", "Envio-Aguardando Envio para SEFAZ")]
        EnvioAguardandoEnvioParaSEFAZ,

        /// <summary>
        /// Relacionado ao cancelamento-Aguardando envio para SEFAZ
        /// </summary>
        [StringValue("4", "Cancelamento-Aguardando Envio para SEFAZ")]
        CancelamentoAguardandoEnvioParaSEFAZ,

        /// <summary>
        /// Relacionado ao inutilização-Aguardando envio para SEFAZ
        /// </summary>
        [StringValue("3", "Inutilização-Aguardando Envio para SEFAZ")]
        InutilizacaoAguardandoEnvioParaSEFAZ,

        /// <summary>
        /// Relacionado a Contigencia-Aguardando envio para SEFAZ
        /// </summary>
        [StringValue("5", "Contingênca-Aguardando Envio para SEFAZ")]
        ContingencaAguardandoEnvioParaSEFAZ,

        /// <summary>
        /// Relacionado ao envio-Aguardando processamento retaguarda
        /// </summary>
        [StringValue("6", "Envio-Aguardando Processamento Retaguarda")]
        EnvioAguardandoProcessamentoRetaguarda,

        /// <summary>
        /// Relacionado ao cancelamento-Aguardando processamento retagurda
        /// </summary>
        [StringValue("8", "Cancelamento-Aguardando Processamento Retaguarda")]
        CancelamentoAguardandoProcessamentoRetaguarda,

        /// <summary>
        /// Relacionado ao envio-inutilizaçãoAguardando processamento retaguarda
        /// </summary>
        [StringValue("7", "Inutilização-Aguardando Processamento Retaguarda")]
        InutilizacaoAguardandoProcessamentoRetaguarda,

        /// <summary>
        /// Relacionado ao envio-Contingência-Aguardando processamento retaguarda
        /// </summary>
        [StringValue("9", "Contingência-Aguardando Processamento Retaguarda")]
        ContingenciaAguardandoProcessamentoRetaguarda,

        /// <summary>
        /// Relacionado ao envio-Em processamento na SEFAZ 
        /// </summary>
        [StringValue("2", "Envio-Em Processamento na SEFAZ")]
        EnvioEmProcessamentoNaSEFAZ,

        /// <summary>
        /// Relacionado ao cancelamento-Em processamento na SEFAZ 
        /// </summary>
        [StringValue("X", "Cancelamento-Em Processamento na SEFAZ")]
        CancelamentoEmProcessamentoNaSEFAZ,

        /// <summary>
        /// Relacionado ao inutilização-Em processamento na SEFAZ 
        /// </summary>
        [StringValue("Y", "Inutilização-Em Processamento na SEFAZ")]
        InutilizacaoEmProcessamentoNaSEFAZ,

        /// <summary>
        /// Relacionado ao contingência-Em processamento na SEFAZ
        /// </summary>
        [StringValue("Z", "Contingência-Em Processamento na SEFAZ")]
        ContingenciaEmProcessamentoNaSEFAZ,

        /// <summary>
        /// Relacionado ao envio-Processado com sucesso
        /// </summary>
        [StringValue("R", "Envio-Processado Com Sucesso")]
        EnvioProcessadoComSucesso,

        /// <summary>
        /// Relacionado ao inutilização-Processado com sucesso
        /// </summary>
        [StringValue("T", "Inutilização-Processado Com Sucesso")]
        InutilizacaoProcessadoComSucesso,

        /// <summary>
        /// Relacionado a contigência-Processado com sucesso
        /// </summary>
        [StringValue("V", "Contingência-Processado Com Sucesso")]
        ContingenciaProcessadoComSucesso,

        /// <summary>
        /// Relacionado a contingência-Aguardando envio para SEFAZ [ DPEC ]
        /// </summary>
        [StringValue("U", "Contingência-Aguardando Envio para SEFAZ [ DPEC ]")]
        ContingenciaAguardandoEnvioParaSEFAZDPEC,

        /// <summary>
        /// Relacionad a contingência-Em processamento na SEFAZ [ DPEC ]
        /// </summary>
        [StringValue("O", "Contingência-Em Processamento na SEFAZ [ DPEC ]")]
        ContingenciaEmProcessamentoNaSEFAZDPEC,

        /// <summary>
        /// Relacionado a denegada-Aguardando denegação da nota fiscal
        /// </summary>
        [StringValue("99", "Denegada-Aguardando denegação da nota fiscal")]
        DenegadaAguardandoDenegacaoNotaFiscal,

        /// <summary>
        /// Relacionado a denegação-Processado com sucesso
        /// </summary>
        [StringValue("D", "Denegação-Processado Com Sucesso")]
        DenegacaoProcessadoComSucesso
    }
}
