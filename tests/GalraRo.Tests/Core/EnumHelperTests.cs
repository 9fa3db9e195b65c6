/*
 * Checks that StringValue codes on enum members map both ways through EnumHelper: from member to
 * code, from code back to member, and a description lookup. An unknown code gives null instead of
 * throwing.
 */
using GalraRo.Core.Enums;
using Xunit;

namespace GalraRo.Tests.Core
{
    public class EnumHelperTests
    {
        public enum Situacao
        {
            [StringValue("A", "Aberto")]
            Aberto,

            [StringValue("F", "Faturado")]
            Faturado
        }

        [Fact]
        public void CodigoDoEnumIdaEVolta()
        {
            Assert.Equal("F", EnumHelper.GetItemValue(Situacao.Faturado));
            Assert.Equal(Situacao.Faturado, typeof(Situacao).GetItemByValue("F"));
            Assert.Equal("Faturado", typeof(Situacao).GetItemDescription("Faturado"));
        }

        [Fact]
        public void CodigoDesconhecidoNaoDaItem()
        {
            // "X" is on no member, so the lookup is expected to return null.
            Assert.Null(typeof(Situacao).GetItemByValue("X"));
        }
    }
}
