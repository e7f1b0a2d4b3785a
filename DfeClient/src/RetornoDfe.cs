namespace DfeClient {
    /// <summary>
    /// Result of an electronic fiscal document operation: status code, reason, protocol, access key
    /// and optional XML/PDF content.
    /// </summary>
    public class RetornoDfe {
        public DfeResult Resultado { get; set; }
        public string? CStat { get; set; }
        public string? XMotivo { get; set; }
        public string? DhRegEvento { get; set; }
        public string? NProt { get; set; }
        public string? Erro { get; set; }
        public string? ChNFe { get; set; }
        public string? Xml { get; set; }
        public string? Pdf { get; set; }

        #region contrutore da classe RetornoDfe
        /// <summary>
        /// A default instance is Indefinido until a result is set.
        /// </summary>
        public RetornoDfe() {
            this.Resultado = DfeResult.Indefinido;
        }

        /// <summary>
        /// Construtor com retorno de erro
        /// </summary>
        /// <param name="mensagemErro">mensagem de erro</param>
        /// <param name="result">tipo de resultado, como padrão, falha. Incluso para possiveis melhorias no tipo de resultado</param>
        public RetornoDfe(string mensagemErro, DfeResult result = DfeResult.Falha) {
            this.Resultado = result;
            this.Erro = mensagemErro;
        }

        /// <summary>
        /// Utiliza os dados do erro, para preencher o campo erro.
        /// </summary>
        /// <param name="ex">{exception} Exception com o ocorrido</param>
        public RetornoDfe(Exception ex) {
            // Only the exception message is kept. The stack trace and inner exceptions are
            // dropped.
            this.Resultado = DfeResult.Falha;
            this.Erro = ex.Message;
        }
        #endregion
    }
}
