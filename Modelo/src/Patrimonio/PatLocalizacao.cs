/*
 * Plain data holder: identifier, name and note, each defaulting to empty.
 */
namespace Modelo.Patrimonio
{
    public class PatLocalizacao
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Observacao { get; set; } = "";
    }
}
