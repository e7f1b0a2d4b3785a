/*
 * Keeps a remembered value for a user under one of the Ids keys, such as FILIAL or CAIXA, with an
 * Existe flag that starts false.
 */
using Modelo.Cadastro;

namespace Modelo.Configuracao
{
    public class MemoriaPermanente
    {
        public string Id { get; set; } = "";
        public Usuario Usuario { get; set; } = new Usuario();
        public string Valor { get; set; } = "";
        public bool Existe { get; set; } = false;

        public MemoriaPermanente() { }

        public static Tupla[] Ids = { new Tupla("FILIAL", "Filial"),new Tupla("CAIXA", "Caixa"),new Tupla("CCUSTO", "C Custo"),new Tupla("SERIE" ,"Série"), new Tupla("VENDEDOR", "Vendedor") };
    }
}
