/*
 * Holds an action's code, description and abbreviation and its Funcionalidade; other entities
 * reach its repository through Acao.Repository.
 */
using GalraRo.Dominio.Repositorios.Seguranca;
using GalraRo.Spring.Data;

namespace GalraRo.Dominio.Entidades.Seguranca
{
    public class Acao : DomainBaseNoRules<Acao, IAcaoRepository>
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; }
        public virtual string Sigla { get; set; }

        public virtual Funcionalidade Funcionalidade { get; set; }
    }
}
