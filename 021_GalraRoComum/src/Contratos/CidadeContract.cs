namespace GalraRo.Comum.Contratos
{
    /// <summary>
    /// City. EnderecoContract maps its Codigo and Nome.
    /// </summary>
    public class CidadeContract
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }
    }
}
