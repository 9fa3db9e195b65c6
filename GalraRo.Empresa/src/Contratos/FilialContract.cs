using GalraRo.Comum.Contratos;
using GalraRo.Core;


namespace GalraRo.Empresa.Contratos
{
    /// <summary>
    /// Carries no DataContract attribute, so the serializer includes every public read/write
    /// property; any property added here is sent to clients.
    /// </summary>
    public class FilialContract : ContractBase
    {
        #region [ Propriedades ]

        // Código da Filial
        public string Codigo { get; set; }

        // Endereco
        public EnderecoContract Endereco { get; set; }

        // Identificador da Filial
        public string Identificador { get; set; }

        // Insc. Estadual
        public string InscricaoEstadual { get; set; }

        // Nome da Filial
        public string Nome { get; set; }

        // Oid da Filial
        public int Oid { get; set; }

        // Telefone
        public string Telefone { get; set; }

        #endregion
    }
}
