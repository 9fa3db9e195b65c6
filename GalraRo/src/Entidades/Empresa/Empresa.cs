/*
 * Persisted company record with codes, address, state registration and names; Descricao joins code
 * and name for display, so Codigo "1" and Nome "A" give "1 - A".
 */
using GalraRo.Core.Exceptions;
using GalraRo.Entidades.Comum;
using GalraRo.Repositorios.Empresa;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Empresa
{
    public class Empresa : DomainBaseNoRules<Empresa, IEmpresaRepository>
    {
        public virtual string Codigo { get; set; }

        public virtual Endereco Endereco { get; set; }

        public virtual string Identificador { get; set; }

        public virtual string InscricaoEstadual { get; set; }

        public virtual string Nome { get; set; }

        public virtual string RazaoSocial { get; set; }
        public virtual string Descricao => $"{Codigo} - {Nome}";

        public virtual int Oid { get; set; }
    }
}
