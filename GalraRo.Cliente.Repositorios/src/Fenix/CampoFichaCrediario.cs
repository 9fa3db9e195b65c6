namespace GalraRo.Cliente.Repositorios.Fenix
{
    /// <summary>
    /// Códigos dos campos adicionais "outras referências" da ficha de crediário, por tipo de pessoa
    /// (os mesmos que ListarItensFichaCrediario(codigoCliente, tipoPessoa) filtra: 45 e 46).
    /// </summary>
    public enum CampoFichaCrediario
    {
        FisicaOutrasReferenciasAdicionais = 45,
        JuridicaOutrasReferenciasAdicionais = 46
    }
}
