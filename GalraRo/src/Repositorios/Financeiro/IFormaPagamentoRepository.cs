/*
 * Contract for FormaPagamento values from the Parcelamento namespace: list them all or get one by
 * int code.
 */
using GalraRo.Core;
using GalraRo.Entidades.Financeiro.Parcelamento;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Financeiro
{
    [ObjectMap("FormaPagamentoRepository")]
    public interface IFormaPagamentoRepository
    {
        IList<FormaPagamento> Listar();
        FormaPagamento Obter(int codigo);
    }
}
