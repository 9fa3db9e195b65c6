/*
 * Keeps a per-user, per-search-type history of search filters stored as JSON text. GravarPesquisa
 * looks for an identical filter through VerificaFiltroSalvo, reuses that record and refreshes its
 * date. AtualizaPesquisaProduto toggles a record's favourite flag, with a cap of 10 favourites.
 * ConsultarPesquisaProduto returns favourites first, then recent non-favourites, and builds a
 * readable summary of each filter. Every query reads the whole table with LoadAll and filters in
 * memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Comum.Pesquisa;
using Newtonsoft.Json;
using GalraRo.Core.Exceptions;
using GalraRo.Spring.Data;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Orcamento.Dominio.Repositorio.NH
{
    public class HistoricoPesquisaRepository: RepositoryBase<Entidades.Orcamento.HistoricoPesquisa>,IHistoricoPesquisaRepository
    {

        public void GravarPesquisa(int oidUsuario, int tipoPesquisa, string filtro)
        {
            Entidades.Orcamento.HistoricoPesquisa pesquisa = new Entidades.Orcamento.HistoricoPesquisa();

            // Matching compares the filter text exactly, so the same search serialized with
            // different property order or spacing is stored as a new record.
            int idFiltro = VerificaFiltroSalvo(oidUsuario, tipoPesquisa, filtro);

            // When a match exists, the record is loaded into the new instance so the save below
            // targets that record instead of adding a second copy.
            if (idFiltro != 0)
            {
                ((DomainBaseGeneric<Entidades.Orcamento.HistoricoPesquisa, IHistoricoPesquisaRepository, int>)pesquisa).Load(idFiltro);
            }

            pesquisa.Usuario = oidUsuario;
            pesquisa.Filtro = filtro;
            pesquisa.TipoPesquisa = tipoPesquisa;                
            // Refreshing the date moves a repeated search to the top of the date-ordered lists in
            // ConsultarPesquisaProduto.
            pesquisa.Data = DateTime.Now;

            this.SaveOrUpdate(pesquisa);
        }

        /// <summary>
        /// Returns the Id of the first record with the same user, type and exact filter text, or 0
        /// when there is none. GravarPesquisa uses 0 to mean "insert new".
        /// </summary>
        public int VerificaFiltroSalvo(int oidUsuario, int tipoPesquisa, string filtro)
        {
            IList<Entidades.Orcamento.HistoricoPesquisa> listaPesquisa = LoadAll().Where(o => o.Usuario == oidUsuario && o.TipoPesquisa == tipoPesquisa).ToList();
            Entidades.Orcamento.HistoricoPesquisa pesquisa = listaPesquisa.Where(o => o.Usuario == oidUsuario && o.TipoPesquisa == tipoPesquisa && o.Filtro == filtro).FirstOrDefault();
            if (pesquisa == null)
            {
                return 0;
            }
            return pesquisa.Id;
        }

        public void AtualizaPesquisaProduto(int oidUsuario, int tipoPesquisa, int idFiltro)
        {
            // Ids of zero or less are ignored without an error.
            if (idFiltro > 0)
            {
                Entidades.Orcamento.HistoricoPesquisa hpNew = new Entidades.Orcamento.HistoricoPesquisa();
                this.Load(hpNew, idFiltro);

                // An Id still at 0 means the load found nothing, so no toggle is saved.
                if (hpNew.Id != 0) 
                {
                    // The cap is checked only when marking a record. Unmarking is always allowed.
                    if (!hpNew.Selecionado)
                    {
                        IList<Entidades.Orcamento.HistoricoPesquisa> listaPesquisa = LoadAll();
                        int pesquisaSelecionada = listaPesquisa.Where(o => o.Usuario == oidUsuario && o.TipoPesquisa == tipoPesquisa).Where(o => o.Selecionado == true).Count();
                        
                        // The count covers only this user and search type. With 10 favourites
                        // already marked, marking another throws, and the flag stays unchanged.
                        if(pesquisaSelecionada == 10)
                            throw new DomainLayerException("Somente 10 filtros podem ser marcados como favorito.");
                    }

                    hpNew.Selecionado = !hpNew.Selecionado;
                    this.SaveOrUpdate(hpNew);
                }
            }
        }

        public List<Entidades.Orcamento.HistoricoPesquisa> ConsultarPesquisaProduto(int oidUsuario, int tipoPesquisa)
        {
            // Returns at most 10 favourites, newest first.
            List<Entidades.Orcamento.HistoricoPesquisa> listaPesquisaSelecionadas = LoadAll().Where(o => o.Usuario == oidUsuario && o.TipoPesquisa == tipoPesquisa).Where(o => o.Selecionado == true).OrderByDescending(o => o.Data).Take(10).ToList();
            // The non-favourites fill the list up to 20. For example, with 4 favourites, Take(16)
            // returns at most 16 recent non-favourites.
            List<Entidades.Orcamento.HistoricoPesquisa> listaPesquisa = LoadAll().Where(o => o.Usuario == oidUsuario && o.TipoPesquisa == tipoPesquisa).Where(o => o.Selecionado == false).OrderByDescending(o => o.Data).Take(20 - listaPesquisaSelecionadas.Count).ToList();

            List<Entidades.Orcamento.HistoricoPesquisa> listaCombinada = new List<Entidades.Orcamento.HistoricoPesquisa>();
            listaCombinada.AddRange(listaPesquisaSelecionadas);
            // Favourites always come before non-favourites, whatever their dates.
            listaCombinada.AddRange(listaPesquisa);

            foreach (Entidades.Orcamento.HistoricoPesquisa pesquisa in listaCombinada)
            {
                PesquisaProdutoContract filtro = JsonConvert.DeserializeObject<PesquisaProdutoContract>(pesquisa.Filtro);

                #region Popula campos

                // Each field that is set appends " - Label: value" to FiltroFormatado. For
                // example, Codigo "123" and Descricao "tinta" give " - Código: 123 - Descrição:
                // tinta".
                if (filtro.Codigo != null)
                {
                    pesquisa.FiltroFormatado = pesquisa.FiltroFormatado + " - Código: " + filtro.Codigo;
                }
                if (filtro.Descricao != null)
                {
                    pesquisa.FiltroFormatado = pesquisa.FiltroFormatado + " - Descrição: " + filtro.Descricao;
                }
                if (filtro.Referencia != null)
                {
                    pesquisa.FiltroFormatado = pesquisa.FiltroFormatado + " - Referência: " + filtro.Referencia;
                }
                // Classe only decides whether the label is added. The text shown is ClasseProduto,
                // and Fornecedor likewise shows NomeFornecedor.
                if (filtro.Classe != null)
                {
                    pesquisa.FiltroFormatado = pesquisa.FiltroFormatado + " - Classe: " + filtro.ClasseProduto;
                }
                if (filtro.Fornecedor != null)
                {
                    pesquisa.FiltroFormatado = pesquisa.FiltroFormatado + " - Fornecedor: " + filtro.NomeFornecedor;
                }
                if (filtro.CodigoFabricante != null)
                {
                    pesquisa.FiltroFormatado = pesquisa.FiltroFormatado + " - Código do Fabricante: " + filtro.CodigoFabricante;
                }
                // The value "0" skips this part. Any other code is looked up in the catalogue, and
                // an unknown code adds nothing.
                if (filtro.SistemaTintometrico != "0")
                {
                    // This list is fetched again for every history record that needs it.
                    IList<SistemaTintometrico> listaDropdown = Entidades.Produto.Repository.ConsultarSistemaTintometrico();
                    SistemaTintometrico item = listaDropdown.Where(o => o.Codigo.ToString() == filtro.SistemaTintometrico).FirstOrDefault();
                    if (item != null)
                    {
                        pesquisa.FiltroFormatado = pesquisa.FiltroFormatado + " - Sistema Tintométrico: " + item.Descricao;
                    }
                }
                if (filtro.TextoTecnico != null)
                {
                    pesquisa.FiltroFormatado = pesquisa.FiltroFormatado + " - Texto técnico: " + filtro.TextoTecnico;
                }

                if (filtro.ModeloProduto != null)
                {
                    pesquisa.FiltroFormatado = pesquisa.FiltroFormatado + " - Modelo: " + filtro.ModeloProduto;
                }

                if (filtro.ProdutoEmTransito != null)
                {
                    pesquisa.FiltroFormatado += " - Apenas produto em trânsito: Sim";
                }

                if (filtro.ProdutoFinal != null)
                {
                    // Only the value "on" adds the text. Setting "1" changes only the deserialized
                    // copy, not the stored pesquisa.Filtro.
                    if(filtro.ProdutoFinal == "on"){
                    pesquisa.FiltroFormatado += " - Apenas produto final: Sim"; 
                    filtro.ProdutoFinal = "1"; }
                }   

                // One selected availability is shown by its name from the catalogue. Several are
                // summarized as "Várias".
                if (filtro.Disponibilidade.Count == 1)
                {
                    IList<Disponibilidade> listaDropdown = Entidades.Produto.Repository.ConsultarDisponibilidade();
                    Disponibilidade item = listaDropdown.Where(o => o.Codigo.ToString() == filtro.Disponibilidade[0].ToString()).FirstOrDefault();
                    if (item != null)
                    {
                        pesquisa.FiltroFormatado = pesquisa.FiltroFormatado + " - Disponibilidade: " + item.Nome.ToString();
                    }
                }
                else if (filtro.Disponibilidade.Count > 1)
                {
                    pesquisa.FiltroFormatado += " - Disponibilidade: Várias ";
                }
                #endregion

            }

            // An empty result is reported as an exception rather than an empty list.
            if (listaCombinada.Count == 0)
            {
                throw new DomainLayerException("Nenhum registro encontrado.");
            }

            return listaCombinada;
        }
    }
}
