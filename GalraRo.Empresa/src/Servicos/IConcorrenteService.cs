/*
 * Declares a WCF service contract whose one operation returns the competitor list.
 */
using GalraRo.Core;
using GalraRo.Empresa.Contratos;
using System.Collections.Generic;
using System.ServiceModel;

namespace GalraRo.Empresa.Servicos
{
    [ServiceContract]
    [ObjectMap("ConcorrenteService")]
    public interface IConcorrenteService
    {
        /// <summary>
        /// Takes no arguments, so no filtering happens here.
        /// </summary>
        [OperationContract]
        IList<ConcorrenteContract> ListarConcorrentes();
    }
}
