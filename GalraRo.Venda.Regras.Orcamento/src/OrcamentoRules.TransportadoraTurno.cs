/*
 * Writes the freight settings and per-item delivery shift of a quote through an integration
 * context opened on that quote, then copies the resulting values back onto the quote entities.
 * Each method opens its own context and disposes it when done.
 */
namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : GalraRo.Regras.Venda.Orcamento.IOrcamentoRules
    {
        public void DefinirTransportadora(Entidades.Venda.Orcamento.Orcamento orcamento, TransportadoraOrcamentoContract transportadora)
        {
            using (Integracao.Fenix.InvokeContext context = new Integracao.Fenix.InvokeContext(orcamento))
            {
                context.Call(i => i.DefinirValor(transportadora.CodigoTransportadora), i => i.oTransportadora, true, false, null, true);

                context.Call(i => i.DefinirValor(transportadora.CodigoTransportadoraRedespacho), i => i.oTransportadoraRedespacho, true, false, null, true);

                // A null freight type is sent as "0"; otherwise the enum's item value from
                // EnumHelper is sent.
                context.Call(i => i.DefinirTipo(transportadora.TipoFrete.HasValue ? Core.Enums.EnumHelper.GetItemValue(transportadora.TipoFrete.Value) : "0"), i => i.oFrete, true, false, null, true);

                // An empty or null route code makes no call at all.
                if (!string.IsNullOrEmpty(transportadora.CodigoRoteiroEntrega))
                    context.Call(i => i.DefinirRoteiroEntrega(transportadora.CodigoRoteiroEntrega), i => i.oEndereco, true, false, null, true);

                // The carrier is reloaded from the repository after the calls, while the context
                // is still open, rather than built from the contract.
                orcamento.Transportadora = GalraRo.Spring.Data.DomainBase<Entidades.Venda.Orcamento.Orcamento, GalraRo.Repositorios.Venda.Orcamento.IOrcamentoRepository, GalraRo.Regras.Venda.Orcamento.IOrcamentoRules>.Repository.ObterTransportadora(orcamento);
            }
        }

        public void DefinirTurnoEntregaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, Entidades.Venda.Orcamento.ItemOrcamento itemOrcamento, GalraRo.Comum.TurnosEntrega? turnoEntrega)
        {
            using (Integracao.Fenix.InvokeContext context = new Integracao.Fenix.InvokeContext(orcamento))
            {
                // The item is located by its Index, and the calls below target this object.
                var fenixItemOrcamento = context.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

                // Manhã maps to "M" and Tarde to "T"; any other value becomes empty, like null.
                if (turnoEntrega != null)
                    context.CallWithouException(i => i.cTurnoEntrega = turnoEntrega == GalraRo.Comum.TurnosEntrega.Manhã ? "M" : turnoEntrega == GalraRo.Comum.TurnosEntrega.Tarde ? "T" : string.Empty, i => fenixItemOrcamento);
                else
                    context.CallWithouException(i => i.cTurnoEntrega = string.Empty, i => fenixItemOrcamento);

                // The shift is read back from the item instead of taken from the input, so any
                // code other than "M" or "T" yields null.
                itemOrcamento.TurnoEntrega = context.Read(i => i.cTurnoEntrega == "M" ? (GalraRo.Comum.TurnosEntrega?)GalraRo.Comum.TurnosEntrega.Manhã : i.cTurnoEntrega == "T" ? (GalraRo.Comum.TurnosEntrega?)GalraRo.Comum.TurnosEntrega.Tarde : null, i => fenixItemOrcamento);

                // Both delivery dates come from the same item object after the shift is set.
                itemOrcamento.DataMarcadaEntrega = context.Read(i => i.dEntregaMarcada, i => fenixItemOrcamento);

                itemOrcamento.DataPrevisaoEntrega = context.Read(i => i.dPrevisaoEntrega, i => fenixItemOrcamento);
            }
        }        
    }
}
