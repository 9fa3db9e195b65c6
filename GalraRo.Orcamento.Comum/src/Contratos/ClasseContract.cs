/*
 * Plain data holder for a product class entry, with its hierarchy string, numeric level, name,
 * product class and description.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class ClasseContract
    {
        public string Hierarquia { get; set; }
        public int Nivel { get; set; }
        public string Nome { get; set; }
        public string ClasseProduto { get; set; }
        public string Atualizado { get; set; }
        public string Descricao { get; set; }
    }
}
