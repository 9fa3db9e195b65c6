using GalraRo.Core.Logging;
using GalraRo.Windows;

namespace GalraRo.Instalador.Entities
{
	//le pacotes xml que contem pacotes tipo pip, python, sem extensao nenhuma
	//apenas uma string dizendo o nome do pacote e outro com a versao. Ele faz
	//python -m pip install --force-reinstall NomeDoPacote==Versao
	public class PythonPackage : Package
	{
        public string NameInPythonImport {get; set;}

        public override void Execute()
		{
            var log = new LogMU(new[] { "PythonPackage.Execute" });
            log.Debug($"instalando pacote {Name} versao {Version}");

			// --force-reinstall reinstalls even when that exact version is present. Name and
			// Version are inserted unquoted, and the fixed path matches TargetPythonPath.
			var exitCode = @"C:\galraroWeb\python\python.exe".Execute($"-m pip install --force-reinstall {Name}=={Version}");
			// A non-zero pip exit aborts the package with its code.
			if (exitCode != 0)
			{
				throw new System.Exception($"Falha ao instalar pacote python {Name}=={Version}. Codigo de saida: {exitCode}");
			}
		}

        // O pacote fica no python de PythonInstallerMaintenance.TargetPythonPath.
        public override string GetInstalledFolder() => System.IO.Path.GetDirectoryName(PythonInstallerMaintenance.TargetPythonPath);
	}
}
