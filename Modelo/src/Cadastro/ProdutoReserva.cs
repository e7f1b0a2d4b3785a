
/*
 * Reservation of a quantity of a product for a client, user, branch and cost center, with a reason
 * code from the static Motivos table. Existe starts false and Id at zero.
 */
namespace Modelo.Cadastro
{

    public class ProdutoReserva
    {

        public int Id { get; set; } = 0;
        public System.Boolean Existe { get; set; } = false;
        public string CodProduto { get; set; } = "";
        public string NomeProduto { get; set; } = "";
        public string CodClifor { get; set; } = "";
        public string NomeClifor { get; set; } = "";
        public System.DateTime DataReserva { get; set; } = System.DateTime.Now.Date;
        /// <summary>
        /// Both dates start at today's date, so unless one is set a reservation expires on the day
        /// it is made.
        /// </summary>
        public System.DateTime DataExpiracao { get; set; } = System.DateTime.Now.Date;
        decimal quantidade = 0;
        public decimal Quantidade { get => quantidade; set => quantidade = value; }
        public string Observacao { get; set; } = "";
        /// <summary>
        /// Taken from Comum.CodUsuario when the object is built.
        /// </summary>
        public string CodUsuario { get; set; } = Comum.CodUsuario;
        public string NomeUsuario { get; set; } = "";
        public string Motivo { get; set; } = "V";
        public string CodFilial { get; set; } = "";
        public string NomeFilial { get; set; } = "";
        public string CodCCusto { get; set; } = "";
        public string NomeCCusto { get; set; } = "";

        public ProdutoReserva() { }

        /// <summary>
        /// Unlike the other lookup lists, this uses the non-generic Tupla with the code first and
        /// the label second; the default Motivo V is its first entry.
        /// </summary>
        public static Tupla[] Motivos = new Tupla[]
        {
            new Tupla( "V", "Venda Futura" ),
            new Tupla( "C", "Conferência" ),
            new Tupla( "D", "Danificado" ),
            new Tupla( "E", "ECommerce" ),
            new Tupla( "Q", "Quarentena" )
        };

    }
}
