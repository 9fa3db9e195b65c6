/*
 * Describes a product class record read from JSON, each JsonProperty attribute binding a property
 * to the key shown; the base type's arguments tie it to IProdutoRepository and IProdutoRules, and
 * IProdutoRepository returns these through PesquisarClasses and ListarClasses.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades
{
    public class Classe : DomainBase<Classe, IProdutoRepository, IProdutoRules>
    {
        #region Propriedades

        [JsonProperty("hierarquiamascara")]
        public string Hierarquia { get; set; }

        [JsonProperty("nivel")]
        public int Nivel { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        /// <summary>
        /// Reads the clasprod key, the same key that Produto.Classe maps.
        /// </summary>
        [JsonProperty("clasprod")]
        public string ClasseProduto { get; set; }

        [JsonProperty("atualizado")]
        public string Atualizado { get; set; }

        [JsonProperty("descr")]
        public string Descricao { get; set; }

        #endregion
    }
}
