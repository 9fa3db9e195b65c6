namespace GalraRo.Entidades.Comum
{
    /// <summary>
    /// Users the program records as author when nobody is logged in; Sistema is code 1, the code
    /// Pedido records for its own cancellations.
    /// </summary>
    public enum EnumUsuario
    {
        Sistema = 1
    }
}
