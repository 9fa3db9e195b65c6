/*
 * StatusProduto is a product status with code, description, type and commission percentage, saved
 * by passing itself to its repository's SaveOrUpdate.
 */
using GalraRo.Repositorios.Produto;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Produto
{
    public class StatusProduto : DomainBaseRepository<StatusProduto, IStatusProdutoRepository>
    {
        public virtual string Codigo { get; set; }
        public virtual string Descricao { get; set; }
        public virtual string Tipo { get; set; }
        public virtual double PercentualComissao { get; set; }

        public virtual void Salvar()
        {
            Repository.SaveOrUpdate(this);
        }
    }
}
