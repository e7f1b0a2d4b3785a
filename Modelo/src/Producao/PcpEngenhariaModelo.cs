/*
 * Ties a model code and name to a phase and to the product that phase generates. The constructor
 * sets every field to an empty string.
 */
namespace Modelo.Producao
{
    public class PcpEngenhariaModelo
    {
        public string CodFase { get; set; }
        public string CodProdutoGerado { get; set; }

        public string Modelo { get; set; }
        public string ModeloNome { get; set; }

        public PcpEngenhariaModelo()
        {
            this.CodFase = "";
            this.CodProdutoGerado = "";
            this.Modelo = "";
            this.ModeloNome = "";

        }
    }
}
