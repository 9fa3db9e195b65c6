/*
 * Contract for Indicador values: get one by int code, or page those of an Orcamento with a
 * FiltrosIndicadorContract filter.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Venda.Contratos.Orcamento.Cliente;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    [ObjectMap("IndicadorRepository")]
    public interface IIndicadorRepository
    {
        Indicador Obter(int codigoIndicador);
        PageMessage<Indicador> Listar(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, FiltrosIndicadorContract filtros);
    } 
}
