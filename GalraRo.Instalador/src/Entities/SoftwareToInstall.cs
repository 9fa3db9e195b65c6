/*
 * Holds a software name, its slug and whether it is selected.
 */
namespace GalraRo.Instalador.Entities
{
	public class SoftwareToInstall
	{
        public string Name { get; set; }
        public string Slug { get; set; }
        public bool IsSelected { get; set; }
    }
}
