/*
 * A simple entity with a code and name, backed by a repository but no rules object. Assigning Oid
 * also copies the value into Codigo.
 */
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Cliente
{
	public class Indicador : DomainBaseNoRules<Indicador, IIndicadorRepository>
	{
		public int Codigo { get; set; }
		public string Nome { get; set; }

		private int _oid;
		public int Oid
		{
			get { return _oid; }
			set
			{
				_oid = value;
				Codigo = value;
			}
		}
	}
}
