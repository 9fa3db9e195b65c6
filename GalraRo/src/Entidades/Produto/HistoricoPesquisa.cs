/*
 * HistoricoPesquisa is a saved product search for a user, holding the raw filter as JSON text and
 * turning it into a readable summary on demand. FiltroFormatado computes that summary lazily
 * through FormatarFiltro, which deserializes Filtro into FiltrosListarProdutosContract and appends
 * one labelled fragment per criterion that is present. Some criteria are shown by names fetched
 * from the product repository, so reading the summary can query the repository. SelecionadoClass
 * turns the selection flag into a CSS class string.
 */
using System;
using GalraRo.Spring.Data;
using GalraRo.Repositorios.Produto;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GalraRo.Entidades.Produto;
using System.Linq;
using GalraRo.Core;
using GalraRo.Produto.Contratos;
using GalraRo.Regras.Produto;
using System.Text;
using GalraRo.Comum;

namespace GalraRo.Entidades.Produto
{
    public class HistoricoPesquisa : DomainBaseRepository<HistoricoPesquisa, IHistoricoPesquisaRepository>
    {
        /// <summary>
        /// Cache for the summary; null or empty counts as not yet computed.
        /// </summary>
        private string _filtroFormatado;

        public virtual DateTime Data { get; set; }

        public virtual string Filtro { get; set; }

        public virtual string FiltroFormatado
        {
            get
            {
                // Because emptiness triggers recomputation, a filter that formats to an empty
                // string, or fails to parse, is formatted again on every read. The setter can
                // replace the cached text.
                return string.IsNullOrEmpty(this._filtroFormatado) ? this._filtroFormatado = this.FormatarFiltro() : this._filtroFormatado;
            }
            set
            {
                this._filtroFormatado = value;
            }
        }

        public virtual int Id { get; set; }

        public virtual bool Selecionado { get; set; }

        public virtual string SelecionadoClass
        {
            get
            {
                // Selecionado true yields "icone-pin ativo"; false yields "icone-pin".
                return Selecionado ? "icone-pin ativo" : "icone-pin";
            }
        }

        public virtual int TipoPesquisa { get; set; }

        public virtual int Usuario { get; set; }

        private string FormatarFiltro()
        {
            try
            {
                // A null Filtro, invalid JSON, a JSON null or a repository failure all raise an
                // exception, and the catch below turns every one of them into an empty summary.
                var filtro = JsonConvert.DeserializeObject<FiltrosListarProdutosContract>(this.Filtro);
                var stringBuilder = new StringBuilder();

                // Each fragment starts with " - ", so Codigo "123" and Descricao "tinta" give " -
                // Código: 123 - Descrição: tinta", with a leading separator.
                if (filtro.Codigo != null) stringBuilder.Append(string.Format(" - Código: {0}", filtro.Codigo));
                if (filtro.Descricao != null) stringBuilder.Append(string.Format(" - Descrição: {0}", filtro.Descricao));
                if (filtro.Referencia != null) stringBuilder.Append(string.Format(" - Referência: {0}", filtro.Referencia));
                if (filtro.Classe != null) stringBuilder.Append(string.Format(" - Classe: {0}", filtro.ClasseProduto));
                if (filtro.Fornecedor != null) stringBuilder.Append(string.Format(" - Fornecedor: {0}", filtro.NomeFornecedor));
                if (filtro.CodigoFabricante != null) stringBuilder.Append(string.Format(" - Código do Fabricante: {0}", filtro.CodigoFabricante));
                // "0" means no tinting system is chosen. The code is matched as a string against
                // the repository list, and an unknown code adds nothing.
                if (filtro.SistemaTintometrico != "0")
                {
                    var sistemaTinto = DomainBase<Produto, IProdutoRepository, IProdutoRules>.Repository.ConsultarSistemaTintometrico().FirstOrDefault(o => o.Codigo.ToString() == filtro.SistemaTintometrico);
                    if (sistemaTinto != null)
                        stringBuilder.Append(string.Format(" - Sistema Tintométrico: {0}", sistemaTinto.Descricao));
                }
                if (filtro.TextoTecnico != null) stringBuilder.Append(string.Format(" - Texto técnico: {0}", filtro.TextoTecnico));
                if (filtro.ModeloProduto != null) stringBuilder.Append(string.Format(" - Modelo: {0}", filtro.ModeloProduto));
                if (filtro.ProdutoEmTransito) stringBuilder.Append(string.Format(" - Apenas produto em trânsito: Sim"));
                // Only the exact text "on" counts as checked.
                if (filtro.ProdutoFinal != null && filtro.ProdutoFinal == "on")
                {
                    stringBuilder.Append(string.Format(" - Apenas produto final: Sim"));
                    filtro.ProdutoFinal = "1";
                }
                if (filtro.Disponibilidade != null)
                {
                    // One availability code is resolved to its name, two or more print "Várias",
                    // and an empty list adds nothing.
                    if (filtro.Disponibilidade.Count == 1)
                    {
                        var disponibilidade = DomainBase<Produto, IProdutoRepository, IProdutoRules>.Repository.ConsultarDisponibilidade().FirstOrDefault(o => o.Codigo.ToString() == filtro.Disponibilidade[0].ToString());
                        if (disponibilidade != null)
                            stringBuilder.Append(string.Format(" - Disponibilidade: {0}", disponibilidade.Nome));
                    }
                    else if (filtro.Disponibilidade.Count > 1)
                    {
                        stringBuilder.Append(string.Format(" - Disponibilidade: Várias "));
                    }
                }

                return stringBuilder.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
