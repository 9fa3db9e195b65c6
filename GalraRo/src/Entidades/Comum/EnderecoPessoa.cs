/*
 * Represents a person's address as an ItemBase entity, so its code is that of the Item created for
 * it. DefinirCidade resolves the city from a contract and cascades down: the city resolves its
 * state, the state its country, and each level applies its integration code and saves itself
 * before the level above is saved. AdicionarClassificacao attaches categories to the address's
 * Item, one per category code, adding them to Classificacoes without saving them.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Entidades.Empresa;
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;
using GalraRo.Comum.Contratos;

namespace GalraRo.Entidades.Comum
{
    public class EnderecoPessoa : ItemBase<EnderecoPessoa, IEnderecoPessoaRepository>
    {
        protected EnderecoPessoa()
            : base(45, 7)
        {
        }

        public EnderecoPessoa(Pessoa pessoa)
            : this()
        {
            this.Pessoa = pessoa;
            // A new address is an item of its own: its code comes with it, as a communication's does.
            CriarItem();
        }

        #region Métodos
        public virtual void DefinirCidade(CidadeContract cidade)
        {
            // A null contract or a city already holding that code ends the call, so no state or
            // country is touched either.
            if (cidade == null || Cidade?.Codigo == cidade.Codigo) 
                return;

            // A city missing from the repository is built from the contract's Cep, DDD and Nome;
            // it keeps no code from the contract and gets its own Item's code once saved.
            this.Cidade = Cidade.Repository.Get(cidade.Codigo) ?? new Cidade
            {
                Cep = cidade.Cep,
                DDD = cidade.DDD,
                Nome = cidade.Nome
            };
            // The state is resolved and saved before the city, so the city is saved with its state
            // already stored.
            this.Cidade.DefinirEstado(cidade.Estado);

            if (cidade.CodigoIntegracao.HasValue)
                this.Cidade.DefinirCodigoIntegracao(cidade.CodigoIntegracao.Value.ToString());

            this.Cidade.SaveOrUpdate();
        }

        public virtual void DefinirCodigoIntegracao(string codigoIntegracao)
        {
            this.DefinirCodigoItem(codigoIntegracao);
        }

        #endregion

        #region Propriedades

        public virtual string Bairro { get; set; }
        public virtual string Cep { get; set; }
        public virtual Cidade Cidade { get; set; }
        public virtual string Complemento { get; set; }
        public virtual string Numero { get; set; }
        /// <summary>
        /// Pessoa has no setter, so it can be assigned only in a constructor; the protected
        /// constructor leaves it null.
        /// </summary>
        public virtual Pessoa Pessoa { get; }
        public virtual string Referencia { get; set; }
        public virtual string Rua { get; set; }
        public virtual IList<Classificacao> Classificacoes { get; set; }

        public virtual void AdicionarClassificacao(ClassificacaoEnderecoPessoaContract classificacaoContract)
        {

            // An existing classification for the contract's category code ends the call, so
            // repeated calls with one category add it once.
            Classificacao classificacao = 
                this.Classificacoes?.FirstOrDefault(c => c.Categoria.Codigo == classificacaoContract.CodigoCategoria);
             
            if (classificacao != null) return;
 
            // The Item must exist before the Classificacao is built, because the new
            // classification is linked to this.Item.
            CriarItem();

            this.Classificacoes = this.Classificacoes ?? new List<Classificacao>();

            var categoria = Categoria.Repository.Get(classificacaoContract.CodigoCategoria);

            // An unknown category code stops the call with an exception before any classification
            // is added.
            if (categoria == null)
                throw new System.Exception($"Não foi possível Classificação, Categoria {classificacaoContract.CodigoCategoria} não foi encontrada");

            // The new classification gets its own ControlaOID code; this method only adds it to
            // the list and does not save it.
            classificacao = new Classificacao(this.Item, categoria);
            this.Classificacoes.Add(classificacao);

        }

        #endregion
    }
}
