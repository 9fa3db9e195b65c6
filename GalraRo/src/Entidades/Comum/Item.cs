/*
 * Record referenced by several entities, carrying audit fields stamped from the logged-in user's
 * "OidUsuario" value. The protected constructor sets CriadoEm and CriadoPor, and callers outside
 * the type hierarchy go through the static Criar. Criar draws a new code from the ControlaOID
 * repository and saves at once. Every SaveOrUpdate sets AtualizadoPor and AtualizadoEm before
 * delegating to the base save.
 */
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Repositorios.Comum;
using GalraRo.Security;
using GalraRo.Spring.Data;
using GalraRo.Transporte;
using System;

namespace GalraRo.Entidades.Comum
{
    public class Item : DomainBaseRepository<Item, IItemRepository>
    {
		#region Campos Privados
		string _nome;

		#endregion

		#region Propriedades Públicas

		/// <summary>
		/// Stamps the updater and time on every save, including the first save made by Criar,
		/// before the base save runs.
		/// </summary>
		public override void SaveOrUpdate()
		{
			DefinirUsuarioAtualizacao();

			AtualizadoEm = DateTime.Now;

			base.SaveOrUpdate();
		}

		#endregion

		public virtual int Codigo { get; set; }
		public virtual string Nome
		{
			// A stored name whose trimmed text is "#Apagado#" reads as null, but the setter keeps
			// the raw value, so the field still holds the marker.
			get { return _nome?.Trim() != "#Apagado#" ? _nome : null; }
			set { _nome = value; }
		}

        public virtual int CriadoPor { get; protected set; }
        public virtual int? AtualizadoPor { get; protected set; }
        public virtual DateTime CriadoEm { get; protected set; }
        public virtual DateTime? AtualizadoEm { get; protected set; }
		public virtual int CID { get; set; }
		public virtual int Escopo { get; set; }
		public virtual string CodigoItem { get; set; }

		#region Métodos Privados

		/// <summary>
		/// A user code of zero or less falls back to EnumUsuario.Sistema; DefinirUsuarioAtualizacao
		/// applies the same rule to AtualizadoPor.
		/// </summary>
		void DefinirUsuarioCriacao()
		{
			var codigoUsuario = UsuarioLogado.Current.UserCredential.GetData<int>("OidUsuario");

			if (codigoUsuario > 0)
			{
				CriadoPor = codigoUsuario;
			}
			else
			{
				CriadoPor = (int)EnumUsuario.Sistema;
			}
		}

		void DefinirUsuarioAtualizacao()
		{
			var codigoUsuario = UsuarioLogado.Current.UserCredential.GetData<int>("OidUsuario");
			AtualizadoPor = codigoUsuario > 0 ? codigoUsuario : (int)EnumUsuario.Sistema;
		}

		#endregion

		#region Construtores

		/// <summary>
		/// A null or empty codigoItem is stored as null, and the item is saved before it is
		/// returned, so callers receive it with its new code.
		/// </summary>
		public static Item Criar(string nome, int cid, int escopo, string codigoItem = null)
		{
			var item = new Item
			{
				Codigo = DomainBaseRepository<ControlaOID, IControlaOIDRepository>.Repository.ObterNovoOID(),
				Nome = nome,
				CID = cid,
				Escopo = escopo,
				CodigoItem = (string.IsNullOrEmpty(codigoItem) ? null : codigoItem)
			};

			item.SaveOrUpdate();

			return item;
		}

		/// <summary>
		/// Runs for every instance, stamping creation time and creator before any property is set.
		/// </summary>
		protected Item()
		{
			CriadoEm = DateTime.Now;
			DefinirUsuarioCriacao();
		}

		#endregion
	}
}
