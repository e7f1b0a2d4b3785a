namespace Modelo.API.Bradatro.CalteTorAPI.Enums
{
    /// <summary>
    /// ToString of these names gives the user function codes listed by UsuarioCalteTorAPI.
    /// </summary>
    public enum EnumRegraAcesso
    {
        VEN,
        DIR,
        Admin,
        ADMINISTRADOR,
        Administrador,
        Todos,
        TecnicoCampo,
        EMPRESAVINCULADA
    }
}
