/*
 * Contract for running an installation script with a configuration file, public key and password,
 * reporting log lines and completion through events.
 */
namespace SelsaTro.CasosDeUso
{
    public interface IExecutarScriptInstalacao
    {
        event System.Action<string> LogEmitido;
        event System.Action Concluido;

        void executar(string enderecoScriptInstalacao, string enderecoArquivoConfiguracao, 
            string enderecoChavePublica, string senha);
    }
}
