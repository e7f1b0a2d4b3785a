/*
 * Holds one row of note data, ISS figures and client identification, with the constructor setting
 * each string to empty, each number to zero and FimDeNota to "N". Unlike the other row classes
 * here, it has no XMLReport method, so nothing in this class emits report column definitions.
 */
namespace Relatorio.Fiscal.DAO {
    public class LivroServicoDAO {
        // Dados da Nota
        public int SeqNota { get; set; }
        public string Entrada { get; set; }
        public string Especie { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public string Emissao { get; set; }
        public string Emitente { get; set; }
        public string Uf { get; set; }
        public decimal ValorContabil { get; set; }
        public string Contabil { get; set; }
        public string Fiscal { get; set; }
        // Dados do item
        public string CFOP { get; set; }
        public decimal BaseCalculoISS { get; set; }
        public decimal AliquotaISS { get; set; }
        public decimal ValorISS { get; set; }
        public string Observacoes { get; set; }
        // Dados de identificacao do cliente
        public string NomeCli { get; set; }
        public string CNPJ { get; set; }
        public string IE { get; set; }
        public string EstadoCli { get; set; }
        public string FimDeNota { get; set; }

        /// <summary>
        /// Where names are shared, these defaults match LivroEntradaDAO's field for field, so a
        /// fresh instance of either type starts in the same blank state.
        /// </summary>
        public LivroServicoDAO() {
            this.SeqNota = 0;
            this.Entrada = "";
            this.Especie = "";
            this.Serie = "";
            this.Numero = 0;
            this.Emissao = "";
            this.Emitente = "";
            this.Uf = "";
            this.ValorContabil = 0;
            this.Contabil = "";
            this.Fiscal = "";
            this.CFOP = "";
            this.BaseCalculoISS = 0;
            this.AliquotaISS = 0;
            this.ValorISS = 0;
            this.Observacoes = "";
            this.NomeCli = "";
            this.CNPJ = "";
            this.IE = "";
            this.EstadoCli = "";
            // FimDeNota alone gets a non-empty default.
            this.FimDeNota = "N";
        }

    }
}
