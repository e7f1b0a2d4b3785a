namespace Modelo.Configuracao
{
    /// <summary>
    /// SMTP section of the API settings, beside the database and JWT sections. No code reads its
    /// fields yet, so it carries none; the section serializes as an empty object.
    /// </summary>
    public class SMTPConfigs
    {
    }
}
