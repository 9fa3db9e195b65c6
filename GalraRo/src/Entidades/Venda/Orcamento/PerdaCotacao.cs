/*
 * Records a lost quotation: product, client, competitor, prices and a reason code.
 * DefinirConcorrente and DefinirProduto look records up by code to fill NomeConcorrente and
 * Produto. DescricaoMotivo fetches the reason record on demand. Salvar stamps the movement time
 * and persists through DomainBaseRepository's SaveOrUpdate.
 */
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Produto;
using GalraRo.Regras.Produto;
using GalraRo.Repositorios.Comum;
using GalraRo.Repositorios.Empresa;
using GalraRo.Repositorios.Produto;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using System;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class PerdaCotacao : DomainBaseRepository<PerdaCotacao, IPerdaCotacaoRepository>
    {
        /// <summary>
        /// Cache for the Motivo record loaded by DescricaoMotivo.
        /// </summary>
        private Motivo _motivo;

        public virtual Int32 Codigo { get; set; }

        public virtual Filial Filial { get; set; }

        public virtual Cliente.Cliente Cliente { get; set; }

        public virtual GalraRo.Entidades.Produto.Produto Produto { get; set; }

        public virtual DateTime DataMovimentacao { get; set; }

        public virtual Double Quantidade { get; set; }

        public virtual String CodigoMotivo { get; set; }

        /// <summary>
        /// Loads the Motivo for CodigoMotivo on first read and reuses it afterwards, so changing
        /// CodigoMotivo later does not refresh the description. When Get returns null the cache
        /// stays empty, the result is null, and the next read queries again.
        /// </summary>
        public virtual String DescricaoMotivo
        {
            get
            {
                if (_motivo == null)
                    _motivo = DomainBaseRepository<Motivo, IMotivoRepository>.Repository.Get(CodigoMotivo);
                return _motivo?.Nome;
            }
        }

        public virtual Concorrente Concorrente { get; set; }

        public virtual String NomeConcorrente { get; set; }

        public virtual Double PrecoConcorrente { get; set; }

        public virtual Double PrecoVenda { get; set; }

        public virtual Int32 Moeda { get; set; }

        public virtual String Observacao { get; set; }

        public virtual Vendedor.Vendedor Vendedor { get; set; }

        public virtual Double ICMS { get; set; }

        public virtual Int32 NumeroPedido { get; set; }

        /// <summary>
        /// Only NomeConcorrente is written; the Concorrente property is left as it was. A code of 0
        /// skips the lookup, and a missing competitor gives a single space. A name longer than 30
        /// characters keeps its first 30, so a 35-character name loses its last 5.
        /// </summary>
        public virtual void DefinirConcorrente(Int32 codigoConcorrente)
        {
            var concorrente = codigoConcorrente == 0 ? null : DomainBaseNoRules<Concorrente, IConcorrenteRepository>.Repository.Obter(codigoConcorrente);
            NomeConcorrente = concorrente != null
                ? !String.IsNullOrEmpty(concorrente.Nome) && concorrente.Nome.Length > 30 ? concorrente.Nome.Substring(0, 30) : concorrente.Nome
                : " ";
        }

        /// <summary>
        /// Overwrites Produto with whatever Obter returns for the code.
        /// </summary>
        public virtual void DefinirProduto(String codigoProduto)
        {
            Produto = DomainBase<GalraRo.Entidades.Produto.Produto, IProdutoRepository, IProdutoRules>.Repository.Obter(codigoProduto);
        }

        /// <summary>
        /// Any earlier DataMovimentacao is replaced with the local current time before saving.
        /// </summary>
        public virtual void Salvar()
        {
            DataMovimentacao = DateTime.Now;
            SaveOrUpdate();
        }
    }
}
