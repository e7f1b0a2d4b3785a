/*
 * Describes one input consumed in a phase: the product used, its unit, order, cost center, how its
 * quantity varies, where it comes from, and its quantity, proportion, loss index, cost and Fracao
 * value.
 */
namespace Modelo.Producao
{
    public class PcpEngenhariaInsumo
    {

        /// <summary>
        /// PcpEngenharia.ListaInsumos stamps CodFase and NomeFase from the owning phase.
        /// </summary>
        public string CodFase { get; set; } = "";
        public string NomeFase { get; set; } = "";





        public string CodProdutoUsado { get; set;}
        public string NomeProdutoUsado { get; set; }
        public string UnidadeProdutoUsado { get; set; }
        public string Ordem { get; set; }


        public string CodCCusto { get; set; }

        public string FlagQVariavel { get; set; }
        public string FlagQVariavelNome { get; set; }
        public string Origem { get; set; }
        public string OrigemNome { get; set; }


        public decimal Quantidade { get; set; }
        public decimal Proporcao { get; set; }
        public decimal IndicePerda { get; set; }
        public decimal CustoMedio { get; set; }
        public decimal Fracao { get; set; }



        public PcpEngenhariaInsumo()
        {
            CodFase = "";
            CodProdutoUsado = "";
            NomeProdutoUsado = "";
            UnidadeProdutoUsado = Modelo.Cadastro.Generico.Unidade;
            Ordem = "";
            CodCCusto = Modelo.Cadastro.Generico.CCusto;
            // Each code is set together with its display name ("P"/"Proporcional", "E"/"Estoque"),
            // matching the lists below. Changing a code later does not update its name.
            FlagQVariavel = "P";
            FlagQVariavelNome = "Proporcional";
            Origem = "E";
            OrigemNome = "Estoque";



            Quantidade = 0;
            Proporcao = 1;
            IndicePerda = 0;
            CustoMedio = 0;

            // Fracao starts at 8 and Proporcao at 1.
            Fracao = 8;
        }

        /// <summary>
        /// QVariaveis uses the same P/F/B codes as PcpEngenhariaOperacao.TemposVariaveis. Origens
        /// uses the same E/P codes as PcpEngenhariaFase.Destinos.
        /// </summary>
        public static object QVariaveis = new[] {
            new { Nome = "Proporcional", Codigo = "P"},
            new { Nome = "Fixa", Codigo = "F"},
            new { Nome = "Batelada", Codigo = "B"},
        };

        public static string[] QVariaveisValidas = { "P", "F", "B" };


        public static object Origens = new[]
        {
            new { Nome = "Estoque", Codigo = "E"},
            new { Nome = "Própria OS", Codigo = "P"},
        };

        public static string[] OrigensValidas = { "E", "P" };
    }
}
