/*
 * Pairs a Clifor code with an image; Imagem starts as a new instance.
 */
namespace Modelo.Cadastro
{
    public class CliforImagem
    {
        public string IdClifor { get; set; } = "";
        public Configuracao.Imagem Imagem { get; set; } = new Modelo.Configuracao.Imagem();
    }
}
