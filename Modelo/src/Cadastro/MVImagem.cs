/*
 * Links one image to a note through IdNota, starting with an empty Imagem.
 */
namespace Modelo.Cadastro
{
    public class MVImagem
    {      
        public int IdNota { get; set; } = 0;        
        public Configuracao.Imagem Imagem { get; set; } = new Configuracao.Imagem();


    }
}
