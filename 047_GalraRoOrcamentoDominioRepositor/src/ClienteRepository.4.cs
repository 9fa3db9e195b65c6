namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
	using System;
	using GalraRo.Data.Pagging;
	using GalraRo.Integracao.Fenix;
	using GalraRo.Orcamento.Dominio.Entidades.Cliente;
	using GalraRo.Orcamento.Dominio.Repositorios;
	using GalraRo.Orcamento.Comum.Pesquisa;

	using System.Runtime.Serialization;
	

	/// <summary>
	///		Business object para a tabela de clientes.
	///	</summary>
	[Serializable]
	[DataContract(IsReference=true)]
	public partial class ClienteRepository : RepositoryBase, IClienteRepository
	{
	}
}
