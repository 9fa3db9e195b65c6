/*
 * Links a Pessoa to an Item, along with integer codes for who approved the link and who cancelled
 * it.
 */
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Comum
{
	public class ItemAutorizado : DomainBaseRepository<ItemAutorizado, IItemAutorizadoRepository>
	{
		/// <summary>
		/// Leaves Codigo at zero; only the public constructor draws a new code from the ControlaOID
		/// repository.
		/// </summary>
		protected ItemAutorizado()
		{
		}

		public ItemAutorizado(Pessoa pessoa)
		{
			Pessoa = pessoa;
			Codigo = DomainBaseRepository<ControlaOID, IControlaOIDRepository>.Repository.ObterNovoOID();
		}

		public virtual int Codigo { get; set; }
		public virtual Pessoa Pessoa { get; set; }
		public virtual Item Item { get; set; }
		public virtual int AprovadoPor { get; set; }
		public virtual int CanceladoPor { get; set; }
	}
}
