/*
 * Lists the cities of a state given its numeric code; tagged "CidadeRepository" for mapping.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorios
{
    [ObjectMapAttribute("CidadeRepository")]
    public interface ICidadeRepository
    {
        IList<Cidade> ListarCidadesPorEstado(int codigoEstado);
    }
}
