/*
 * Represents one address: its classifications, street fields, the city and state both as nested
 * contracts and as flat code and name fields tagged with Map paths, and three roles (Cobranca,
 * Entrega, Faturamento), each with a flag, a selection flag and a Permitir flag.
 */
using System;
using System.Collections.Generic;
using GalraRo.Comum.Enum;
using GalraRo.Core.Reflection;

namespace GalraRo.Comum.Contratos
{
    public class EnderecoContract
    {
        /// <summary>
        /// Classification values come from TipoClassificacaoEndereco, whose members carry fixed
        /// numeric codes rather than 0, 1, 2.
        /// </summary>
        public IList<TipoClassificacaoEndereco> Classificacoes { get; set; }

        public String DescricaoClassificacoes { get; set; }

        public Int32 Codigo { get; set; }

        public String Cep { get; set; }

        public Boolean Novo { get; set; }

        public String Logradouro { get; set; }

        public String Numero { get; set; }

        public String Complemento { get; set; }

        public String Bairro { get; set; }

        /// <summary>
        /// The Map path points into the Cidade property, so CodigoCidade and NomeCidade duplicate
        /// fields of the nested CidadeContract and can disagree with it.
        /// </summary>
        [Map("Cidade.Codigo")]
        public Int32 CodigoCidade { get; set; }

        [Map("Cidade.Nome")]
        public String NomeCidade { get; set; }

        public CidadeContract Cidade { get; set; }

        /// <summary>
        /// Mirrors the nested EstadoContract through Estado.Codigo, as SiglaUf does through
        /// Estado.Sigla.
        /// </summary>
        [Map("Estado.Codigo")]
        public Int32 CodigoEstado { get; set; }

        [Map("Estado.Sigla")]
        public String SiglaUf { get; set; }

        public EstadoContract Estado { get; set; }

        public String Referencia { get; set; }

        public Boolean selecionado { get; set; }

        public Boolean Cobranca { get; set; }

        public Boolean Entrega { get; set; }

        public Boolean Faturamento { get; set; }

        public Boolean CobrancaSelecionado { get; set; }

        public Boolean EntregaSelecionado { get; set; }

        public Boolean FaturamentoSelecionado { get; set; }

        public Boolean PermitirCobranca { get; set; }

        public Boolean PermitirFaturamento { get; set; }

        public Boolean PermitirEntrega { get; set; }

        public String Cor { get; set; }
    }
}
