/*
 * Product as the point of sale needs it: codes and names for the item and its principal, unit,
 * saldo, sale price, classification and flags, plus tax rates and CST codes. The constructor
 * assigns almost every field after the property initializers have run, so where both set a value
 * the constructor's is the one that stays.
 */
namespace Modelo.Cadastro
{

    public class ProdutoPdv
    {
        public string Codigo { get; set; }
        public string CodigoPrincipal { get; set; }
        public string Nome { get; set; }
        public string NomePrincipal { get; set; }
        public string Unidade { get; set; } = "UNID";
        public string UnidadePrincipal { get; set; } = "UNID";
        public decimal Saldo { get; set; }
        public decimal PrecoVenda { get; set; }
        public string Categoria { get; set; }
        public string Tipo { get; set; } = "REV";
        public string GrupoPreco { get; set; } = "";
        /// <summary>
        /// CodTributacao and CodTributacaoPDV are set only by their initializers to SEMCOD; the
        /// constructor leaves them alone.
        /// </summary>
        public string CodTributacao { get; set; } = "SEMCOD";
        public string CodTributacaoPDV { get; set; } = "SEMCOD";
        public string OrigemFiscal { get; set; }
        public string Grade { get; set; }
        public string Guelta { get; set; }
        public string NCM { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Pesavel is the only string field that is neither initialized nor set in the constructor,
        /// so it stays null until assigned.
        /// </summary>
        public string Pesavel { get; set; }
        public decimal Multiplo { get; set; }
        public string GTIN { get; set; }
        public int DiasValidade { get; set; }
        public decimal QPorEmbalagem { get; set; }
        public string CodCest { get; set; }
        public string FiliaisRestritasLista { get; set; }
        public string TipoCodigo { get; set; }
        public decimal ProporcaoPreco { get; set; }
        public string CodGrade { get; set; }
        public string VaiParaCupom { get; set; }
        public string GtinAlternativo { get; set; }

        public decimal AliquotaImpostoFederal { get; set; }
        public decimal AliquotaImpostoEstadual { get; set; }
        public decimal AliquotaImpostoMunicipal { get; set; }
        public System.DateTime AliquotaImpostoData { get; set; }
        public decimal AliquotaIcms { get; set; }
        public decimal PercRedBaseIcms { get; set; }
        public string CstIcms { get; set; }
        public decimal AliquotaPis { get; set; }
        public string CstPis { get; set; }
        public decimal AliquotaCofins { get; set; }
        public string CstCofins { get; set; }

        public ProdutoPdv()
        {

            Codigo = "";
            CodigoPrincipal = "";
            Nome = "";
            NomePrincipal = "";
            Unidade = "UNID";
            UnidadePrincipal = "UNID";
            Saldo = 0;
            PrecoVenda = 0;
            Categoria = "";
            Tipo = "REV";
            GrupoPreco = "";
            OrigemFiscal = "0";
            Grade = "N";
            Guelta = "N";
            Status = "A";
            Multiplo = 0;
            // GTIN gets the literal text SEM GTIN rather than an empty string, while
            // GtinAlternativo below starts empty.
            GTIN = "SEM GTIN";
            FiliaisRestritasLista = "";
            // DiasValidade starts at 30, QPorEmbalagem and ProporcaoPreco at 1, and Multiplo at 0.
            DiasValidade = 30;
            QPorEmbalagem = 1;
            CodCest = "1708400";
            NCM = "";
            TipoCodigo = "PRC";
            ProporcaoPreco = 1;
            CodGrade = "";
            VaiParaCupom = "S";
            GtinAlternativo = "";

            AliquotaImpostoFederal = 0;
            AliquotaImpostoEstadual = 0;
            AliquotaImpostoMunicipal = 0;
            // DateTime.MinValue rather than a current date, so an unset rate date can be told
            // apart from a real one by comparing with MinValue.
            AliquotaImpostoData = System.DateTime.MinValue;

            AliquotaIcms = 0;
            PercRedBaseIcms = 0;
            // All three CST codes start as the string 0 and their rates at zero.
            CstIcms = "0";
            AliquotaPis = 0;
            CstPis = "0";
            AliquotaCofins = 0;
            CstCofins = "0";

        }

    }
}
