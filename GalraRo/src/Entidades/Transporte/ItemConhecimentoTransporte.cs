/*
 * Line of a transport bill with bill and list numbers, a freight value, and links to the sales
 * order and invoiced item it covers.
 */
using GalraRo.Entidades.Venda;
using GalraRo.Entidades.Venda.Faturamento;

namespace GalraRo.Entidades.Transporte
{
    public class ItemConhecimentoTransporte
    {
        public virtual int Codigo { get; set; }

        public virtual int NumeroConhecimento { get; set; }

        public virtual int NumeroLista { get; set; }

        public virtual Pedido Pedido { get; set; }

        public virtual double ValorFrete { get; set; }

        public virtual ItemFaturado ItemFaturado { get; set; }
    }
}
