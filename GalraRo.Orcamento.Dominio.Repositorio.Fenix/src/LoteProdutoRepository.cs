/*
 * Reads product lots and reserved quantities for a budget item through an InvokeContext opened
 * from the given budget. Each public method opens and disposes its own context, and
 * ObterLoteProduto reuses Listar, then filters the returned entities in memory by lot code.
 */
using System.Collections.Generic;
using System.Linq;

using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Orcamento.Dominio.Entidades;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public class LoteProdutoRepository : RepositoryBase, ILoteProdutoRepository
    {
        public PageMessage<LoteProduto> Listar(Entidades.Orcamento.Orcamento orcamento, FiltrosListarLotesProdutoContract filtros)
        {
            using (var context = new InvokeContext(orcamento))
            {
                return context.List<LoteProduto>((o, c) => o.ObterListaLancamentoDeLote(filtros.CodigoObjetoItemOrcamento), i => i.oControleLote, true);
            }
        }

        public LoteProduto ObterLoteProduto(Entidades.Orcamento.Orcamento orcamento, int codigoObjetoItemOrcamento, int codigo)
        {
            var retorno = Listar(orcamento, new FiltrosListarLotesProdutoContract() { CodigoObjetoItemOrcamento = codigoObjetoItemOrcamento });
            // A null page, a null entity list or an empty list all yield null, the same result as
            // a code with no match below.
            if (retorno == null || retorno.Entities == null || !retorno.Entities.Any())
            {
                return null;
            }

            // Matching is on Codigo within the lots Listar returned, so a code not among them
            // gives null.
            return retorno.Entities.FirstOrDefault(l => l.Codigo == codigo);
        }

        public double ObterQuantidadeReservada(Entidades.Orcamento.Orcamento orcamento, int codigoItemOrcamento)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // The total comes straight from ObterTotalJaReservado on oControleLote, with no
                // local adjustment.
                return context.Call(i => i.ObterTotalJaReservado(codigoItemOrcamento), i => i.oControleLote, true);
            }
        }
    }
}
