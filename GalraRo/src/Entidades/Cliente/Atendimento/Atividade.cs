/*
 * Atividade is a lookup record with a string Codigo and a Descricao, read through
 * IAtividadeRepository; Atendimento.DefinirAtividade fetches one by Codigo with Get.
 */
using GalraRo.Repositorios.Cliente.Atendimento;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Cliente.Atendimento
{
    public class Atividade : DomainBaseRepository<Atividade, IAtividadeRepository>
    {
        public virtual string Codigo { get; set; }

        public virtual string Descricao { get; set; }
    }
}
