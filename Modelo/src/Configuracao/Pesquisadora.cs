/*
 * Configures a lookup screen fed by one of three sources: a DataTable, a grid object or a query.
 * Each static factory fills only its own source, sets Titulo, and records the source kind in
 * Origem as "T", "G" or "Q". Tela falls back to the title when the screen name is null or empty.
 */
namespace Modelo.Configuracao
{
    public class Pesquisadora
    {
        public System.Data.DataTable Tabela { get; set; } = new System.Data.DataTable();
        public string Query { get; set; } = "";
        public object Grid { get; set; } = new object();
        public Modelo.Cadastro.Tupla[] Array { get; set; } = new Modelo.Cadastro.Tupla[] { new Modelo.Cadastro.Tupla("A", "A") };
        public System.Collections.Generic.List<object> Lista { get; set; } = new System.Collections.Generic.List<object>();
        public string Entidade { get; set; } = "";
        public string Titulo { get; set; } = "";
        public string Tela { get; set; } = "";
        /// <summary>
        /// This default is the same code that ConfiguraQuery sets.
        /// </summary>
        public string Origem { get; set; } = "Q";
        public int Largura { get; set; } = 0;

        /// <summary>
        /// Stores dt.Copy(), which is a separate table with the same schema and rows, so later
        /// edits to the caller's table do not show up here. A null dt throws at this point.
        /// </summary>
        public static Modelo.Configuracao.Pesquisadora ConfiguraTabela(System.Data.DataTable dt, string tituloTela, string nometela = "")
        {
            return new Pesquisadora
            {
                Titulo = tituloTela,
                Tela = string.IsNullOrEmpty(nometela) ? tituloTela : nometela,
                Tabela = dt.Copy(),
                Origem = "T"
            };
        }

        public static Modelo.Configuracao.Pesquisadora ConfiguraGrid(object grid, string tituloTela, string nometela = "")
        {
            return new Pesquisadora
            {
                Titulo = tituloTela,
                Tela = string.IsNullOrEmpty(nometela) ? tituloTela : nometela,
                Grid = grid,
                Origem = "G"
            };
        }

        public static Modelo.Configuracao.Pesquisadora ConfiguraQuery(string query, string tituloTela, string nometela = "")
        {
            return new Pesquisadora
            {
                Titulo = tituloTela,
                Tela = string.IsNullOrEmpty(nometela) ? tituloTela : nometela,
                Query = query,
                Origem = "Q"
            };
        }
    }
}
