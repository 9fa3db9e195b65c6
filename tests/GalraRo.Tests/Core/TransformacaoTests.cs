/*
 * Exercises TransformHelper, which builds a contract object from a source object. It copies
 * properties that share a name, or follows the dotted path given in a Map attribute. The tests
 * cover a renamed property, a list of sources, array and list members, and a path that walks the
 * same self-referencing property twice.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Core.Reflection;
using Xunit;

namespace GalraRo.Tests.Core
{
    public class TransformacaoTests
    {
        public class Usuario
        {
            public string Nome { get; set; }
            public int Codigo { get; set; }
        }

        public class UsuarioContract
        {
            /// <summary>
            /// Map names the source property to read, so NomeUsuario is filled from Usuario.Nome.
            /// Codigo has no attribute and is matched by its own name.
            /// </summary>
            [Map("Nome")]
            public string NomeUsuario { get; set; }
            public int Codigo { get; set; }
        }

        public class Categoria
        {
            public string Nome { get; set; }
            public Categoria Pai { get; set; }
        }

        public class CategoriaContract
        {
            /// <summary>
            /// The path starts at the source category, steps through Pai twice and then reads Nome,
            /// so the value comes from the grandparent.
            /// </summary>
            [Map("Pai.Pai.Nome")]
            public string NomeDoAvo { get; set; }
        }

        public class Cliente
        {
            public string[] Telefones { get; set; }
            public List<long> Filiais { get; set; }
        }

        public class ClienteContract
        {
            public string[] Telefones { get; set; }
            /// <summary>
            /// The source holds a List&lt;long&gt; while this member is long[]. A List&lt;long&gt;
            /// can't be assigned to a long[], so the copy has to build a new collection of the
            /// target type.
            /// </summary>
            public long[] Filiais { get; set; }
        }

        [Fact]
        public void TransformCopiaPropriedadesPeloMapa()
        {
            var contrato = TransformHelper.Transform<UsuarioContract>(new Usuario { Nome = "Ana", Codigo = 7 });

            Assert.Equal("Ana", contrato.NomeUsuario);
            Assert.Equal(7, contrato.Codigo);
        }

        [Fact]
        public void TransformListTransformaCadaItem()
        {
            // Each source item becomes its own contract, and the list keeps the source order.
            var lista = TransformHelper.TransformList<UsuarioContract>(new List<Usuario> { new Usuario { Nome = "Ana" }, new Usuario { Nome = "Bia" } });

            Assert.Equal(new[] { "Ana", "Bia" }, new[] { lista[0].NomeUsuario, lista[1].NomeUsuario });
        }

        [Fact]
        public void TransformCopiaArraysDeTextoEListasDeNumeros()
        {
            var contrato = TransformHelper.Transform<ClienteContract>(new Cliente { Telefones = new[] { "1199990000", "1133330000" }, Filiais = new List<long> { 1, 90 } });

            Assert.Equal(new[] { "1199990000", "1133330000" }, contrato.Telefones);
            Assert.Equal(new long[] { 1, 90 }, contrato.Filiais);
        }

        [Fact]
        public void TransformSegueOMapaQuePassaDuasVezesPelaMesmaPropriedade()
        {
            var avo = new Categoria { Nome = "Tintas" };
            var pai = new Categoria { Nome = "Tintas acrilicas", Pai = avo };

            // Three levels, "Acrilica fosca" under "Tintas acrilicas" under "Tintas": only the top
            // category's name should end up in NomeDoAvo.
            var contrato = TransformHelper.Transform<CategoriaContract>(new Categoria { Nome = "Acrilica fosca", Pai = pai });

            Assert.Equal("Tintas", contrato.NomeDoAvo);
        }
    }
}
