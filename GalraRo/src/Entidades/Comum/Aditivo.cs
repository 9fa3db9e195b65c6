/*
 * Holds one extra value attached to an Item for a given DadoAdicional, in one of four typed slots;
 * ItemBase finds or creates these and writes the text or date slot.
 */
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;
using System;

namespace GalraRo.Entidades.Comum
{
    public class Aditivo : DomainBaseRepository<Aditivo, IAditivoRepository>
    {
        /// <summary>
        /// Leaves Codigo at 0 and both links unset; only the public constructor assigns a code.
        /// </summary>
        protected Aditivo() { }

        public Aditivo(DadoAdicional dadoAdicional, Item item)
        {
            // The code comes from ControlaOID, not from the linked item, so it is independent of
            // the item's code.
            Codigo = ControlaOID.Repository.ObterNovoOID();
            this.DadoAdicional = dadoAdicional;
            this.Item = item;
        }

        #region Propriedades

        public virtual int Codigo { get; set; }
        public virtual DadoAdicional DadoAdicional { get; set; }
        public virtual Item Item { get; set; }
        public virtual DateTime? ValorDataHora { get; set; }
        public virtual double? ValorNumerico { get; set; }
        public virtual string ValorTexto { get; set; }
        public virtual string ValorTextoLongo { get; set; }

        #endregion
    }
}
