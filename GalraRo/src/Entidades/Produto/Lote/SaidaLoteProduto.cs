/*
 * Repository-backed record linking a quantity taken from a LoteProduto to a Produto, a Filial, an
 * order item and an invoice item.
 */
using GalraRo.Repositorios.Produto.Lote;
using GalraRo.Spring.Data;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Venda;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;

namespace GalraRo.Entidades.Produto.Lote
{
    public class SaidaLoteProduto : DomainBaseRepository<SaidaLoteProduto, ISaidaLoteProdutoRepository>
    {
        #region Propriedades

        public virtual int Atualizado { get; set; }
        public virtual int Codigo { get; set; }
        public virtual Filial Filial { get; set; }
        public virtual ItemPedido ItemPedido { get; set; }
        public virtual ItemNotaFiscalSaida ItemNotaFiscal { get; set; }
        /// <summary>
        /// LoteInterno is kept as text beside the LoteProduto link; nothing here keeps the two in
        /// step.
        /// </summary>
        public virtual string LoteInterno { get; set; }
        public virtual LoteProduto LoteProduto { get; set; }
        public virtual Produto Produto { get; set; }
        public virtual double Quantidade { get; set; }

        #endregion
    }
}
