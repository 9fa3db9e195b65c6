/*
 * Holds a product's sale area, with a description and sale and minimum prices; identity comes from
 * the product code plus the area code, and Equals and GetHashCode both use that pair.
 */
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
            // Equality compares the product code and the area code of another AreaVenda.
            var other = obj as AreaVenda;
            // A null or non-AreaVenda argument gives false, but a null Produto on either side
            // throws.
            return other != null && object.Equals(this.Produto.Codigo, other.Produto.Codigo) && this.Codigo == other.Codigo;
        }
        public override int GetHashCode()
        {
            // Produto must be set or this throws. Codes are combined arithmetically.
            unchecked
            {
                // For example, a product code hashing to 2 and area code 5 gives 794 ^ 5 = 799;
                // unchecked lets large products wrap instead of throwing.
                return (this.Produto.Codigo.GetHashCode() * 397) ^ this.Codigo.GetHashCode();
            }
        }
    }
}
