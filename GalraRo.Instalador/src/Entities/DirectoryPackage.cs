using System.IO;

namespace GalraRo.Instalador.Entities
{
	//le pacotes xml que contem pacotes tipo pasta, sem extensao nenhuma
	//apenas uma string dizendo o nome do diretorio a ser criado
	public class DirectoryPackage : Package
    {
        public string Directory { get; set; }
		public override void Execute()
		{
            // Creates any missing parent folders and does nothing if the folder already exists.
            System.IO.Directory.CreateDirectory(this.Directory);
		}

        public override string GetInstalledFolder() => this.Directory;
    }
}
