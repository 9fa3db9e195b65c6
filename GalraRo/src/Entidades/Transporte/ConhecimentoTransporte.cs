/*
 * Transport bill record that links a Filial, a Transportadora and a single
 * ItemConhecimentoTransporte, with registration date and notes, reached through the transport
 * repository.
 */
using System;
using GalraRo.Entidades.Empresa;
using GalraRo.Repositorios.Transporte;
using GalraRo.Spring.Data;

// ReSharper disable VirtualMemberCallInConstructor

namespace GalraRo.Entidades.Transporte
{
    public class ConhecimentoTransporte : DomainBaseNoRules<ConhecimentoTransporte, ITransporteRepository>
    {
        public virtual int Codigo { get; set; }

        public virtual Filial Filial { get; set; }

        public virtual DateTime DataCadastro { get; set; }

        public virtual Transportadora Transportadora { get; set; }

        public virtual string Observacao { get; set; }

        /// <summary>
        /// Holds one item, not a collection.
        /// </summary>
        public virtual ItemConhecimentoTransporte ItemConhecimentoTransporte { get; set; }
    }
}
