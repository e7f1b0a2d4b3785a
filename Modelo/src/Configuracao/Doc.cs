namespace Modelo.Configuracao
{
    /// <summary>
    /// Help document shown to the user: a title and its text.
    /// </summary>
    public class Doc
    {
        public string Titulo { get; set; } = "";
        public string Texto { get; set; } = "";
    }
}
