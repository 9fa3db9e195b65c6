/*
 * Plain order header linking number, creation and validity dates, client, seller and branch, with
 * no base class, JSON mapping or behavior.
 */
using System;

namespace GalraRo.Dominio.Entidades
{
    public class Pedido
    {
        public virtual int Numero { get; set; }
        public virtual DateTime DataCriacao { get; set; }
        public virtual DateTime DataValidade { get; set; }
        public virtual Pessoa Cliente { get; set; }
        public virtual Vendedor Vendedor { get; set; }
        public virtual Filial Filial { get; set; }
    }
}
