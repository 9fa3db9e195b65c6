/*
 * Repository contract for ClassificacaoFiscal entities, adding a paged Listar driven by a filter
 * contract and a lookup from an NCM code to a message code string.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Fiscal;
using GalraRo.Fiscal.Contratos;

namespace GalraRo.Repositorios.Fiscal
{
    [ObjectMap("ClassificacaoFiscalRepository")]
    public interface IClassificacaoFiscalRepository : IRepositoryBase<ClassificacaoFiscal>
    {
        PageMessage<ClassificacaoFiscal> Listar(FiltrosListarClassificacoesFiscaisContract filtros);
        string BuscarCodigoMensagem(string codigoNcm);
    }
}
