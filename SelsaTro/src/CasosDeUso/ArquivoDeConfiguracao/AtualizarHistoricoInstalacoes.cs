/*
 * Reads the configuration through ObterConfiguracoes, appends a timestamped commit entry to its
 * historicoInstalacoes array and writes it back through AlterarConfiguracoes.salvar. The same
 * script path, file path and password are used for both the read and the save, and the save must
 * follow the read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace SelsaTro.CasosDeUso.ArquivoDeConfiguracao
{
    public class AtualizarHistoricoInstalacoes
    {
        /// <summary>
        /// Appends one "yyyy-MM-dd-HH-mm:commit" entry to the installation history and saves the
        /// file.
        /// </summary>
        public void atualizar(
            
            string enderecoScriptConfiguracoes, 
            string enderecoArquivoConfiguracao, 
            string senha,
            string enderecoChavePublica,
            string identificadorCommit)
        {
            var configuracoes =  new ObterConfiguracoes().obter(enderecoScriptConfiguracoes,
                enderecoArquivoConfiguracao,
                senha);
            
            // The as-cast yields null when the property is absent or holds something other than an
            // object array, such as a single string.
            var historicoInstalacoes = (configuracoes.Properties["historicoInstalacoes"]?.Value as object[]);
            
            // A missing or non-array history starts a new list rather than failing.
            var registros = historicoInstalacoes != null ?
                historicoInstalacoes.ToList() :
                new List<object>();
                
            // Uses local time to the minute, so two installs in the same minute differ only by
            // their commit part.
            registros.Add($"{DateTime.Now:yyyy-MM-dd-HH-mm}:{identificadorCommit}");
            
            // A missing property is added rather than assigned, since setting Value on a null
            // lookup would throw.
            if (configuracoes.Properties["historicoInstalacoes"] == null)
                configuracoes.Properties.Add(new PSNoteProperty("historicoInstalacoes", registros.ToArray()));
            else
                configuracoes.Properties["historicoInstalacoes"].Value = registros.ToArray();

            // Passing false asks the save function not to delete the plain-text file.
            new AlterarConfiguracoes().salvar(
                enderecoArquivoConfiguracao, 
                enderecoScriptConfiguracoes,
                configuracoes, 
                senha, 
                enderecoChavePublica, 
                false
            );
        }
    }
}
