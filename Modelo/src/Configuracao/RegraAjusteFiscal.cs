/*
 * Holds one fiscal adjustment rule: an order, an adjustment code, an observation code, four rate
 * values and a long set of criteria. Each criterion pairs a single value, which starts empty, with
 * a Lista string, which starts at "*". Fato starts at "SAI" and Tipo at "Normal". The class has no
 * methods and only carries these values.
 */
namespace Modelo.Configuracao
{
    public class RegraAjusteFiscal
    {
        public string Codigo { get; set; } = "";
        public int Ordem { get; set; } = 0;
        public string Nome { get; set; } = "";
        public string CodAjusteFiscal { get; set; } = "";
        public string CodObs { get; set; } = "";
        public string Descricao { get; set; } = "";

        /// <summary>
        /// AliquotaAplicada, AliquotaInf, AliquotaSup and Aliquota expose this field and the three
        /// below through the properties at the end of the class. Each setter stores its value
        /// exactly as given, with no range check and no check that AliquotaInf stays at or below
        /// AliquotaSup.
        /// </summary>
        private decimal AliquotaAplicadaField = 0;
        public string Tipo { get; set; } = "Normal";
        public string TipoImposto { get; set; } = "";
        public string TipoImpostoLista { get; set; } = "";
        public string Fato { get; set; } = "SAI";
        public string FatoLista { get; set; } = "*";
        public string Agente { get; set; } = "";
        public string AgenteLista { get; set; } = "*";
        public string PerfilAgente { get; set; } = "";
        public string PerfilAgenteLista { get; set; } = "*";
        public string TipoContribuinte { get; set; } = "";
        public string TipoContribuinteLista { get; set; } = "*";
        public string CodTributacao { get; set; } = "";
        public string CodTributacaoLista { get; set; } = "*";
        public string Categoria { get; set; } = "";
        public string CategoriaLista { get; set; } = "*";
        public string NCM { get; set; } = "";
        public string NCMLista { get; set; } = "*";
        public string Cest { get; set; } = "";
        public string CestLista { get; set; } = "*";
        public string Produto { get; set; } = "";
        public string ProdutoLista { get; set; } = "*";
        public string OrigemFiscal { get; set; } = "";
        public string OrigemFiscalLista { get; set; } = "*";
        /// <summary>
        /// The single value is named CodGrupoImposto, but its companion is GrupoImpostoLista
        /// without the Cod prefix. A search by name has to cover both spellings.
        /// </summary>
        public string CodGrupoImposto { get; set; } = "";
        public string GrupoImpostoLista { get; set; } = "*";
        public string CFOP { get; set; } = "";
        public string CFOPLista { get; set; } = "*";
        public string CST { get; set; } = "";
        public string CSTLista { get; set; } = "*";

        private decimal AliquotaInfField = 0;
        private decimal AliquotaSupField = 0;
        private decimal AliquotaField = 0;
        public string Destinacao { get; set; } = "";
        public string DestinacaoLista { get; set; } = "*";
        public string Filial { get; set; } = "";
        public string FilialLista { get; set; } = "*";
        public string EstadoOrigem { get; set; } = "";
        public string EstadoOrigemLista { get; set; } = "*";
        public string EstadoDestino { get; set; } = "";
        public string EstadoDestinoLista { get; set; } = "*";
        /// <summary>
        /// This is a string code, not the Operacao class that sits in the same namespace.
        /// </summary>
        public string Operacao { get; set; } = "";
        public string OperacaoLista { get; set; } = "*";

        public decimal AliquotaAplicada { get => AliquotaAplicadaField; set => AliquotaAplicadaField = value; }
        public decimal AliquotaInf { get => AliquotaInfField; set => AliquotaInfField = value; }
        public decimal AliquotaSup { get => AliquotaSupField; set => AliquotaSupField = value; }
        public decimal Aliquota { get => AliquotaField; set => AliquotaField = value; }
    }
}
