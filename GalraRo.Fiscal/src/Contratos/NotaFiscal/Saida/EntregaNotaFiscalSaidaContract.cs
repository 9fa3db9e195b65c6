namespace GalraRo.Fiscal.Contratos.NotaFiscal.Saida
{
    using System;
    using GalraRo.Comum;
    using GalraRo.Core;
    using GalraRo.Core.Reflection;

    /// <summary>
    /// Representa a classe que é utilizada para transportar as informações da entrega de uma nota fiscal de saída.
    /// </summary>
    public class EntregaNotaFiscalSaidaContract : ContractBase
    {
        /// <summary>
        /// Recupera o bairro da entrega.
        /// </summary>
        /// <value>
        /// O bairro da entrega.
        /// </value>
        public string BairroEntrega { get; set; }

        /// <summary>
        /// Recupera o cep da entrega.
        /// </summary>
        /// <value>
        /// O cep da entrega.
        /// </value>
        public string CepEntrega { get; set; }

        /// <summary>
        /// Recupera o cfop da entrega.
        /// </summary>
        /// <value>
        /// O cfop da entrega.
        /// </value>
        [Map("Cfop.Descricao")]
        public string Cfop { get; set; }

        /// <summary>
        /// Recupera a cidade da entrega.
        /// </summary>
        /// <value>
        /// A cidade da entrega.
        /// </value>
        public string CidadeEntrega { get; set; }

        /// <summary>
        /// Recupera a Data da saída da entrega.
        /// </summary>
        /// <value>
        /// O Data da saída da entrega.
        /// </value>
        public DateTime? DataSaida { get; set; }

        /// <summary>
        /// Recupera a descrição do tipo de frete da entrega.
        /// </summary>
        /// <value>
        /// O descrição da tipo de frete da entrega.
        /// </value>
        public string DescricaoTipoFrete { get; set; }

        /// <summary>
        /// Recupera o logradouro da entrega.
        /// </summary>
        /// <value>
        /// O logradouro da entrega.
        /// </value>
        public string LogradouroEntrega { get; set; }

        /// <summary>
        /// Recupera a observação da entrega.
        /// </summary>
        /// <value>
        /// O observação da entrega.
        /// </value>
        public string Observacao { get; set; }

        /// <summary>
        /// Recupera a observação do pedido da entrega.
        /// </summary>
        /// <value>
        /// O observação da pedido entrega.
        /// </value>
        public string ObservacaoPedido { get; set; }

        /// <summary>
        /// Recupera o peso bruto da entrega.
        /// </summary>
        /// <value>
        /// O peso bruto da entrega.
        /// </value>
        public double PesoBruto { get; set; }

        /// <summary>
        /// Recupera o peso líquido da entrega.
        /// </summary>
        /// <value>
        /// O peso líquido da entrega.
        /// </value>
        public double PesoLiquido { get; set; }

        /// <summary>
        /// Recupera a placa da transportadora da entrega.
        /// </summary>
        /// <value>
        /// A placa da transportadora da entrega.
        /// </value>
        [Map("Transportadora.Placa")]
        public string Placa { get; set; }

        /// <summary>
        /// Recupera a transportadora redespacho da entrega.
        /// </summary>
        /// <value>
        /// O transportadora redespacho da entrega.
        /// </value>
        [Map("TransportadoraRedespacho.Nome")]
        public string Redespacho { get; set; }

        /// <summary>
        /// Recupera o nome da transportadora do roteiro de entrega.
        /// </summary>
        /// <value>
        /// O nome da transportadora do roteiro de entrega.
        /// </value>
        [Map("RoteiroEntrega.Nome")]
        public string RoteiroEntrega { get; set; }

        /// <summary>
        /// Recupera o tipo de frete da entrega.
        /// </summary>
        /// <value>
        /// O tipo de frete da entrega.
        /// </value>
        public TipoFrete? TipoFrete { get; set; }

        /// <summary>
        /// Recupera o nome da transportadora da entrega.
        /// </summary>
        /// <value>
        /// O nome da transportadora da entrega.
        /// </value>
        [Map("Transportadora.Nome")]
        public string Transportadora { get; set; }

        /// <summary>
        /// Recupera a uf da entrega.
        /// </summary>
        /// <value>
        /// O uf da entrega.
        /// </value>
        public string UfEntrega { get; set; }

        /// <summary>
        ///  Recupera o volume da entrega.
        /// </summary>
        /// <value>
        /// O volume da entrega.
        /// </value>
        public int Volume { get; set; }
    }
}
