/*
 * Plain record linking a quantity of one LoteProduto to an ItemPedido, a Filial and an
 * EstoqueProdutoFilial; it has no repository base and declares no save.
 */
using GalraRo.Repositorios.Produto.Lote;
using GalraRo.Spring.Data;
using GalraRo.Entidades.Venda;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Produto.Estoque;

namespace GalraRo.Entidades.Produto.Lote
{
    public class ReservaLoteProduto
    {
        #region Propriedades

        public virtual int Codigo { get; set; }
        public virtual EstoqueProdutoFilial Estoque { get; set; }
        public virtual Filial Filial { get; set; }
        public virtual ItemPedido ItemPedido { get; set; }
        public virtual LoteProduto LoteProduto { get; set; }
        public virtual double Quantidade { get; set; }

        #endregion
    }
}
