using System.Collections.Generic;

namespace Modelo.API.V1.Cadastro
{
    /// <summary>
    /// Representa um Item de Movimento de Estoque Interno
    /// </summary>
    public class MVInternaItemAPI
    {
        /// <summary>
        /// Identificador único do Item do Movimento de Estoque 
        /// </summary>
        public int? Id
        { get; set; } = null;

        /// <summary>
        /// Ordem sequencial dos produtos que pertencem ao movimento de estoque 
        /// </summary>
        public int? Ordem
        { get; set; } = null;

        /// <summary>
        /// Código do Produto que pertence ao movimento 
        /// </summary>
        public string Codigo
        { get; set; } = null;

        /// <summary>
        /// Nome do Produto 
        /// </summary>
        public string Nome
        { get; set; } = null;

        /// <summary>
        /// Quantidade do Produto do movimento de estoque 
        /// </summary>
        public decimal Quantidade
        { get; set; } = decimal.Zero;
        
        /// <summary>
        /// Lista de séries do produto 
        /// </summary>
        public List<string> ListaSeries
        { get; set; } = null;

        /// <summary>
        /// Valor de custo unitário do produto do movimento de estoque 
        /// </summary>
        public decimal? Custo
        { get; set; } = null;

        /// <summary>
        /// Observações sobre o produto. 
        /// </summary>
        public string DadosAdicionais { get; set; } = null;
    }
}
