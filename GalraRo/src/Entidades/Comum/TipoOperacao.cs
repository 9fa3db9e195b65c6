/*
 * Entity holding its hierarchy as lists of ascendant and descendant links, along with its Filiais,
 * its interference entries, and a display text whose format comes from a parameter.
 */
using GalraRo.Entidades.Empresa;
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;
using System.Collections.Generic;

namespace GalraRo.Entidades.Comum
{
    public class TipoOperacao : DomainBaseRepository<TipoOperacao, ITipoOperacaoRepository>
    {
        #region Properties
        public virtual bool AceitaLancamento { get; set; }
        public virtual string Codigo { get; set; }
        /// <summary>
        /// The format depends on TPO_POR_CODIGO_REDUZIDO, which is read on every access. Example:
        /// Codigo "12", Nome "Venda" and HierarquiaMascara "1.2" give "12 - Venda - 1.2" when the
        /// parameter is "S" (any case), and "1.2 - Venda" otherwise.
        /// </summary>
        public virtual string Descricao
        {
            get
            {
                return Parametro.Igual("TPO_POR_CODIGO_REDUZIDO", "S")
                    ? $"{Codigo} - {Nome} - {HierarquiaMascara}"
                    : $"{HierarquiaMascara} - {Nome}";
            }
        }
        public virtual IList<Filial> Filiais { get; set; }
        public virtual string HierarquiaMascara { get; set; }
        public virtual string HierarquiaNumero { get; set; }
        public virtual IList<TipoOperacaoInterferencia> Interferencias { get; set; }
        public virtual string Nome { get; set; }
        public virtual int Oid { get; set; }
        public virtual IList<TipoOperacaoHierarquia> TiposOperacaoAscendentes { get; set; }
        public virtual IList<TipoOperacaoHierarquia> TiposOperacaoDescendentes { get; set; }
        #endregion
    }
}
