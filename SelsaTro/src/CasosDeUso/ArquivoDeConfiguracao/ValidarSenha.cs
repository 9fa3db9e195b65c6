/*
 * Treats a password as valid when reading the configuration with it yields an object. Exceptions
 * from the read propagate rather than becoming false.
 */
using System.Management.Automation;

namespace SelsaTro.CasosDeUso.ArquivoDeConfiguracao
{
    public class ValidarSenha
    {
        public bool validar(string enderecoScriptConfiguracoes,
            string enderecoArquivoConfiguracao, string senha)
        {

            var configuracoes = new ObterConfiguracoes().
                obter(enderecoScriptConfiguracoes, enderecoArquivoConfiguracao, senha);

            return configuracoes != null;
        }
    }
}
