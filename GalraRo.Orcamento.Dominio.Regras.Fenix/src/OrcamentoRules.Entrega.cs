/*
 * Updates a budget's delivery dates and shift, its status and its sale purpose through an
 * InvokeContext opened over the entity. Each method writes its inputs with Call, copies the
 * context's values back onto the entity with Read, and then raises any user messages under a
 * contract type before remaining errors.
 */
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Comum.Enum;
using System;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void AtualizarEntrega(Entidades.Orcamento.Orcamento orcamento, DateTime? dataPrevistaEntrega, DateTime? dataMarcadaEntrega, TurnosEntrega? turnoEntrega, bool entregaPosterior)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // A null date skips the write, so the value read back below is whatever the
                // context already held.
                if (dataPrevistaEntrega != null)
                    context.Call(i => i.dPrevisaoEntrega = dataPrevistaEntrega.Value);

                if (dataMarcadaEntrega != null)
                    context.Call(i => i.dEntregaMarcada = dataMarcadaEntrega.Value);

				if (turnoEntrega != null)
					context.Call(i => i.cTurnoEntrega = turnoEntrega.Value == TurnosEntrega.Manhã ? "M" : turnoEntrega.Value == TurnosEntrega.Tarde ? "T" : string.Empty);

                //DefinirEntregaPosterior
                context.Call(i => i.DefinirEntregaPosterior(entregaPosterior ? 1 : 0, string.Empty));

                orcamento.DataPrevisaoEntrega = context.Read(i => i.dPrevisaoEntrega);
                orcamento.DataMarcadaEntrega = context.Read(i => i.dEntregaMarcada);
                // Any code other than "M" or "T", including the empty string written for other
                // shifts, reads back as null.
                orcamento.TurnoEntrega = context.Read(i => i.cTurnoEntrega == "M" ? TurnosEntrega.Manhã : i.cTurnoEntrega == "T" ? TurnosEntrega.Tarde : (TurnosEntrega?)null);

                // The entity fields are already set when these checks throw, and user messages are
                // raised before general errors.
                context.ThrowUserMessageIfExists<AtualizarEntregaContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }

        public void AtualizarSituacao(Entidades.Orcamento.Orcamento orcamento, string situacao)
        {
            using (var context = new InvokeContext(orcamento))
            {
                context.Call(i => i.cSituacaoOrcamento =situacao);

                orcamento.Situacao = context.Read(i => i.cSituacaoOrcamento);

                context.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }

        public void AtualizarFinalidade(Entidades.Orcamento.Orcamento orcamento, string finalidadeVenda)
        {
            using (var context = new InvokeContext(orcamento))
            {
                context.Call(i => i.DefinirFinalidade(finalidadeVenda));

                // The entity gets the value that ObterFinalidade returns after the write, not the
                // argument itself.
                orcamento.FinalidadeVenda = context.Read(i => i.ObterFinalidade());

                context.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }
    }
}
