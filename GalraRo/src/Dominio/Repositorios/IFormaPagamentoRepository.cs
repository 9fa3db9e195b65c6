/*
 * Lists the payment methods through one parameterless query; tagged "FormaPagamentoRepository".
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorios
{
    [ObjectMapAttribute("FormaPagamentoRepository")]
    public interface IFormaPagamentoRepository
    {
        IList<FormaPagamento> Listar();
    }
}
