using GalraRo.Core;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;


namespace GalraRo.Dominio.Entidades
{
    public class AreaVenda: DomainBaseRepository<AreaVenda, IAreaVendaRepository>
    {
        #region Public Properties

        public virtual int Codigo
        {
            get;
            set;
        }
        public virtual Produto Produto
        {
            get;
            set;
        }
        public virtual string Descricao
        {
            get;
            set;
        }
        public virtual Double PrecoVenda
        {
            get;
            set;
        }
        public virtual Double PrecoMinimo
        {
            get;
            set;
        }

        #endregion Public Properties

        public override bool Equals(object obj)
        {
            // Equality rests only on matching hash codes, with no type check on obj.
            return obj != null && this.GetHashCode() == obj.GetHashCode();
        }
        public override int GetHashCode()
        {
            // Produto must be set or this throws. Codes are joined as text before conversion:
            // product 12 and area 3 give "123".
            return String.Format("{0}{1}", this.Produto.Codigo, this.Codigo).ToInt32();
        }
    }
}
