/*
 * Short summary record; every property is nullable with no initializer, so each is null until
 * assigned.
 */
namespace Modelo.Cadastro
{
    public class CliforResumido
    {
        public string? Codigo { get; set; }
        public string? Nome { get; set; }
        public string? NomeReduzido { get; set; }
        public string? CNPJ { get; set; }
        public string? Bairro { get; set; }
        public string? Cidade { get; set; }
        public string? Estado { get; set; }
    }
}
