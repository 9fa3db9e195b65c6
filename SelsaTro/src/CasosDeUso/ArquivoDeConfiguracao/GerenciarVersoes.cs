/*
 * Compares a configuration file's version with a model file's and upgrades it by running
 * PowerShell scripts whose paths come from ConfiguracoesAtualizador. Version reads go through
 * ObterConfiguracoes, which parses the "versao" property as an integer. The upgrade first restores
 * a plain copy when only the encrypted file exists. It then requires both the plain file and the
 * model, updates the plain file in place, and re-encrypts it when the settings force encrypted
 * files.
 */
using System;
using System.IO;
using System.Management.Automation;
using System.Xaml.Schema;

namespace SelsaTro.CasosDeUso.ArquivoDeConfiguracao
{
    public class GerenciarVersoes
    { 

        /// <summary>
        /// The model is read with a null password. If obter returns null, the property access
        /// throws. If "versao" is not a string, `as` yields null and int.Parse throws.
        /// </summary>
        public int obterVersaoArquivoConfiguracaoModelo()
        {
            var configuracoesAtualizador = new ConfiguracoesAtualizador();

            return int.Parse(
               new ObterConfiguracoes()
              .obter(
                  configuracoesAtualizador.enderecoScriptConfiguracoes(),
                  configuracoesAtualizador.enderecoArquivoConfiguracaoModelo(),
                  null)
              .Properties["versao"].Value as string
              );
        }

        /// <summary>
        /// This is the same read as for the model, but on the current file, with the password
        /// passed to the configuration script.
        /// </summary>
        public int obterVersaoArquivoConfiguracaoAtual(string senha)
        {
            var configuracoesAtualizador = new ConfiguracoesAtualizador();

            return int.Parse(
               
                new ObterConfiguracoes()
               .obter(
                   configuracoesAtualizador.enderecoScriptConfiguracoes(),
                   configuracoesAtualizador.enderecoArquivoConfiguracao(),
                   senha
                   )
               .Properties["versao"].Value as string
               );
        }

        /// <summary>
        /// Returns true only when the model version is strictly higher: model 5 against current 3
        /// gives true, while 5 against 5 or 5 against 7 gives false.
        /// </summary>
        public bool necessitaAtualizarVersao(string senhaArquivoCriptografado)
        {
            return obterVersaoArquivoConfiguracaoModelo() >
                    obterVersaoArquivoConfiguracaoAtual(senhaArquivoCriptografado);
        }

        public void atualizarArquivoConfiguracao(string senha)
        {
            var configuracoesAtualizador = new ConfiguracoesAtualizador();

            // Decryption runs only when the plain file is missing and an encrypted copy exists, so
            // this step never replaces an existing plain file.
            if (!File.Exists(configuracoesAtualizador.enderecoArquivoConfiguracao())
            &&  File.Exists(configuracoesAtualizador.enderecoArquivoConfiguracaoCriptografado()))
            {
               try
                {
                    decriptografarArquivoConfiguracao(senha, configuracoesAtualizador);
                }
               catch (Exception ex)
                { 
                    // Any decryption failure is rethrown with the encrypted file's path, and the
                    // original exception is kept as the inner one.
                    throw new GerenciarVersoesException(
                        "Falha o decriptografar arquivo de configuração "
                        + configuracoesAtualizador.enderecoArquivoConfiguracaoCriptografado()
                        
                        , ex);
                }
            }

            // This check comes after the decryption attempt, so it also catches a decryption that
            // returned without producing the plain file.
            if (!File.Exists(configuracoesAtualizador.enderecoArquivoConfiguracao()))
            {
                throw new GerenciarVersoesException(
                    "Arquivo de configuração "
                    + configuracoesAtualizador.enderecoArquivoConfiguracao()
                    + " não encontrado"
                    );
            }

            if (!File.Exists(configuracoesAtualizador.enderecoArquivoConfiguracaoModelo()))
            {
                throw new GerenciarVersoesException(
                    "Arquivo modelo "
                    + configuracoesAtualizador.enderecoArquivoConfiguracaoModelo()
                    + " não encontrado"
                    );
            }

            // The same path is passed as both the file to update and the output, so the plain file
            // is rewritten in place.
            atualizarArquivoConfiguracaoViaPowershell(configuracoesAtualizador);

            
            // Re-encryption happens only after the update call returns, using the configured
            // public key and the same password given for decryption.
            if (configuracoesAtualizador.forcarUsoDeArquivosCriptografados())
            {
                new CriptografarArquivoConfiguracao()
                .criptografar(
                    configuracoesAtualizador.enderecoArquivoConfiguracao(),
                    configuracoesAtualizador.enderecoScriptEncryptUtils(),
                    senha,
                    configuracoesAtualizador.enderecoChavePublica(),
                    true
                    );
                
            }


        }
       
        private void decriptografarArquivoConfiguracao(string senha,
            ConfiguracoesAtualizador configuracoesAtualizador)
        {
            using (PowerShell powerShell = PowerShell.Create())
            { 
                // Doubling single quotes keeps the path valid inside the single-quoted PowerShell
                // literal: C:\a'b becomes 'C:\a''b'. Passing false for useLocalScope dot-sources
                // into the global scope, so the loaded functions stay callable in this runspace.
                powerShell.AddScript("Set-ExecutionPolicy Bypass -Scope Process -Force; . '"
                   + (configuracoesAtualizador.enderecoScriptEncryptUtils() ?? string.Empty).Replace("'", "''")
                   + "'",
                   false).Invoke();
                // Clearing the commands makes the next Invoke run only the function call, not the
                // setup script again.
                powerShell.Commands.Clear();

                powerShell.AddCommand("mu.decriptografarArquivoConfiguracaoUsandoSenha")
                    .AddParameter("enderecoArquivoCriptografado",
                    configuracoesAtualizador.enderecoArquivoConfiguracaoCriptografado())
                    .AddParameter("enderecoArquivoDecriptografado",
                    configuracoesAtualizador.enderecoArquivoConfiguracao())
                    .AddParameter("senha", senha);

                var resultado  = powerShell.Invoke();

             }
        }

        /// <summary>
        /// Uses the same two-step pattern as decryption: load the update script, clear, then call
        /// its update function with the current file, the model and the output path.
        /// </summary>
        private void atualizarArquivoConfiguracaoViaPowershell(
            ConfiguracoesAtualizador configuracoesAtualizador)
        {
            using (PowerShell powerShell = PowerShell.Create())
            {
                powerShell.AddScript("Set-ExecutionPolicy Bypass -Scope Process -Force; . '"
                    + (configuracoesAtualizador.enderecoScriptAtualizarArquivoConfiguracao() ?? string.Empty).Replace("'", "''")
                    + "'",
                   false)
                .Invoke();
                powerShell.Commands.Clear();

                powerShell.AddCommand("mu.atualizarArquivoConfiguracao")
                    .AddParameter("enderecoArquivoConfiguracao", 
                       configuracoesAtualizador.enderecoArquivoConfiguracao())
                    .AddParameter("enderecoModeloArquivoConfiguracaoAtualizado",
                       configuracoesAtualizador.enderecoArquivoConfiguracaoModelo())
                    .AddParameter("enderecoArquivoConfiguracaoAtualizado",
                       configuracoesAtualizador.enderecoArquivoConfiguracao());

                var resultado = powerShell.Invoke();

            }
        }

    }
}
