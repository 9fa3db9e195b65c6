/*
 * Applies address and delivery choices to a quote through an InvokeContext opened on it, then
 * copies the resulting values back onto the entity. Address updates pass one code for each of the
 * delivery, billing and invoicing roles and then reload the quote's address list from the
 * repository. Delivery updates write only the values supplied and then read every delivery field
 * back.
 */
using System.Linq;
using System.Collections.Generic;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void AtualizarEnderecos(Entidades.Venda.Orcamento.Orcamento orcamento, IList<EnderecoContract> enderecos)
        {
            // A null or empty list returns before any call, so the quote's current addresses are
            // kept.
            if (enderecos == null || !enderecos.Any()) return;

            using (var invoke = new InvokeContext(orcamento))
            {
                // The first flagged entry wins for each role, and a single address can fill
                // several roles.
                var entrega = enderecos.FirstOrDefault(e => e.Entrega);
                var cobranca = enderecos.FirstOrDefault(e => e.Cobranca);
                var faturamento = enderecos.FirstOrDefault(e => e.Faturamento);

                // Code 0 is sent when no entry carries the role's flag.
                invoke.Call(i => i.DefinirEnderecoEntrega(entrega == null ? 0 : entrega.Codigo), i => i.oEndereco);
                invoke.Call(i => i.DefinirEnderecoCobranca(cobranca == null ? 0 : cobranca.Codigo), i => i.oEndereco);
                invoke.Call(i => i.DefinirEnderecoFaturamento(faturamento == null ? 0 : faturamento.Codigo), i => i.oEndereco);

                orcamento.Enderecos = DomainBase<Entidades.Venda.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarEnderecosOrcamento(orcamento);
            }
        }

        public void AtualizarEntrega(Entidades.Venda.Orcamento.Orcamento orcamento, 
            System.DateTime? dataPrevistaEntrega, 
            System.DateTime? dataMarcadaEntrega, 
            TurnosEntrega? turnoEntrega, 
            bool entregaPosterior)
        {
            using (var invoke = new InvokeContext(orcamento))
            {
                // Null dates or shift leave the current value as it is.
                if (dataPrevistaEntrega.HasValue)
                    invoke.Call(i => i.dPrevisaoEntrega = dataPrevistaEntrega.Value);

                if (dataMarcadaEntrega.HasValue)
                    invoke.Call(i => i.dEntregaMarcada = dataMarcadaEntrega.Value);

                if(turnoEntrega.HasValue)
                    invoke.Call(i => i.cTurnoEntrega = turnoEntrega == TurnosEntrega.Manhã ? "M" : turnoEntrega == TurnosEntrega.Tarde ? "T" : string.Empty);

                // Unlike the optional values, this flag is always sent, as 1 or 0.
                invoke.Call(i => i.DefinirEntregaPosterior(entregaPosterior ? 1 : 0, string.Empty));

                // Values are read back after the calls, so fields that were not passed in still
                // reflect their current state.
                orcamento.DataPrevisaoEntrega = (System.DateTime?) invoke.Read(i => i.dPrevisaoEntrega);
                orcamento.DataMarcadaEntrega = (System.DateTime?) invoke.Read(i => i.dEntregaMarcada);
                orcamento.TurnoEntrega = (TurnosEntrega?) invoke.Read(i => i.cTurnoEntrega == "M"
                    ? TurnosEntrega.Manhã
                    : i.cTurnoEntrega == "T" 
                        ? TurnosEntrega.Tarde 
                        : (TurnosEntrega?) null);
            }
        }
    }
}
