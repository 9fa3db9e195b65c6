/*
 * Classe holds a product class record whose fields map to JSON keys, and saves itself through the
 * repository its base class supplies for IClasseRepository. Codigo and the nullable integer fields
 * carry no JsonProperty, so Json.NET binds them by their own property names.
 */
using GalraRo.Entidades.Produto;
using GalraRo.Repositorios.Produto;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Produto
{
    public class Classe : DomainBaseRepository<Classe, IClasseRepository>
    {
        [JsonProperty("atualizado")]
        public virtual string Atualizado { get; set; }
        [JsonProperty("clasprod")]
        public virtual string ClasseProduto { get; set; }
        public virtual string Codigo { get; set; }
        [JsonProperty("descr")]
        public virtual string Descricao { get; set; }
        [JsonProperty("hierarquiamascara")]
        public virtual string Hierarquia { get; set; }
        [JsonProperty("nivel")]
        public virtual int Nivel { get; set; }
        [JsonProperty("nome")]
        public virtual string Nome { get; set; }

        /// <summary>
        /// These nullable integers stay null when the source omits them, rather than defaulting to
        /// zero.
        /// </summary>
        public virtual int? Analitico { get; set; }
        public virtual int? SaiNaLista { get; set; }
        public virtual int? Ativa { get; set; }
        public virtual int? Similaridade { get; set; }
        public virtual int? PagaComissaoIndicadorOferta { get; set; }
        public virtual string DescricaoDetalhada { get; set; }

        /// <summary>
        /// Persistence is only a pass-through: the instance goes straight to the repository's
        /// SaveOrUpdate, with no checks made here first.
        /// </summary>
        public virtual void Salvar()
        {
            Repository.SaveOrUpdate(this);
        }
    }
}
