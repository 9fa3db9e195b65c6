/*
 * Represents a city as an ItemBase entity whose code can be set directly or mirrored from Oid.
 * DefinirEstado resolves the city's state from a contract: it reuses the stored state with that
 * code or builds a new one. It then passes the country down to Estado.DefinirPais, applies the
 * integration code and saves the state, so one call stores state and country before the city
 * itself is saved.
 */
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;
using GalraRo.Comum.Contratos;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Comum
{
    public class Cidade : ItemBase<Cidade, Repositorios.Comum.ICidadeRepository>
    {


        public Cidade()
            : base(45, 7)
        {
        }

        /// <summary>
        /// Sets the code without creating an Item; a later SaveOrUpdate creates the Item and
        /// replaces this code with the Item's code.
        /// </summary>
        public Cidade(int codigoCidade)
            : this()
        {
            this.SetCodigo(codigoCidade);
        }

        #region Métodos

        public virtual void SetCodigo(int codigo)
        {
            Codigo = codigo;
        }

        public virtual void DefinirEstado(EstadoContract estado)
        {
            // Skips the lookup and every save when no contract is given or the current state
            // already has that code; with Estado null the comparison is false, so the lookup runs.
            if (estado == null || Estado?.Codigo == estado.Codigo) return;
            // A state missing from the repository is built from the contract's name and sigla
            // only; it does not take the contract's code and gets its Item's code once saved.
            Estado = Estado.Repository.Get(estado.Codigo) ?? new Estado
            {
                Nome = estado.Nome,
                Sigla = estado.Sigla
            };
            Estado.DefinirPais(estado.Pais);

            if (estado.CodigoIntegracao.HasValue)
                Estado.DefinirCodigoIntegracao(estado.CodigoIntegracao.Value.ToString());
            Estado.SaveOrUpdate();
        }

        public virtual void DefinirCodigoIntegracao(string codigoIntegracao)
        {
            this.DefinirCodigoItem(codigoIntegracao);
        }
        #endregion

        #region Propriedades
        public virtual string Cep { get; set; }

        public virtual string DDD { get; set; }

        public virtual Estado Estado { get; set; }

        private int _oid;
        public virtual int Oid
        {
            get
            {
                return _oid;
            }
            set
            {
                _oid = value;
                // Setting Oid copies the value into Codigo, e.g. Oid = 10 makes Codigo 10; setting
                // Codigo directly leaves Oid unchanged.
                Codigo = value;
            }
        }
        #endregion

    }
}
