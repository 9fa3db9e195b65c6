/*
 * Entity whose name and code come from an Item it keeps. On save, a unit without an Item creates
 * one through Item.Criar with its current Nome and takes that item's code as its own. A unit that
 * already has an Item copies Nome onto it and saves the item before the unit itself.
 */
namespace GalraRo.Entidades.Comum
{
	using GalraRo.Comum;
	using GalraRo.Core;
	using GalraRo.Core.Enums;
	using GalraRo.Core.Logging;
	using GalraRo.Entidades.Empresa;
	using GalraRo.Repositorios.Comum;
	using GalraRo.Spring.Data;

	public class UnidadeMedida : DomainBaseRepository<UnidadeMedida, IUnidadeMedidaRepository>
	{
		#region Campos Privados

		private string _nome;

		#endregion

		#region Propriedades Públicas

		public virtual int Codigo { get; protected set; }
        public virtual string Sigla { get; set; }
        public virtual Item Item { get; set; }

		public virtual string Nome
		{
			// Once read, the Item's name is cached in _nome, so a later rename of the Item does
			// not show here until Nome is set.
			get { return _nome ?? (_nome = Item?.Nome); }
			set { _nome = value; }
		}

		#endregion

		public override void SaveOrUpdate()
		{
            if(Item == null)
            {
                // Item.Criar saves the new item, so its code exists before base.SaveOrUpdate runs.
                // Nome may be null here when neither a name nor an Item was set.
                Item = Item.Criar(Nome, 64, 7);
                Codigo = Item.Codigo;
            }
            else
            {
                Item.Nome = Nome;
                Item.SaveOrUpdate();
            }
			
			base.SaveOrUpdate();
		}
	}
}
