/*
 * Holds one service invoice (RPS) record: its municipal and national service codes, tax regime,
 * nature of operation, cultural-incentive flag and status, plus the option tables for those
 * fields. Each option set appears twice: as an instance tuple array typed object that pairs a
 * display name with a code, and as a static string array of accepted codes. The constructor sets
 * every string except CNAE, which has its own initializer. A new record therefore starts with
 * series RPS, number 0, nature 1, incentive N and status C.
 */
namespace Modelo.Cadastro
{
    public class MVServico
    {
        public MVServico()
        {
            IdNota = 0;
            SerieRPS = "RPS";
            NumeroRPS = 0;
            MunicipioPrestacaoServico = "";
            Descricao = "";
            CodServicoMunicipal = "";
            CodServicoNacional = "";
            RegimeTributario = "";
            NaturezaOperacao = "1";
            IncentivadorCultural = "N";
            Status = "C";
        }

        public int IdNota { get; set; }
        public string SerieRPS { get; set; }
        public int NumeroRPS { get; set; }
        public string MunicipioPrestacaoServico { get; set; }
        public string Descricao { get; set; }
        public string CodServicoMunicipal { get; set; }
        public string CodServicoNacional { get; set; }
        public string RegimeTributario { get; set; }
        public string NaturezaOperacao { get; set; }
        public string IncentivadorCultural { get; set; }
        public string Status { get; set; }

        public string CNAE { get; set; } = "";

        /// <summary>
        /// Tuple elements are (Nome, Codigo), the reverse of MVXML's tables. The field is typed
        /// object, so a caller must cast it to (string, string)[] before reading it.
        /// </summary>
        public object Regimes = new(string Nome, string Codigo)[]
        {
            new ("Não Informado",""),
            new ("Microempresa Municipal 1","1"),
            new ("Estimativa 2","2"),
            new ("Sociedade de Profissionais 3","3"),
            new ("Cooperativa 4","4"),
            new ("MEI Simples Nacional 5","5"),
            new ("ME EPP Simples Nacional 6","6"),
            };

        public static string[] RegimesValidos = new string[] { " ", "1", "2", "3", "4", "5", "6" };

        /// <summary>
        /// Each code here appears in NaturezasValidas; the constructor defaults to 1, the
        /// in-municipality entry.
        /// </summary>
        public object Naturezas = new(string Nome, string Codigo)[]
        {
            new ("Tributacao no Município 1","1"),
            new ("Tributacao fora do Município 2","2"),
            new ("Isenção 3","3"),
            new ("Imune 4","4"),
            new ("Exigibilidade Suspensa por Decisão Judicial 5","5"),
            new ("Exigibilidade Suspensa por Decisão Administrativa 6","6"),
            };

        public static string[] NaturezasValidas = new string[] { "1", "2", "3", "4", "5", "6" };

        public object Statuss = new(string Nome, string Codigo)[]
        {

            new ("Cadastrada C","C"),
            new ("Enviada E","E"),
            new ("Recebida R","R"),
            new ("Falha F","F"),
            };

        /// <summary>
        /// C registered, E sent, R received, F failed, matching the codes in Statuss; a new record
        /// starts at C.
        /// </summary>
        public static string[] StatusValidos = new string[] { "C", "E", "R", "F" };

        /// <summary>
        /// S or N; the constructor picks N.
        /// </summary>
        public static string[] IncentivadoresValidos = new string[] { "S", "N" };

    }
}
