/*
 * Plain code-and-name holder; neither property has a JsonProperty name, so Newtonsoft uses the
 * property names as they are.
 */
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Financeiro;
using Newtonsoft.Json;
using GalraRo.Core;

namespace GalraRo.Entidades.Financeiro.Parcelamento
{
    public class DocumentoPlanoPagamento : ObjectBase
    {
        #region Propriedades

        public int Codigo { get; set; }

        public string Nome { get; set; }
        #endregion
    }
}
