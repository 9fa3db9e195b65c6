/*
 * Outcome codes of a software version check, where zero means undetermined.
 */
namespace SelsaTro.CasosDeUso.VersoesSoftwares
{
    public enum RespostaVerificacaoVersaoSoftware
    {
        NAO_FOI_POSSIVEL_DETERMINAR = 0,
        VERSAO_OK = 1,
        VERSAO_DESATUALIZADA = 2,
        FALHA_FTP = 3,
    }
}
