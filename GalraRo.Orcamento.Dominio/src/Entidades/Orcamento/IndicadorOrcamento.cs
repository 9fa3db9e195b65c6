/*
 * Extends Indicador with commission base and value and two flags, all nullable, so each can stay
 * unset rather than default to zero or false.
 */
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class IndicadorOrcamento : Indicador
    {
        public double? BaseCalculoComissao { get; set; }
        public double? ValorComissao { get; set; }
        public bool? EnderecoFaturamentoIndicador { get; set; }
        public bool? LiberarPagamentoComissaoCaixa { get; set; }
    }
}
