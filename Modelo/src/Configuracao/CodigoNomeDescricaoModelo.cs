/*
 * Holds a code, name and description. The constructors store "" for nulls and trim the values they
 * are given. ToString gives "Nome (Codigo): Descricao", for example "Caixa (10): Conta caixa".
 */
using Modelo._Util;

namespace Modelo.Configuracao
{
    public class CodigoNomeDescricaoModelo
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }

        public CodigoNomeDescricaoModelo()
        {
            Codigo = "";
            Nome = "";
            Descricao = "";
        }
        public CodigoNomeDescricaoModelo(string? codigo, string? nome, string? descricao)
        {
            Codigo = codigo?.Trim() ?? "";
            Nome = nome?.Trim() ?? "";
            Descricao = descricao?.Trim() ?? "";
        }

        public override string ToString()
        {
            return $"{Nome} ({Codigo}): {Descricao}";
        }   
    }
}
