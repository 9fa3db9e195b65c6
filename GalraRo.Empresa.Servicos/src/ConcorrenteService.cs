using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Empresa.Contratos;
using GalraRo.Entidades.Empresa;
using Spring.Transaction.Interceptor;

namespace GalraRo.Empresa.Servicos
{
    /// <summary>
    /// The competitors a lost quote can name (GalraRo PerdaCotacao.DefinirConcorrente), as
    /// IConcorrenteRepository lists them.
    /// </summary>
    public class ConcorrenteService : IConcorrenteService
    {
        [Transaction(ReadOnly = true)]
        public IList<ConcorrenteContract> ListarConcorrentes()
        {
            return Concorrente.Repository.ListarConcorrentes().TransformList<ConcorrenteContract>();
        }
    }
}
