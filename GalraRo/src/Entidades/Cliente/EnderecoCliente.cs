/*
 * Specializes Endereco with a back-reference to the owning Cliente. PermitirEditar uses it to lock
 * billing and collection addresses for legal-entity customers when
 * ORCAMENTO_ALTERACAO_ENDERECO_CLIENTE matches "S"; otherwise it defers to the base rule.
 */
using System.Linq;
using GalraRo.Comum;
using GalraRo.Entidades.Comum;

namespace GalraRo.Entidades.Cliente
{
	public class EnderecoCliente : Endereco
	{
		public EnderecoCliente(Cliente cliente) { Cliente = cliente; }

		public Cliente Cliente { get; set; }

		public override bool PermitirEditar
		{
			get
			{
				if (Cliente.TipoPessoa == TipoPessoa.Juridica &&
					Parametro.Igual("ORCAMENTO_ALTERACAO_ENDERECO_CLIENTE", "S", false) &&
					Classificacoes.Any(c => c == TipoClassificacaoEndereco.Faturamento ||
												c == TipoClassificacaoEndereco.Cobranca))
					return false;

				return base.PermitirEditar;
			}
		}
	}
}
