/*
 * Maps modules, functionalities and actions from the repositories into contract objects in
 * read-only transactions, returning null rather than an empty list when nothing is found.
 * ListarAcoesFuncionalidadeUsuario merges a functionality's registration actions with one user's
 * stored permissions. SalvarPermissoesAcoesFuncionalidade hands such a list back to the
 * functionality entity in a writable transaction.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum.Contratos.Seguranca;
using GalraRo.Core;
using GalraRo.Core.Security;
using GalraRo.Dominio.Entidades.Seguranca;
using GalraRo.Dominio.Repositorios.Seguranca;
using GalraRo.Seguranca.Servicos.Spec;
using GalraRo.Spring.Data;
using Spring.Transaction.Interceptor;

namespace GalraRo.Seguranca.Dominio.Servicos
{
    public class ModuloService : IModuloService
    {
        #region Metodos de instancia

        [Transaction(ReadOnly = true)]
        public IList<ModuloBasicoContract> Listar()
        {
            var modulos = DomainBaseNoRules<Modulo, IModuloRepository>.Repository.Listar();
            return modulos == null || !modulos.Any() ? null : TransformHelper.TransformList<ModuloBasicoContract>(modulos);
        }

        [Transaction(ReadOnly = true)]
        public IList<FuncionalidadeContract> ListarFuncionalidades(int codigoModulo)
        {
            var modulo = DomainBaseNoRules<Modulo, IModuloRepository>.Repository.Get(codigoModulo);
            // Returns null when the module is missing or its Funcionalidades is null; an empty
            // collection is still transformed.
            return modulo == null || modulo.Funcionalidades == null ? null : TransformHelper.TransformList<FuncionalidadeContract>(modulo.Funcionalidades);
        }

        [Transaction(ReadOnly = true)]
        public FuncionalidadeContract ObterFuncionalidade(int codigoFuncionalidade)
        {
            var funcionalidade = DomainBaseNoRules<Funcionalidade, IFuncionalidadeRepository>.Repository.Get(codigoFuncionalidade);
            return funcionalidade == null ? null : TransformHelper.Transform<FuncionalidadeContract>(funcionalidade);
        }

        [Transaction(ReadOnly = true)]
        public IList<AcaoContract> ListarAcoesFuncionalidadeUsuario(int codigoUsuario, int codigoFuncionalidade)
        {
            var funcionalidade = Funcionalidade.Obter(codigoFuncionalidade);
            var acoes = funcionalidade.AcoesCadastro != null && funcionalidade.AcoesCadastro.Any() ? TransformHelper.TransformList<AcaoContract>(funcionalidade.AcoesCadastro) : null;
            var auxPermissoes = DomainBaseRepository<UsuarioFuncionalidadeAcao, IUsuarioFuncionalidadeAcaoRepository>.Repository.Listar(codigoUsuario);
            // With no stored permissions, every action keeps Permitido as transformed; the method
            // also returns null when the functionality has no actions.
            if (auxPermissoes == null || !auxPermissoes.Any() || acoes == null || !acoes.Any()) return acoes;
            foreach (var acao in acoes)
            {
                // Permissions are matched on both functionality and action code. An action without
                // a matching row gets null rather than false, so callers can tell it apart from an
                // explicit denial.
                var auxPermissao = auxPermissoes.FirstOrDefault(a => a.Funcionalidade.Codigo == codigoFuncionalidade && a.Acao.Codigo == acao.Codigo);
                acao.Permitido = auxPermissao == null ? (bool?)null : auxPermissao.Permitido;
            }
            return acoes;
        }

        [Transaction]
        public void SalvarPermissoesAcoesFuncionalidade(int codigoUsuario, int codigoFuncionalidade, IList<AcaoContract> acoes)
        {
           var funcionalidade = Funcionalidade.Obter(codigoFuncionalidade);
           funcionalidade.AdicionarPermissaoAcoes(codigoUsuario, acoes);
        }

        #endregion
    }
}
