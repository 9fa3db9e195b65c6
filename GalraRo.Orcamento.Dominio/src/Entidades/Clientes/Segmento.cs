/*
 * Names a customer segment by a double code and a name. Cliente.SetSegmento builds one from the
 * code alone, which leaves Nome null.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades.Clientes
{
    public class Segmento : DomainBase<Segmento, IClienteRepository, IClienteRules>
    {
        #region Construtores

        public Segmento()
        {
        }

        /// <summary>
        /// Routes the code through SetCodigo, the same setter callers can use later.
        /// </summary>
        public Segmento(double codigo)
        {
            SetCodigo(codigo);
        }

        #endregion Construtores

        #region Propriedades

        [JsonProperty("oid")]
        public double Codigo { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        #endregion Propriedades

        #region Setters

        public void SetCodigo(double codigo)
        {
            Codigo = codigo;
        }
        #endregion Setters
    }
}
