/*
 * Holds one rule for picking a tax code: identifying text fields, one CST object per tax, and
 * seventeen filter dimensions, each kept as a plain value plus a lower and an upper bound. The
 * constructor leaves no property null: text starts as "", every upper bound starts as "z", and
 * each CST property gets its own new instance, six of them stamped with a tax code. Static Tupla
 * arrays pair display labels with codes for the fact and tax lists, and each has a matching plain
 * array of valid codes.
 */
namespace Modelo.Cadastro
{

    /// <summary>
    /// Rule choosing a tax code; each filter field has a lower (I) and upper (S) bound for
    /// matching.
    /// </summary>
    public class RegraCST
    {

        public string Codigo { get; set; }
        /// <summary>
        /// The constructor leaves Fato as "", which is not among the FatosValidos codes such as
        /// "SAI", so a fact must be assigned before the rule carries a listed value.
        /// </summary>
        public string Fato { get; set; }
        public string Imposto { get; set; }
        /// <summary>
        /// Ordem is text, so it sorts as text: "10" comes before "9".
        /// </summary>
        public string Ordem { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// CodCST and the CST object are assigned separately, and nothing in this class copies one
        /// into the other, so changing one leaves the other as it was.
        /// </summary>
        public string CodCST { get; set; }
        public CST CST { get; set; }
        /// <summary>
        /// Each per-tax CST gets its own instance in the constructor, so editing CSTII does not
        /// affect CSTISS or the general CST.
        /// </summary>
        public CST CSTII { get; set; }
        public CST CSTCOFINS { get; set; }
        public CST CSTPIS { get; set; }
        public CST CSTISS { get; set; }
        public CST CSTIPI { get; set; }
        public CST CSTICMS { get; set; }

        public string Agente { get; set; }
        public string AgenteI { get; set; }
        public string AgenteS { get; set; }

        public string TipoNota { get; set; }
        public string TipoNotaI { get; set; }
        public string TipoNotaS { get; set; }

        public string GrImpAgente { get; set; }
        public string GrImpAgenteI { get; set; }
        public string GrImpAgenteS { get; set; }

        public string GrImpProd { get; set; }
        public string GrImpProdI { get; set; }
        public string GrImpProdS { get; set; }

        public string NCM { get; set; }
        public string NCMI { get; set; }
        public string NCMS { get; set; }

        public string CFOP { get; set; }
        public string CFOPI { get; set; }
        public string CFOPS { get; set; }

        public string Operador { get; set; }
        public string OperadorI { get; set; }
        public string OperadorS { get; set; }

        public string Destinacao { get; set; }
        public string DestinacaoI { get; set; }
        public string DestinacaoS { get; set; }

        public string Filial { get; set; }
        public string FilialI { get; set; }
        public string FilialS { get; set; }

        public string EstadoOrigem { get; set; }
        public string EstadoOrigemI { get; set; }
        public string EstadoOrigemS { get; set; }

        public string EstadoDestino { get; set; }
        public string EstadoDestinoI { get; set; }
        public string EstadoDestinoS { get; set; }

        public string Operacao { get; set; }
        public string OperacaoI { get; set; }
        public string OperacaoS { get; set; }

        public string Categoria { get; set; }
        public string CategoriaI { get; set; }
        public string CategoriaS { get; set; }

        public string Produto { get; set; }
        public string ProdutoI { get; set; }
        public string ProdutoS { get; set; }

        public string Natureza { get; set; }
        public string NaturezaI { get; set; }
        public string NaturezaS { get; set; }

        public string Cest { get; set; }
        public string CestI { get; set; }
        public string CestS { get; set; }

        public string TipoContribuinte { get; set; }
        public string TipoContribuinteI { get; set; }
        public string TipoContribuinteS { get; set; }

        public RegraCST()
        {
            Codigo = "";
            Fato = "";
            Imposto = "";
            // Because an empty Ordem sorts before any non-empty text, rules with no order set come
            // first in a text sort.
            Ordem = "";
            Nome = "";
            CodCST = "";
            // CST has no tax code set, unlike the per-tax entries below.
            CST = new CST();
            CSTII = new CST();
            // CodImposto is the only CST member this constructor sets, and only on the per-tax
            // instances.
            CSTII.CodImposto = "II";
            CSTISS = new CST();
            CSTISS.CodImposto = "ISS";
            CSTPIS = new CST();
            CSTPIS.CodImposto = "PIS";
            CSTCOFINS = new CST();
            // COFINS uses "COF" here, while Impostos uses "COFINS"; compare the right one.
            CSTCOFINS.CodImposto = "COF";
            CSTIPI = new CST();
            CSTIPI.CodImposto = "IPI";
            CSTICMS = new CST();
            CSTICMS.CodImposto = "ICMS";
            // Each range starts from "" to "z", meant to cover every value; a value that sorts
            // after "z", such as one starting with a lowercase letter past z or an accented one,
            // falls outside.
            Agente = "";
            AgenteI = "";
            // Example: an agent code "z1" has "z" as its prefix, so it sorts after "z" and lies
            // above this default upper bound, while "ab" lies inside the range.
            AgenteS = "z";
            // The same "" to "z" default repeats for each of the remaining dimensions, so an
            // untouched rule keeps this widest default range on every one of them.
            TipoNota = "";
            TipoNotaI = "";
            TipoNotaS = "z";
            GrImpAgente = "";
            GrImpAgenteI = "";
            GrImpAgenteS = "z";
            GrImpProd = "";
            GrImpProdI = "";
            GrImpProdS = "z";
            NCM = "";
            NCMI = "";
            NCMS = "z";
            CFOP = "";
            CFOPI = "";
            CFOPS = "z";
            Operador = "";
            OperadorI = "";
            OperadorS = "z";
            Destinacao = "";
            DestinacaoI = "";
            DestinacaoS = "z";
            Filial = "";
            FilialI = "";
            FilialS = "z";
            EstadoOrigem = "";
            EstadoOrigemI = "";
            EstadoOrigemS = "z";
            EstadoDestino = "";
            EstadoDestinoI = "";
            EstadoDestinoS = "z";
            Operacao = "";
            OperacaoI = "";
            OperacaoS = "z";
            Categoria = "";
            CategoriaI = "";
            CategoriaS = "z";
            Produto = "";
            ProdutoI = "";
            ProdutoS = "z";
            Natureza = "";
            NaturezaI = "";
            NaturezaS = "z";
            Cest = "";
            CestI = "";
            CestS = "z";
            TipoContribuinte = "";
            TipoContribuinteI = "";
            TipoContribuinteS = "z";
        }


        /// <summary>
        /// Keep in step with FatosValidos; first letter tells outgoing or incoming.
        /// </summary>
        public static object Fatos = new Tupla<string, string>[]
        {
            new Tupla<string, string>( "Saída", "SAI" ),
            new Tupla<string, string>( "Saída Interna", "SIN" ),
            new Tupla<string, string>( "Saída Transferência", "STF" ),
            new Tupla<string, string>( "Entrada", "ENT" ),
            new Tupla<string, string>( "Entrada Interna", "EIN" ),
            new Tupla<string, string>( "Entrada Transferência", "ETF" )
        };

        /// <summary>
        /// Lists the same six codes in the same order as Fatos.
        /// </summary>
        public static string[] FatosValidos = new string[] { "SAI", "SIN", "STF", "ENT", "EIN", "ETF" };

        /// <summary>
        /// Label and code are identical in every pair here, and II, which has its own CSTII
        /// property, has no entry in this list.
        /// </summary>
        public static object Impostos = new Tupla<string, string>[]
        {
            new Tupla<string, string>( "IPI", "IPI"),
            new Tupla<string, string>( "ICMS", "ICMS"),
            new Tupla<string, string>( "PIS", "PIS"),
            new Tupla<string, string>( "COFINS", "COFINS"),
            new Tupla<string, string>( "ISS", "ISS")
        };

        /// <summary>
        /// Same codes as Impostos but in another order; order here carries no meaning.
        /// </summary>
        public static string[] ImpostosValidos = new string[] { "ICMS", "IPI", "PIS", "COFINS", "ISS" };

    }
}
