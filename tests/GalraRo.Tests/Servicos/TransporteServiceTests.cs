/*
 * Checks the bill-of-lading lookup by budget. Seeded budget 17102 yields one bill with its carrier
 * and billed branch, while budget 17101, which has none, raises a not-found error instead of
 * returning an empty list.
 */
using System.Linq;
using GalraRo.Core.Exceptions;
using GalraRo.Spring.Services;
using GalraRo.Transporte.Servicos;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>GalraRo.Transporte.Servicos TransporteService through ServiceContext (see UsuarioServiceTests): bill of lading 18301 of the seed.</summary>
    public class TransporteServiceTests
    {
        [Fact]
        public void ConhecimentosDoOrcamento()
        {
            // Single also fails if this budget has more than one bill.
            var conhecimento = new ServiceContext<ITransporteService>().Service.ListarConhecimentoTransportePorOrcamento(17102).Single();

            Assert.Equal(18301, conhecimento.Codigo);
            Assert.Equal("TRANSPORTES RAPIDO LTDA", conhecimento.Transportadora);
            Assert.Equal("Loja Centro", conhecimento.NomeFilialItemFaturado);
        }

        [Fact]
        public void OrcamentoSemConhecimentoLevantaRegistroNaoEncontrado()
        {
            Assert.Throws<RegisterNotFoundException>(() => new ServiceContext<ITransporteService>().Service.ListarConhecimentoTransportePorOrcamento(17101));
        }
    }
}
