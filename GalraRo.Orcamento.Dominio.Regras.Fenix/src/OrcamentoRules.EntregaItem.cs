/*
 * Pushes delivery choices for one budget item into an item object reached through InvokeContext,
 * then copies the resulting values back onto the domain ItemOrcamento. Each method opens a context
 * on the budget, fetches the item from oItens by the domain item's Index, applies one change
 * through Call, and reads fields back. Messages collected in the context are raised at the end,
 * user messages before general errors, while the context is still open.
 */
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;
using System;
using System.Linq;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
  public partial class OrcamentoRules : GalraRo.Orcamento.Dominio.MotorRegras.IOrcamentoRules
  {
    public void DefinirTipoEntregaItemOrcamento(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, GalraRo.Orcamento.Dominio.Entidades.Orcamento.ItemOrcamento itemOrcamento, String codigoTipoEntrega)
    {
      using (InvokeContext contexto = new InvokeContext(orcamento))
      {
        var item = new Object();

        // Every later Call and Read in this method targets the object fetched here by Index.
        item = contexto.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);
        contexto.Call(i => i.cTipoEntrega = codigoTipoEntrega, i => item, true, false, null);

        // Both dates are read after the type is set, so the domain item mirrors whatever the
        // remote item holds after that change.
        itemOrcamento.DataMarcadaEntrega = contexto.Read(i => i.dEntregaMarcada, i => item);
        itemOrcamento.DataPrevisaoEntrega = contexto.Read(i => i.dPrevisaoEntrega, i => item);
        // True only when ObterEncomenda returns a positive value; zero or a negative value gives
        // false.
        itemOrcamento.VendaSobEncomenda = contexto.Call(i => i.ObterEncomenda() > 0, i => item, true, false, null);

        // Totals are recomputed before messages are checked; the two date setters below do not
        // recompute them.
        this.AtualizarTotaisOrcamento(orcamento);
        contexto.ThrowUserMessageIfExists<ItensTotaisOrcamentoContract>(orcamento);
        contexto.ThrowErrorsIfExists();
      }
    }

    public void DefinirDataPrevisaoEntregaItemOrcamento(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, GalraRo.Orcamento.Dominio.Entidades.Orcamento.ItemOrcamento itemOrcamento, DateTime? dataPrevisaoEntrega)
    {
      using (InvokeContext contexto = new InvokeContext(orcamento))
      {
        var item = new Object();

        item = contexto.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

        // A null date assigns nothing; LimparData is called with the field name to clear the
        // stored forecast.
        if (dataPrevisaoEntrega.HasValue)
          contexto.Call(i => i.dPrevisaoEntrega = dataPrevisaoEntrega.Value, i => item, true, false, null);
        else
          contexto.Call(i => i.LimparData("dPrevisaoEntrega"), i => item, true, false, null);

        // Read back rather than copied from the argument, so the domain item holds what the remote
        // item kept.
        itemOrcamento.DataPrevisaoEntrega = contexto.Read(i => i.dPrevisaoEntrega, i => item);

        contexto.ThrowUserMessageIfExists<ItensTotaisOrcamentoContract>(orcamento);
        contexto.ThrowErrorsIfExists();
      }
    }

    public void DefinirDataMarcadaEntregaItemOrcamento(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, GalraRo.Orcamento.Dominio.Entidades.Orcamento.ItemOrcamento itemOrcamento, DateTime? dataMarcadaEntrega)
    {
      using (InvokeContext contexto = new InvokeContext(orcamento))
      {
        var item = new Object();

        item = contexto.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

        // A null date clears dEntregaMarcada through LimparData instead of assigning a value.
        if (dataMarcadaEntrega.HasValue)
          contexto.Call(i => i.dEntregaMarcada = dataMarcadaEntrega.Value, i => item, true, false, null);
        else
          contexto.Call(i => i.LimparData("dEntregaMarcada"), i => item, true, false, null);

        itemOrcamento.DataMarcadaEntrega = contexto.Read(i => i.dEntregaMarcada, i => item);
        // The forecast is read back too, so any forecast the remote item holds after the marked
        // date changes is mirrored here.
        itemOrcamento.DataPrevisaoEntrega = contexto.Read(i => i.dPrevisaoEntrega, i => item);

        contexto.ThrowUserMessageIfExists<ItensTotaisOrcamentoContract>(orcamento);
        contexto.ThrowErrorsIfExists();
      }
    }
  }
}
