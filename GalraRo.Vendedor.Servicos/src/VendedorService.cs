using GalraRo.Core;
using GalraRo.Entidades.Vendedor;
using GalraRo.Repositorios.Vendedor;
using GalraRo.Regras.Vendedor;
using GalraRo.Spring.Data;
using GalraRo.Vendedor.Contratos;
using System.Collections.Generic;
using Spring.Transaction.Interceptor;

namespace GalraRo.Vendedor.Servicos
{
    /// <summary>
    /// Serviço da classe VendedorService que manipula dados de/para o banco.
    /// </summary>
    public class VendedorService : IVendedorService
    {
		/// <summary>
        /// Verifica se a senha atual é válida busca o vendedor e cria a nova senha.
        /// </summary>
		[Transaction]
		public void AlterarSenha(string senhaAtual, string novaSenha)
		{	
			var vendedor = Entidades.Vendedor.Vendedor.ObterPorSenha(senhaAtual);
            vendedor.AlterarSenha(novaSenha);
		}

        /// <summary>
        /// Valida o vendedor digitado, validando se sua senha ainda está válida, para autentica lo no sistema
        /// </summary>
        public VendedorContract Autenticar(VendedorContract vendedor)
        {
            var vendedorEntity = DomainBase<Entidades.Vendedor.Vendedor, IVendedorRepository, IVendedorRules>.Rules.Autenticar(vendedor);
            vendedorEntity.VerificarValidadeSenha();

            return new VendedorContract
            {
                Codigo = vendedorEntity.Codigo,
                CodigoFilial = vendedorEntity.CodigoFilial,
                Filial = vendedorEntity.Filial?.Nome,
                OidFilial = vendedorEntity.Filial?.Oid ?? 0, 
                Nome = vendedorEntity.Nome,
                SenhaVendedor = null,
                UltimoPedido = vendedorEntity.UltimoPedido,
                FilialUltimoPedido = vendedorEntity.FilialUltimoPedido,
                GerenciaOutrosVendedores = vendedorEntity.GerenciaOutrosVendedores 
            };            
        }

        /// <summary>
        /// Lista todos os vendedores cadastrados de uma certa filial.
        /// </summary>
        public IList<VendedorContract> ListarPorFilial(string codigoFilial)
        {
            var vendedor = DomainBase<Entidades.Vendedor.Vendedor, IVendedorRepository, IVendedorRules>.Repository.ListarPorFilial(codigoFilial);
            return vendedor?.TransformList<VendedorContract>();
        }

        /// <summary>
        /// Lista todos os vendedores subordinados a um certo vendedor.
        /// </summary>
        public IList<VendedorContract> ListarSubordinadosVendedor(string codigoVendedor)
        {
            var vendedor = DomainBase<Entidades.Vendedor.Vendedor, IVendedorRepository, IVendedorRules>.Repository.ListarSubordinadosVendedor(codigoVendedor);
            return vendedor?.TransformList<VendedorContract>();
        }

        /// <summary>
        /// Lista todos os vendedores subordinados a um certo vendedor filtrando pela filial
        /// </summary>
        public IList<VendedorContract> ListarSubordinadosVendedorPorFilial(string codigoVendedor, string codigoFilial)
        {
            var vendedor = DomainBase<Entidades.Vendedor.Vendedor, IVendedorRepository, IVendedorRules>.Repository.ListarSubordinadosVendedorPorFilial(codigoVendedor, codigoFilial);
            return vendedor?.TransformList<VendedorContract>();
        }

        /// <summary>
        /// Lista todos os vendedores cadastrados filtrando pelo nome
        /// </summary>
        [Transaction(ReadOnly = true)]
        public IList<VendedorContract> ListarPorNome(string nome)
        {
            var vendedor = DomainBase<Entidades.Vendedor.Vendedor, IVendedorRepository, IVendedorRules>.Repository.ListarPorNome(nome);
            return vendedor?.TransformList<VendedorContract>();
        }

        /// <summary>
        /// Lista todos os vendedores relacionados.
        /// </summary>
        public IList<VendedorContract> ListarVendedoresRelacionados()
        {
            var vendedor = DomainBase<Entidades.Vendedor.Vendedor, IVendedorRepository, IVendedorRules>.Repository.ListarVendedoresRelacionados();
            return vendedor?.TransformList<VendedorContract>();
        }
    }
}
