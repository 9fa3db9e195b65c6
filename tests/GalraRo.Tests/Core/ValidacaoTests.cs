/*
 * Checks the CPF and CNPJ check-digit validators with a valid number and the same number with its
 * last digit changed. It also rejects inputs where a letter stands in a digit's place, and checks
 * how a decimal amount is spelled out in words.
 */
using GalraRo.Core.Globalization;
using GalraRo.Core.Validators;
using Xunit;

namespace GalraRo.Tests.Core
{
    public class ValidacaoTests
    {
        [Theory]
        [InlineData("529.982.247-25", true)]
        [InlineData("529.982.247-24", false)]
        public void CPF(string cpf, bool valido)
        {
            Assert.Equal(valido, CPFValidator.Validate(cpf));
        }

        [Theory]
        [InlineData("11.222.333/0001-81", true)]
        [InlineData("11.222.333/0001-82", false)]
        public void CNPJ(string cnpj, bool valido)
        {
            Assert.Equal(valido, CNPJValidator.Validate(cnpj));
        }

        [Fact]
        public void CPFOuCNPJComLetraNaoEValido()
        {
            // A capital O and a lowercase l sit where digits belong, so both numbers must fail
            // even though their punctuation is well formed.
            Assert.False(CPFValidator.Validate("529.98O.247-25"));
            Assert.False(CNPJValidator.Validate("11.222.3l3/0001-81"));
        }

        [Fact]
        public void ValorPorExtenso()
        {
            Assert.Equal("Um mil e duzentos e trinta e quatro reais e cinquenta e seis centavos", new CurrencyConverterPtBR().GetCurrencyInWords(1234.56m));
        }
    }
}
