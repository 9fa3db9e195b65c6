/*
 * Validates an Orcamento through its dynamic instance and returns that result, then loads its
 * inconsistencies from the repository and groups them onto the entity. It clears user messages and
 * error logs on the instance and on its oParcelamento, and can throw instead of returning.
 * AdicionarParametrosBasicos writes the seller, branch and a fixed type string into the same
 * wrapped instance.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using GalraRo.Venda.Contratos.Orcamento;
using GalraRo.Venda.Contratos.Orcamento.Produto;

namespace GalraRo.Venda.Regras.Orcamento
{
   public partial class OrcamentoRules : IOrcamentoRules
   {
       public bool Validar(Entidades.Venda.Orcamento.Orcamento orcamento, bool jogarExcecaoSeInvalido = false)
       {
           using (InvokeContext c = new InvokeContext(orcamento))
           {
               dynamic validar = c.CallWithoutUserMessages(i => ((dynamic)i).Validar());

               IList<Inconsistencia> inconsistencias = DomainBase<Entidades.Venda.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarInconsistencias(orcamento);

               // Groups by Tipo, ordered by its integer value, with Cor taken from the first item
               // of each group; Tipo values 3, 1, 3 give a type 1 group, then a type 3 group of
               // two. A null or empty list stores null, not an empty list.
               orcamento.Inconsistencias =
                   inconsistencias != null && inconsistencias.Any()
                   ? inconsistencias
                       .GroupBy(i => i.Tipo)
                       .OrderBy(i => i.Key.ToInt32())
                       .Select(i => new TipoInconsistencia()
                   {
                       Tipo = i.Key,
                       Cor = i.First().Cor,
                       Inconsistencias = i.ToList()
                   })
                       .ToList()
                   : null;

               orcamento.CleanUserMessage();

               c.Call(i => ((dynamic)i).LimparLogErro(), true, false, null, true);

               //limpando o log de erro do parcelamento
               c.Call(
                   i => ((dynamic)i).LimparLogErro(),
                   i => ((dynamic)i).oParcelamento,
                   true, false, null, true
                   );

               // Because && binds tighter than ||, PossuiErros alone throws; inconsistencies throw
               // only while Situacao is Pendente.
               if (jogarExcecaoSeInvalido && (orcamento.Situacao == GalraRo.Comum.SituacaoVenda.Pendente && orcamento.Inconsistencias != null && orcamento.Inconsistencias.Any() || orcamento.PossuiErros))
               {
                   throw new DomainLayerException("Orçamento possui erros ou pendências", orcamento.Inconsistencias?.TransformList<TipoInconsistenciaContract>());
               }

               // The returned value comes from the instance's own Validar, not from the repository
               // inconsistencies.
               return validar;
           }
       }

        private void AdicionarParametrosBasicos(Entidades.Venda.Orcamento.Orcamento orcamento, int oidFilial, string codigoVendedor)
        {
            using (InvokeContext e = new InvokeContext(orcamento))
            {
                // The entity property is set first and then passed on, so entity and instance hold
                // the same seller code.
                orcamento.CodigoVendedor = codigoVendedor;

                e.Call(i => ((dynamic)i).DefinirValor(orcamento.CodigoVendedor), i => ((dynamic)i).oVendedor, true, false, null, true);
                e.Call(i => ((dynamic)i).DefinirValor(oidFilial), i => ((dynamic)i).oFilial, true, false, null, true);

                e.Call(i => ((dynamic)i).cTipoOrcamento = "ORCAMENTO", true, false, null, true);
            }       
        }

        public void AtualizaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamentoContract item)
        {
            dynamic orcamentoDyn = orcamento.DynamicInstance;
            var itens = orcamentoDyn.oItens;
        }
    }
}
