/*
 * Declares EstadoRules as an IEstadoRules implementation with no state and an empty constructor.
 */
using GalraRo.Regras.Comum;

namespace GalraRo.Dominio.Regras
{
    public class EstadoRules : IEstadoRules
    {
        public EstadoRules()
        {
        }
    }
}
