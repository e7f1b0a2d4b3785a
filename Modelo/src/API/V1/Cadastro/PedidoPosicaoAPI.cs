using Modelo.Cadastro;
using Modelo.Comercial;
using Modelo.Configuracao;
using System;

namespace Modelo.API.V1.Cadastro
{
    /// <summary>
    /// Order status report. Both dates default to DateTime.MinValue, which marks them as not filled
    /// in.
    /// </summary>
    public class PedidoPosicaoAPI
    {
        /// <summary>
        /// Numero do pedido indicado pela Sollarel
        /// </summary>
        public string PedidoNumero
        { get; set; } = string.Empty;

        /// <summary>
        /// Data de Emissao do Pedido 
        /// </summary>
        public DateTime DataEmissao
        { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Data que o cliente está solicitando a entrega da mercadoria 
        /// </summary>
        public DateTime DataPrevistaEntrega
        { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Codigo da Posicao do pedido dentro do ERP 
        /// </summary>
        public string PosicaoCodigo
        { get; set; } = string.Empty;

        /// <summary>
        /// Nome da Posicao do pedido dentro do ERP
        /// </summary>
        public string PosicaoNome
        { get; set; } = string.Empty;
    }
}
