/*
 * Wraps each purchase proposal in a printable copy that numbers its supplier and flags the
 * cheapest offer for each product. The list overload first converts every proposal through the
 * single-item overload. While doing so it gives each distinct supplier code a sequence number in
 * order of first appearance and prefixes that number onto the supplier name. It then makes a
 * second pass, once per distinct product code, to set MenorPreco on the proposal with the lowest
 * TotalFinal. The single-item overload is a plain field copy and leaves MenorPreco false and the
 * supplier name unprefixed.
 */
using System.Collections.Generic;
using System.Linq;

namespace Modelo.Comercial
{
    public class CompraPropostaImpressao : CompraProposta
    {
        /// <summary>
        /// Set to true only by the list overload of Converte, on exactly one proposal per product
        /// code. It stays false for proposals converted one at a time.
        /// </summary>
        public bool MenorPreco { get; set; } = false;

        public static List<CompraPropostaImpressao>? Converte(List<CompraProposta>? listaConverter)
        {
            // A null or empty input gives null, not an empty list, so callers must check for null
            // before iterating.
            if (listaConverter == null || listaConverter.Count == 0) return null;
            List<CompraPropostaImpressao> retorno = new();

            
            // Maps a supplier code to its display number, so every proposal from the same supplier
            // shows the same number.
            Dictionary<string, string> numeroFornecedore = new();
            // Taken from the input before conversion. Every code in this list therefore has at
            // least one matching entry in retorno, which is why the MinBy in the second pass
            // always has elements to choose from.
            List<string> listaCodigosProdutos = listaConverter.DistinctBy(x => x.CodProduto).Select(x => x.CodProduto).ToList();
            int iNumeroFornecedor = 1;
            foreach (CompraProposta item in listaConverter)
            {
                CompraPropostaImpressao convertida = Converte(item)!;
                // The first time a supplier code is seen, it takes the next number. For supplier
                // codes A, B, A the names become "|1| A", "|2| B" and "|1| A".
                if(numeroFornecedore.ContainsKey(convertida.CodFornecedor) == false)
                {
                    numeroFornecedore.Add(convertida.CodFornecedor, iNumeroFornecedor.ToString());
                    convertida.NomeFornecedor = $"|{iNumeroFornecedor}| {convertida.NomeFornecedor}";
                    iNumeroFornecedor++;
                }
                else
                {
                    convertida.NomeFornecedor = "|" + numeroFornecedore[convertida.CodFornecedor] + "| " + convertida.NomeFornecedor;
                }
                
                retorno.Add(convertida);
            }


            // This pass must run after the whole list is converted, so that each product's minimum
            // is taken over all suppliers' proposals.
            foreach (string codigoProduto in listaCodigosProdutos)
            {
                // Among proposals for the same product, the one with the smallest TotalFinal is
                // flagged; on a tie, MinBy keeps the first in list order. For totals of 100 and
                // 80, only the 80 proposal is flagged.
                retorno.Where(x => x.CodProduto == codigoProduto).MinBy(x => x.TotalFinal)!.MenorPreco = true;
            }
            

            return retorno;
        }

        /// <summary>
        /// Copies the proposal's fields one by one into a new instance. A field added to
        /// CompraProposta is not carried over unless it is also added here.
        /// </summary>
        public static CompraPropostaImpressao? Converte(CompraProposta converter)
        {
            if (converter == null) return null;

            CompraPropostaImpressao retorno = new CompraPropostaImpressao();
            retorno.CodCotacao = converter.CodCotacao;
            retorno.CodFornecedor = converter.CodFornecedor;
            retorno.NomeFornecedor = converter.NomeFornecedor;
            retorno.CodProduto = converter.CodProduto;
            retorno.NomeProduto = converter.NomeProduto;
            retorno.Unidade = converter.Unidade;
            retorno.Marca = converter.Marca;
            retorno.ProdutoCodigoFornecedor = converter.ProdutoCodigoFornecedor;
            retorno.DataProposta = converter.DataProposta;
            retorno.PrecoUnit = converter.PrecoUnit;
            retorno.PrecoUnitFinal = converter.PrecoUnitFinal;
            retorno.Quantidade = converter.Quantidade;

            retorno.PrazoEntrega = converter.PrazoEntrega;
            retorno.Impostos = converter.Impostos;
            retorno.Acrescimos = converter.Acrescimos;
            retorno.Frete = converter.Frete;
            retorno.DifAliquota = converter.DifAliquota;

            retorno.CodCPG = converter.CodCPG;
            retorno.NomeCPG = converter.NomeCPG;
            retorno.DataValidade = converter.DataValidade;
            retorno.CodComprador = converter.CodComprador;
            retorno.Observacao = converter.Observacao;
            retorno.Status = converter.Status;
            retorno.SeqPedidoItem = converter.SeqPedidoItem;
            retorno.Saldo = converter.Saldo;
            retorno.SaldoLiquido = converter.SaldoLiquido;
            retorno.Minimo = converter.Minimo;
            retorno.AChegar = converter.AChegar;
            retorno.ASair = converter.ASair;
            retorno.Media = converter.Media;
            retorno.Prazo = converter.Prazo;
            retorno.Giro = converter.Giro;
            retorno.Negativo = converter.Negativo;
            retorno.Margem = converter.Margem;
            retorno.ARepor = converter.ARepor;

            return retorno;
        }
    }
}
