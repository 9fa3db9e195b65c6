/*
 * WCF contract for browsing modules, their functionalities and actions, and for reading and saving
 * one user's action permissions. Listar returns module summaries, ListarFuncionalidades and
 * ObterFuncionalidade go down to functionalities, and ListarAcoesPorFuncionalidade lists a
 * functionality's actions. ListarAcoesFuncionalidadeUsuario reads the actions for a user and
 * functionality code pair, and SalvarPermissoesAcoesFuncionalidade writes a list of actions for
 * the same pair. Every operation declares GenericFaultException as its fault contract.
 */
using GalraRo.Core;
using GalraRo.Core.Services;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Seguranca.Contratos;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace GalraRo.Seguranca.Servicos
{
    [ServiceContract]
    [ObjectMap("ModuloService")]
    public interface IModuloService
    {
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ModuloBasicoContract> Listar();

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<AcaoContract> ListarAcoesFuncionalidadeUsuario(Int32 codigoUsuario,
            Int32 codigoFuncionalidade);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<AcaoContract> ListarAcoesPorFuncionalidade(Int32 codigoFuncionalidade);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<FuncionalidadeContract> ListarFuncionalidades(Int32 codigoModulo);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        FuncionalidadeContract ObterFuncionalidade(Int32 codigoFuncionalidade);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void SalvarPermissoesAcoesFuncionalidade(Int32 codigoUsuario, Int32 codigoFuncionalidade,
            IList<AcaoContract> acoes);
    }
}
