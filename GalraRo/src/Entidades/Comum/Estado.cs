/*
 * Represents a state as an ItemBase entity, with a code that can be set directly or mirrored from
 * Oid. DefinirPais resolves the country from a contract, reusing the stored country with that code
 * or building a new one from its name, sigla and DDI. It then applies the integration code and
 * saves the country, so the country is stored before the state that refers to it.
 */
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;
using GalraRo.Comum.Contratos;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Comum
{
    public class Estado : ItemBase<Estado, IEstadoRepository>
    {
        #region Métodos

        public virtual void DefinirPais(PaisContract pais)
        {
            // A null contract or a country already holding that code leaves Pais untouched and
            // saves nothing.
            if (pais == null || Pais?.Codigo == pais.Codigo) 
                return;

            this.Pais = Pais.Repository.Get(pais.Codigo) ?? new Pais
            {
                Nome = pais.Nome,
                Sigla = pais.Sigla,
                DDI = pais.DDI
            };

            // The nullable integration number is turned into text before being handed to the
            // country, e.g. 31 becomes "31".
            if (pais.CodigoIntegracao.HasValue)
                this.Pais.DefinirCodigoIntegracao(pais.CodigoIntegracao.Value.ToString());

            this.Pais.SaveOrUpdate();
        }

        public virtual void DefinirCodigoIntegracao(string codigoIntegracao)
        {
            this.DefinirCodigoItem(codigoIntegracao);
        }
        #endregion

        public Estado()
            : base(45, 7)
        {
        }

        /// <summary>
        /// Sets the code without creating an Item; a later SaveOrUpdate creates the Item and
        /// replaces this code with the Item's code.
        /// </summary>
        public Estado(int codigoEstado)
            : this()
        {
            this.SetCodigo(codigoEstado);
        }

        #region Propriedades

        public virtual int CodigoPais { get; set; }
        public virtual Pais Pais { get; set; }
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
                // Oid writes through to Codigo but not the other way, so after Oid = 7 both read
                // 7, while a later SetCodigo(9) leaves Oid at 7.
                Codigo = value;
            }
        }
        public virtual string Sigla { get; set; }
        #endregion

        #region Métodos

        public virtual void SetCodigo(int codigo)
        {
            Codigo = codigo;
        }

        #endregion
    }
}
