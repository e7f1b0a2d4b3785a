/*
 * Product lot: identity and origin fields, dated defaults, six quantity counters plus saldo and
 * available quantity kept in plain backing fields, and static lists of liberation flags and lot
 * status codes with their labels. Every default comes from an initializer, so a new lot starts
 * with code 00001, VaiParaNFe "S", a correction factor of 1, all quantities at zero and both dates
 * at today's midnight. The class does no arithmetic: Saldo and QDisponivel are stored as given,
 * not derived from the counters.
 */
using System.Runtime.CompilerServices;

namespace Modelo.Cadastro
{

    public class ProdutoLote
    {

        public string CodProduto { get; set; } = "";
        public string ProdutoNome { get; set; } = "";
        public string CodLote { get; set; } = "00001";
        public string Descricao { get; set; } = "";
        /// <summary>
        /// Set once at construction as a 14-digit timestamp with the year first, so comparing two
        /// values as strings orders lots by creation time, down to the second.
        /// </summary>
        public string OrdemUso { get; set; } = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        public string VaiParaNFe { get; set; } = "S";
        public string LoteFabricante { get; set; } = "";
        public string Fornecedor { get; set; } = "";
        public System.DateTime DataFabricacao { get; set; } = System.DateTime.Now.Date;
        public System.DateTime DataValidade { get; set; } = System.DateTime.Now.Date;
        public string SerieNota { get; set; } = "";
        public int NumeroNota { get; set; } = 0;
        public string Divergencia { get; set; } = "";

        public decimal FatorCorrecao { get; set; } = 1;

        private decimal entradas = 0;
        private decimal saidas = 0;
        private decimal qLiberada = 0;
        private decimal qQuarentena = 0;
        private decimal qBloqueada = 0;
        private decimal qAlocada = 0;

        private decimal saldo = 0;
        private decimal qDisponivel = 0;

        public decimal Entradas { get => entradas; set => entradas = value; }
        public decimal Saidas { get => saidas; set => saidas = value; }
        public decimal QLiberada { get => qLiberada; set => qLiberada = value; }
        public decimal QQuarentena { get => qQuarentena; set => qQuarentena = value; }
        public decimal QBloqueada { get => qBloqueada; set => qBloqueada = value; }
        public decimal QAlocada { get => qAlocada; set => qAlocada = value; }
        public decimal Saldo { get => saldo; set => saldo = value; }
        public decimal QDisponivel { get => qDisponivel; set => qDisponivel = value; }

        /// <summary>
        /// Typed as object, though it holds a Tupla&lt;string, string&gt; array of label then code;
        /// LiberacaoesValidas lists the same codes in the same order, so the two must be edited
        /// together, as must Statuss and StatussValidos.
        /// </summary>
        public static object Liberacoes = new Tupla<string, string>[]
        {
            new Tupla<string, string>( "Liberado", "S" ),
            new Tupla<string, string>( "Não Liberado", "N" )
        };

        public static string[] LiberacaoesValidas = new string[]
        {
            "S",
            "N"
        };

        public static object Statuss = new Tupla<string, string>[]
        {
            new Tupla<string, string>( "Liberado", "L" ),
            new Tupla<string, string>( "Rejeitado", "R" ),
            new Tupla<string, string>( "Quarentena", "Q" )
        };

        public static string[] StatussValidos = new string[]
        {
            "L",
            "R",
            "Q"
        };

    }
}
