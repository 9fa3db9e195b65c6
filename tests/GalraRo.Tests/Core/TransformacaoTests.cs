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
            [Map("Nome")]
            public string NomeUsuario { get; set; }
            public int Codigo { get; set; }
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
            var lista = TransformHelper.TransformList<UsuarioContract>(new List<Usuario> { new Usuario { Nome = "Ana" }, new Usuario { Nome = "Bia" } });

            Assert.Equal(new[] { "Ana", "Bia" }, new[] { lista[0].NomeUsuario, lista[1].NomeUsuario });
        }
    }
}
