/*
 * Serves security modules, their functionalities and actions to callers as contract objects,
 * mapping domain entities through Transform and TransformList, and stores a user's action
 * permissions for a functionality. Every query runs in a read-only transaction, and the save runs
 * in a read-write one, handing the work to the functionality entity. Several queries return null
 * instead of an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Core;
using GalraRo.Entidades.Seguranca;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Seguranca.Contratos;
using GalraRo.Spring.Data;
using Spring.Transaction.Interceptor;

namespace GalraRo.Seguranca.Servicos
{
    public class ModuloService : IModuloService
    {
        [Transaction(ReadOnly = true)]
        public IList<ModuloBasicoContract> Listar()
        {
            var modulos = DomainBaseNoRules<Modulo, IModuloRepository>.Repository.Listar();
            // A null or empty repository result gives null, not an empty list, so callers must
            // check for null.
            return ((modulos != null) && modulos.Any()) ? modulos.TransformList<ModuloBasicoContract>() : null;
        }

        [Transaction(ReadOnly = true)]
        public IList<AcaoContract> ListarAcoesFuncionalidadeUsuario(int codigoUsuario, int codigoFuncionalidade)
        {
            var funcionalidade = Funcionalidade.Obter(codigoFuncionalidade);
            // An empty set of registration actions becomes null, which skips the merge below and
            // is returned as null.
            var acoesCadastro = ((funcionalidade.AcoesCadastro != null) && funcionalidade.AcoesCadastro.Any()) ? funcionalidade.AcoesCadastro.TransformList<AcaoContract>() : null;
            // Loads all of the user's permissions across functionalities; the lambda below narrows
            // them in memory to this functionality.
            var permissoesUsuario = DomainBaseRepository<UsuarioFuncionalidadeAcao, IUsuarioFuncionalidadeAcaoRepository>.Repository.Listar(codigoUsuario);
            if (((permissoesUsuario != null) && permissoesUsuario.Any()) && ((acoesCadastro != null) && acoesCadastro.Any()))
            {
                foreach (var acao in acoesCadastro)
                {
                    // Each action takes the Permitido of the first permission whose functionality
                    // and action codes both match; with no match, for example action 5 with no
                    // permission row, it is set to null.
                    acao.Permitido = permissoesUsuario.FirstOrDefault(
                                                                      a =>
                                                                      (a.Funcionalidade.Codigo ==
                                                                       codigoFuncionalidade) &&
                                                                      (a.Acao.Codigo ==
                                                                       acao.Codigo))
                                                      ?.Permitido;
                }
            }
            return acoesCadastro;
        }

        [Transaction(ReadOnly = true)]
        public IList<AcaoContract> ListarAcoesPorFuncionalidade(int codigoFuncionalidade)
        {
            // A null Acoes collection gives null.
            return Funcionalidade.Obter(codigoFuncionalidade).Acoes?.TransformList<AcaoContract>();
        }

        [Transaction(ReadOnly = true)]
        public IList<FuncionalidadeContract> ListarFuncionalidades(int codigoModulo)
        {
            var modulo = DomainBaseNoRules<Modulo, IModuloRepository>.Repository.Get(codigoModulo);
            // Null when the module is not found or has no functionality collection; sorts by
            // description before mapping.
            return modulo?.Funcionalidades?.OrderBy(f => f.Descricao).TransformList<FuncionalidadeContract>();
        }

        [Transaction(ReadOnly = true)]
        public FuncionalidadeContract ObterFuncionalidade(int codigoFuncionalidade)
        {
            var funcionalidade = DomainBaseNoRules<Funcionalidade, IFuncionalidadeRepository>.Repository.Get(codigoFuncionalidade);
            return (funcionalidade != null) ? funcionalidade.Transform<FuncionalidadeContract>() : null;
        }

        /// <summary>
        /// The only write here, so the transaction is not read-only; the entity's
        /// AdicionarPermissaoAcoes makes its changes inside it.
        /// </summary>
        [Transaction]
        public void SalvarPermissoesAcoesFuncionalidade(int codigoUsuario, int codigoFuncionalidade, IList<AcaoContract> acoes)
        {
            var funcionalidade = Funcionalidade.Obter(codigoFuncionalidade);
            funcionalidade.AdicionarPermissaoAcoes(codigoUsuario, acoes);
        }
    }
}
