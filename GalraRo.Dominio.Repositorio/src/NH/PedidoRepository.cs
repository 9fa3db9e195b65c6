using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;

namespace GalraRo.Dominio.Repositorio.NH
{
	/// <summary>
	/// Classe de comunicação com o NHibernate para Pedido.
	/// </summary>
	public class PedidoRepository : RepositoryBase<Pedido>, IPedidoRepository
	{
	}
}
