/*
 * Holds the process-wide settings for the V1 API as static properties: the logged-in user and
 * token, the branch, the price table and the product filters. Because every property is static,
 * constructing a ConfigAPIV1 resets all of them to their defaults for the whole process. It
 * therefore has to run before the values are filled in, never after.
 */
using Modelo.Cadastro;
using Modelo.Pesquisa;
using System.Data.Common;

namespace Modelo.API.V1
{
    public class ConfigAPIV1
    {
        public static Vendedor Vendedor { get; set; }

        public static string UsuarioNome { get; set; }

        public static string UsuarioCodigo { get; set; }

        public static string UsuarioEmail { get; set; }

        public static string UsuarioSenha { get; set; }

        public static string TokenAtivo { get; set; }

        public static string FilialCodigo { get; set; }

        public static bool UtilizarSaldoGeral { get; set; }

        public static string TabelaPrecoPadrao { get; set; }

        public static bool InativaProdutoSemPreco { set; get; }

        public static ParametrosPesquisaProduto FiltrosProduto { set; get; }

        public ConfigAPIV1()
        {
            Vendedor = new Vendedor();
            UsuarioNome = "";
            UsuarioCodigo = "";
            UsuarioEmail = "";
            UsuarioSenha = "";
            TokenAtivo = "";
            FilialCodigo = "";
            UtilizarSaldoGeral = true;
            TabelaPrecoPadrao = "PV1";
            InativaProdutoSemPreco = true;
            FiltrosProduto = new ParametrosPesquisaProduto();
        }
    }
}
