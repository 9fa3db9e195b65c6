using System.Collections.Generic;
using GalraRo.Comum.Contratos.Seguranca;

namespace GalraRo.Seguranca.Servicos.Spec
{
    /// <summary>
    /// Serviço de módulos da geração anterior (GalraRo.Seguranca.Dominio ModuloService), sobre os contratos de 021.
    /// </summary>
    public interface IModuloService
    {
        IList<ModuloBasicoContract> Listar();

        IList<FuncionalidadeContract> ListarFuncionalidades(int codigoModulo);

        FuncionalidadeContract ObterFuncionalidade(int codigoFuncionalidade);

        IList<AcaoContract> ListarAcoesFuncionalidadeUsuario(int codigoUsuario, int codigoFuncionalidade);

        void SalvarPermissoesAcoesFuncionalidade(int codigoUsuario, int codigoFuncionalidade, IList<AcaoContract> acoes);
    }
}
