/*
 * Represents a seller with string codes, a password field, a branch code and last-order data. The
 * Filial is fetched lazily by CodigoFilial and cached once it is non-null. JsonProperty attributes
 * set the JSON names of Codigo, CodigoVendedor and Nome.
 */
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    [System.SerializableAttribute()]
    public class Vendedor : DomainBase<Vendedor, IVendedorRepository, IVendedorRules>
    {
        private Filial _filial;

        [JsonProperty("oid")]
        public virtual string Codigo { get; set; }

        public virtual string SenhaVendedor { get; set; }

        public virtual string CodigoFilial { get; set; }

        [JsonProperty("codigovendedor")]
        public virtual string CodigoVendedor { get; set; }

        public virtual Filial Filial
        {
            get { return _filial ?? (_filial = Filial.Repository.ObterFilial(CodigoFilial)); }
        }

        [JsonProperty("nome")]
        public virtual string Nome { get; set; }

        public virtual int? UltimoPedido { get; set; }
        public virtual string FilialUltimoPedido { get; set; }
    }
}
