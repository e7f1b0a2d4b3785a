/*
 * Plain data holder for one order line: product identity, quantity, serial numbers, unit and table
 * prices, discount, value, weights, volumes and notes. It has no behaviour and no initializers, so
 * its strings and list start null.
 */
using Modelo.Configuracao;
using System.Collections.Generic;

namespace Modelo.API.V1.Cadastro
{
    public class MvItemAPI
    {
        public int Id
        { get; set; }
        public int Ordem
        { get; set; }
        public string Codigo
        { get; set; }
        public string Nome
        { get; set; }
        public string NomeExtra
        { get; set; }
        public string Categoria
        { get; set; }
        public string Unidade
        { get; set; }
        public decimal Quantidade
        { get; set; }
        /// <summary>
        /// Starts null, unlike PedidoItemAPISollarel, whose list starts empty.
        /// </summary>
        public List<string> ListaSeries
        { get; set; }
        public decimal VrUnit
        { get; set; }
        public decimal VrUnitTabela
        { get; set; }
        public decimal DescontoPerc
        { get; set; }
        public decimal Valor
        { get; set; }
        public decimal Desconto
        { get; set; }
        public decimal PesoBrutoTotal
        { get; set; }
        public decimal PesoLiquidoTotal
        { get; set; }
        public decimal Volumes
        { get; set; }
        public string DadosAdicionais
        { get; set; }
    }
}
