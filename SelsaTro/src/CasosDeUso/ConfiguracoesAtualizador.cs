/*
 * Reads deployment settings from the application's appSettings section through
 * ConfigurationManager and turns them into script and file paths. Most path methods append a
 * backslash and a fixed file name to the diretorioScriptsImplantacao setting, which is used
 * exactly as written. Each call reads the setting again. The flag methods return true only for the
 * exact lowercase text "true".
 */
using SelsaTro.Comum;
using System.Configuration;

namespace SelsaTro.CasosDeUso
{
    public class ConfiguracoesAtualizador
    {
        public string enderecoScriptInstalacao()
        {
            // With diretorioScriptsImplantacao set to C:\scripts this yields
            // C:\scripts\executarInstalacaoCli.ps1. If the key is missing, Get returns null, and
            // concatenating null leaves just \executarInstalacaoCli.ps1.
            return ConfigurationManager.AppSettings.Get("diretorioScriptsImplantacao") +
                "\\executarInstalacaoCli.ps1";
        }

        public string enderecoScriptConfiguracoes()
        {
            return ConfigurationManager.AppSettings.Get("diretorioScriptsImplantacao") +
                "\\configuracoesGalraroWeb.ps1";
        }

        public bool forcarUsoDeArquivosCriptografados()
        {
            // The comparison is exact and case-sensitive, so "True", "1" or a missing key all give
            // false.
            return ConfigurationManager.AppSettings.Get("forcarUsoDeArquivosCriptografados") == "true";
        }

        public string enderecoChavePublica()
        {
            return ConfigurationManager.AppSettings.Get("enderecoChavePublica");
        }

        public string enderecoArquivoConfiguracao()
        {
            return ConfigurationManager.AppSettings.Get("enderecoArquivoConfiguracao");
        }

        public string enderecoArquivoConfiguracaoCriptografado()
        {
            // Derived from the plain path, so config.yaml becomes config.yaml.enc. Neither file is
            // checked for existence.
            return enderecoArquivoConfiguracao() + ".enc";
        }

        public string enderecoScriptEncryptUtils()
        {
            return ConfigurationManager.AppSettings.Get("diretorioScriptsImplantacao") + "\\encriptacao\\encryptUtils.ps1";
        }

        public string enderecoArquivoConfiguracaoModelo()
        {
            return ConfigurationManager.AppSettings.Get("diretorioScriptsImplantacao") + "\\galraroWeb-modelo.yaml";
        }

        public string enderecoScriptAtualizarArquivoConfiguracao()
        {
            return ConfigurationManager.AppSettings.Get("diretorioScriptsImplantacao") + "\\atualizarArquivoConfiguracao.ps1";
        }

        public string diretorioScriptsImplantacao()
        {
            return ConfigurationManager.AppSettings.Get("diretorioScriptsImplantacao");
        }

        public bool ignorarFechamentoSeVersaoDesatualizada()
        {
            return ConfigurationManager.AppSettings.Get("ignorarFechamentoSeVersaoDesatualizada") == "true";
        }
    }
}
