/*
 * Base for entities backed by an Item: the Item is created lazily from Nome, CID and Escopo, and
 * the entity takes the Item's code as its own. SaveOrUpdate, an integration-code change and a new
 * extra value each first make sure the Item exists, so Nome should be set before any of them.
 * Extra values are kept in Aditivos, one per DadoAdicional code added here, and written through
 * AtualizarAditivo, which saves each value as soon as it is set.
 */
using GalraRo.Comum;
using GalraRo.Data;
using GalraRo.Repositorios.Comum;
using GalraRo.Spring;
using GalraRo.Spring.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Entidades.Comum
{
    public abstract class ItemBase<T, R> : DomainBaseRepository<T, R>
        where R : class, IRepositoryBase<T>
    {
        /// <summary>
        /// Holds either the assigned name or the Item's name cached on first read.
        /// </summary>
        private string _nome;

        protected virtual void CriarItem()
        {
            // Runs once: when an Item is already present, neither the Item nor Codigo changes, so
            // a code set earlier through SetCodigo or Oid is replaced only when the Item is first
            // created.
            if (Item == null)
            {
                Item = Entidades.Comum.Item.Criar(Nome, CID, Escopo);
                this.Codigo = Item.Codigo;
            }
        }

        protected virtual void DefinirCodigoItem(string codigoItem)
        {
            CriarItem();

            // The integration code lives on the Item, so the Item is saved here, not the owning
            // entity.
            this.Item.CodigoItem = codigoItem;

            Item.SaveOrUpdate();
        }

        public override void SaveOrUpdate()
        {
            // The Item is created before the base save, so the entity is stored with its Item and
            // the Item's code.
            CriarItem();

            base.SaveOrUpdate();
        }

        private Aditivo CriarOuObterAditivo(int codigosDadoAdicional)
        {
            Aditivos = Aditivos ?? new List<Aditivo>();

            // Lookup is by DadoAdicional code; a new value is created, linked to this Item and
            // added only when none in the list matches.
            var aditivo = Aditivos.FirstOrDefault(a => a.DadoAdicional.Codigo == codigosDadoAdicional);

            if (aditivo == null)
            {
                var dadoAdicional = DadoAdicional.Repository.Get(codigosDadoAdicional);

                CriarItem();

                aditivo = new Aditivo(dadoAdicional, Item);
                Aditivos.Add(aditivo);
            }

            return aditivo;
        }

        protected virtual void AtualizarAditivo(int codigosDadoAdicional, string valor)
        {
            var aditivo = CriarOuObterAditivo(codigosDadoAdicional);

            if (aditivo == null)
                return;

            aditivo.ValorTexto = valor;
            aditivo.SaveOrUpdate();
        }

        protected virtual void AtualizarAditivo(int codigosDadoAdicional, DateTime? data)
        {
            var aditivo = CriarOuObterAditivo(codigosDadoAdicional);

            if (aditivo == null)
                return;

            aditivo.ValorDataHora = data;
            aditivo.SaveOrUpdate();
        }

        protected string ObterAditivoTexto(int codigoDadoAdicional)
        {
            // Returns null when Aditivos is unset or holds no value for that code; it never
            // creates a value.
            return Aditivos?.FirstOrDefault(a => a.DadoAdicional.Codigo == codigoDadoAdicional)?.ValorTexto;
        }

        public ItemBase(int cid, int escopo)
        {
            CID = cid;
            Escopo = escopo;
        }

        public virtual int Codigo { get; set; }
        public virtual string Nome
        {
            // With no assigned name, the first read copies the Item's name into the field and
            // later reads reuse it even if the Item changes; with no Item it returns null.
            get { return _nome ?? (_nome = Item?.Nome); }
            set { _nome = value; }
        }
        public virtual int CID { get; set; }
        public virtual int Escopo { get; set; }
        public virtual Item Item { get; set; }
        public virtual IList<Aditivo> Aditivos { get; set; }
    }
}
