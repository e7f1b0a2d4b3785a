/*
 * Holds a code and description pair. Both constructors leave the two values non-null, and the
 * second one trims them. ToString gives "Codigo : Descricao", for example "01 : Venda".
 */
namespace Modelo.Configuracao
{
    public class CodigoDescricaoModelo
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }

        public CodigoDescricaoModelo()
        {
            Codigo = "";
            Descricao = "";
        }
        public CodigoDescricaoModelo(string? codigo, string? descricao)
        {
            Codigo = codigo?.Trim() ?? "";
            Descricao = descricao?.Trim() ?? "";
        }

        public override string ToString()
        {
            return Codigo + " : " + Descricao;
        }
    }
}
