using System;

namespace GalraRo.Instalador.Entities
{
    /// <summary>
    /// Representa um registro que um software deixa em chave de desinstalacao do Windows.
    /// Usado pelo instalador para decidir se um software esta de fato instalado.
    /// </summary>
    public class RegistroDeSoftware
    {
        /// <summary>
        /// Hive onde o registro foi encontrado. Ex.: "LocalMachine".
        /// </summary>
        public string Hive { get; set; }

        /// <summary>
        /// Nome da subchave de Uninstall que representa o software.
        /// Para instaladores MSI costuma ser o ProductCode (GUID entre chaves).
        /// </summary>
        public string ChaveRegistro { get; set; }

        /// <summary>
        /// These values are copied as read from the subkey and stay null when the subkey lacks
        /// them.
        /// </summary>
        public string DisplayName { get; set; }

        public string DisplayVersion { get; set; }

        public string UninstallString { get; set; }

        public string QuietUninstallString { get; set; }

        /// <summary>
        /// A ChaveRegistro representa um ProductCode de MSI (GUID entre chaves).
        /// </summary>
        public bool EhProductCodeMsi => !string.IsNullOrEmpty(ChaveRegistro)
            && ChaveRegistro.StartsWith("{")
            && ChaveRegistro.EndsWith("}");

        /// <summary>
        /// Used for log lines. Null fields print as empty text.
        /// </summary>
        public override string ToString() => Hive + "\\" + ChaveRegistro + " => '" + DisplayName + "' versao '" + DisplayVersion + "'";
    }
}
