/*
 * Persisted competitor record with a numeric code, a name and a flag string about
 * per-classification use, and no domain rules of its own.
 */
using GalraRo.Repositorios.Empresa;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Empresa
{
    public class Concorrente : DomainBaseNoRules<Concorrente, IConcorrenteRepository>
    {
        public virtual int Codigo { get; set; }

        public virtual string Nome { get; set; }

        public virtual string UtilizarConcorrentePorClassificacao { get; set; }
    }
}
