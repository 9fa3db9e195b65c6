/*
 * Saves a sales quote through an InvokeContext built from it. On success it copies the situation,
 * its description, the order number and, when DAV is used, the DAV number back onto the quote,
 * then clears the context's properties. On failure it adds a user message only if no error or
 * message is already present. A second method sets the external flag of each listed professional
 * found by identifier, and returns at once for a null or empty list.
 */
using System;
using System.Collections.Generic;
using GalraRo.Comum;
using GalraRo.Core.Enums;
using GalraRo.Entidades.Venda;
using GalraRo.Regras.Venda.Orcamento;
using System.Linq;
using GalraRo.Integracao.Fenix;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public bool SalvarOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // The result is nullable, and only an explicit true counts as success, so null
                // takes the failure branch just like false.
                bool? resultado = context.Call(i => i.Gravar());

                if (resultado == true)
                {
                    orcamento.Situacao = context.Read(i => EnumHelper.GetItemByValue(typeof(SituacaoVenda), i.cSituacaoOrcamento));
                    orcamento.DescricaoSituacao = context.Read(i => i.ObterDescricaoSituacao());
                    orcamento.Numero = context.Read(i => i.ObterNumeroPedido());

                    if (context.Call(i => i.VerificarSeUtilizaDav()) == true)
                        orcamento.CodigoDAV = context.Read(i => i.ObterNumeroDav());
                    
                    context.Call(i => i.LimparPropriedades());
                }
                else
                {
                    //RETORNO DE ERROR UNATENDED
                    if (!context.HasErrors && !context.HasUserMessage)
                        context.AddUserMessage("O orçamento não pode ser salvo.\r\n Verifique se existem pendências no cadastro antes de prosseguir.");
                    return false;
                }
            }

            return true;
        }

        public void SalvarProfissionais(Entidades.Venda.Orcamento.Orcamento orcamento, IList<ProfissionalContract> profissionais)
        {
            if (profissionais == null || !profissionais.Any()) return;
            
            using (var context = new InvokeContext(orcamento))
            {
                foreach (var profissional in profissionais)
                {
                    var item = context.Read(i => i.ObterPorID(profissional.Identificador), i => i.oProfissionalLista);

                    // A professional that is not found may come back as null or DBNull, and both
                    // are skipped.
                    if (!(item == null || item is DBNull))
                        context.Call(i => i.lExterno = profissional.Externo, i => item);
                }
            }
        }
    }
}
