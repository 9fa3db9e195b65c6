/*
 * Checks the module service's read paths on seeded rows, and that action permissions saved for a
 * user come back when they are listed. The permission test saves true and then false for the same
 * action, so the second pass overwrites the first and a run always ends with that permission
 * stored as false.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Seguranca.Contratos;
using GalraRo.Seguranca.Servicos;
using GalraRo.Spring.Services;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>GalraRo.Seguranca.Servicos ModuloService through ServiceContext (see UsuarioServiceTests) on the seeded web.* rows.</summary>
    public class ModuloServiceTests
    {
        private static IModuloService Servico => new ServiceContext<IModuloService>().Service;

        [Fact]
        public void ModulosFuncionalidadesEAcoesDoCadastro()
        {
            Assert.Equal(new[] { "CADASTRO", "ORCAMENTO" }, Servico.Listar().Select(m => m.Nome));
            Assert.Equal(new[] { "Clientes", "Descontos" }, Servico.ListarFuncionalidades(1).Select(f => f.Descricao));
            // Order matters: ALT comes before INC in both lists, and CONS appears only in
            // AcoesCadastro, not in ListarAcoesPorFuncionalidade.
            Assert.Equal(new[] { "ALT", "INC", "CONS" }, Servico.ObterFuncionalidade(1).AcoesCadastro.Select(a => a.Sigla));
            Assert.Equal(new[] { "ALT", "INC" }, Servico.ListarAcoesPorFuncionalidade(1).Select(a => a.Sigla));
        }

        [Fact]
        public void PermissoesSalvasVoltamNasAcoesDoUsuario()
        {
            // User 9001 is the tests' own: no other row reads it.
            foreach (var permitido in new[] { true, false })
            {
                // Saving code 3 is what changes CONC below, so this action code is the one listed
                // under that abbreviation.
                Servico.SalvarPermissoesAcoesFuncionalidade(9001, 2, new List<AcaoContract> { new AcaoContract { Codigo = 3, Permitido = permitido } });

                var acoes = Servico.ListarAcoesFuncionalidadeUsuario(9001, 2);
                Assert.Equal(permitido, acoes.Single(a => a.Sigla == "CONC").Permitido);
                // An action never saved for the user reads as null, not false, so null means that
                // no permission is stored.
                Assert.Null(acoes.Single(a => a.Sigla == "CONS").Permitido);
            }
        }
    }
}
