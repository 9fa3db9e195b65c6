/*
 * Lists every state through one parameterless query; tagged "EstadoRepository".
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorios
{
    [ObjectMapAttribute("EstadoRepository")]
    public interface IEstadoRepository
    {
        IList<Estado> ListarEstados();
    }
}
