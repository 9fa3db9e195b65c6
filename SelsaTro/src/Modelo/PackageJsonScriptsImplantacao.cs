/*
 * Data class with a single settable Version string.
 */
namespace SelsaTro.Modelo
{
    public class PackageJsonScriptsImplantacao
    {
        public string Version { get; set; }
    }
}
