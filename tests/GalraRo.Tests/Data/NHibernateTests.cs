/*
 * Tests two NHibernate helpers. TypeUserType stores an enum as its StringValue code in a command
 * parameter and rebuilds the enum from a reader column. DeepTransformer turns a flat result row
 * with dotted aliases into an object graph.
 */
using System.Data;
using System.Data.SqlClient;
using GalraRo.Core.Enums;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using GalraRo.Data.NHibernate.Transform;
using Xunit;

namespace GalraRo.Tests.Data
{
    public class NHibernateTests
    {
        public enum TipoNota
        {
            [StringValue("E", "Entrada")]
            Entrada,

            [StringValue("S", "Saída")]
            Saida
        }

        public class Fornecedor
        {
            public int Codigo { get; set; }
            public string Nome { get; set; }
        }

        public class Produto
        {
            public string Codigo { get; set; }
            public decimal Preco { get; set; }
            public Fornecedor Fornecedor { get; set; }
        }

        [Fact]
        public void TypeUserTypeGravaOCodigoELeDeVolta()
        {
            var tipo = new TypeUserType<TipoNota>();
            var comando = new SqlCommand();
            // NullSafeSet writes into an existing parameter at the given index, so one empty
            // parameter is added first to fill index 0.
            comando.Parameters.Add(new SqlParameter());

            tipo.NullSafeSet(comando, TipoNota.Saida, 0, null);
            Assert.Equal("S", comando.Parameters[0].Value);

            var tabela = new DataTable();
            tabela.Columns.Add("ESPDOC", typeof(string));
            tabela.Rows.Add("S");
            // The second row holds DBNull, so reading it exercises the null path of NullSafeGet.
            tabela.Rows.Add(System.DBNull.Value);
            var leitor = tabela.CreateDataReader();

            leitor.Read();
            // NullSafeGet reads the column named in the names array from the reader's current row,
            // so each Read moves to the row being checked.
            Assert.Equal(TipoNota.Saida, tipo.NullSafeGet(leitor, new[] { "ESPDOC" }, null, null));
            leitor.Read();
            Assert.Null(tipo.NullSafeGet(leitor, new[] { "ESPDOC" }, null, null));
        }

        [Fact]
        public void DeepTransformerPreencheObjetosAninhados()
        {
            var produto = (Produto)new DeepTransformer(typeof(Produto)).TransformTuple(
                new object[] { "P1", 10.5d, 3, "ACME" },
                new[] { "Codigo", "Preco", "Fornecedor.Codigo", "Fornecedor.Nome" });

            Assert.Equal("P1", produto.Codigo);
            Assert.Equal(10.5m, produto.Preco);
            Assert.Equal(3, produto.Fornecedor.Codigo);
            Assert.Equal("ACME", produto.Fornecedor.Nome);
        }

        [Fact]
        public void DeepTransformerNaoCriaObjetoParaValorNulo()
        {
            var produto = (Produto)new DeepTransformer(typeof(Produto)).TransformTuple(
                new object[] { "P1", null }, new[] { "Codigo", "Fornecedor.Codigo" });

            Assert.Null(produto.Fornecedor);
        }
    }
}
