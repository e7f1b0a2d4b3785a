/*
 * Holds a table name, a code, a name and an XComissao decimal, plus two static lists of table
 * names.
 */
namespace Modelo.Comissoes
{
    public class ComissaoMultiplicador
    {
        /// <summary>
        /// Typed as object, so the anonymous Nome/Codigo pairs can only be read through reflection,
        /// dynamic or a serializer, not by member access.
        /// </summary>
        public static object Tabelas = new[] {
                                        new{ Nome="Produto", Codigo="Produto"},
                                        new{ Nome="Cliente", Codigo="Cliente"},
                                        new{ Nome="Vendedor", Codigo="Vendedor"},
                                        new{ Nome="Equipe", Codigo="Equipe"},
                                        new{ Nome="Cond Pagamento", Codigo="Cod Pagamento"},
                                        new{ Nome="Operação", Codigo="Operação"},
                                        new{ Nome="Filial", Codigo="Filial"},
                                        };
        /// <summary>
        /// Tabela is not checked against this list inside the class; the constructor below sets it
        /// to an empty string, which is not in the list.
        /// </summary>
        public static string[] TabelasValidas = new string[] { "Produto", "Cliente", "Vendedor", "Equipe", "Cond Pagamento", "Operação", "Filial"};
        public string Tabela { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public decimal XComissao { get; set; }

        public ComissaoMultiplicador()
        {
	        this.Tabela = "";
            this.Codigo = "";
            this.Nome = "";
            this.XComissao = decimal.Zero;
        }
    }
}
