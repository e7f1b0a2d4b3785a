namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    using System.Collections.Generic;

    /// <summary>
    /// Informação de cobrança do pedido. Essas informações vão ser enviadas para as autoridades fiscais para que a nota fiscal do vendedor seja cadastrada.
    /// </summary>
    public class MercadoLivrePagamentoInfoDadosAdicionais
    {
        /// <summary>
        /// Grupo de informações relevantes para a cobrança do pedido. Este grupo contém id e description da informação merecida, além da ID, que indica a informação de cobrança.
        /// </summary>
        public List<MercadoLivreModeloTypeValue> additional_info { get; set; }
        /// <summary>
        /// CPF: Pessoa Física CNPJ: Pessoa Jurídica - Documento do pagador da taxa de marketplace.
        /// </summary>
        public string doc_type { get; set; }
        /// <summary>
        /// Número do CPF caso doc_type seja CPF. Número do CNPJ caso doc_type seja CNPJ. Número do documento. Mesmo CPF ou CNPJ. Além de conter o número
        /// do CPF ou CNPJ, este campo também aceita o valor NA. Caso seja NA em um pedido, este será considerado para vender NET ( SEM PAGAMENTO DE
        /// TAXAS e sem passar pelas Autoridades Fiscais do Brasil.)
        /// </summary>
        public string doc_number { get; set; }
        /// <summary>
        /// doc_number may hold NA instead of a CPF or CNPJ, so do not treat it as always numeric.
        /// </summary>
        public MercadoLivrePagamentoInfoDadosAdicionais() { }
    }
}
