/*
 * Process exit codes returned by the task tools: 0 on success and -1 on failure.
 */
namespace GalraRo.Instalador.Tools
{
    public struct Constantes
    {
        public const int SUCCESS = 0;
        public const int FAIL = -1;
    }
}
