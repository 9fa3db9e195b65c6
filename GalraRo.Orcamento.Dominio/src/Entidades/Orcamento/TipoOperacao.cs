/*
 * A plain serializable pair of an Id and a Descricao, with no base type.
 */
namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    using System;

    [Serializable]
    public class TipoOperacao
    {
        #region Propriedades
        public int Id { get; set; }
        public string Descricao { get; set; }

        #endregion Propriedades
    }
}
