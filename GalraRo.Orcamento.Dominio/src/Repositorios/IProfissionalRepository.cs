/*
 * Lists Profissional entries one page at a time, driven only by a
 * FiltrosListarProfissionaisContract, with results wrapped in PageMessage.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("ProfissionalRepository")]
    public interface IProfissionalRepository
    {
        PageMessage<Entidades.Profissional> Listar(FiltrosListarProfissionaisContract filtros);
    }
}
