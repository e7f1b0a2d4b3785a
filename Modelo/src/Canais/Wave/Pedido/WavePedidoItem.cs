/*
 * Converts one Wave order line into a PedidoItem, treating Valor as the line total and
 * CdProdutoCustom as the product code.
 */
using Modelo.Cadastro;

namespace Modelo.Canais.Wave.Pedido
{
    public class WavePedidoItem
    {
        public int CdProduto { get; set; } = 0;

        public string CdProdutoCustom { get; set; } = string.Empty;

        public string NomeCompleto { get; set; } = string.Empty;

        public int Qtd { get; set; } = 0;

        public decimal Valor { get; set; } = 0;

        public decimal Peso { get; set; } = 0;

        public WavePedidoItem() { }

        public static PedidoItem Converte(WavePedidoItem converter)
        {
            if (converter == null)
                return null;

            PedidoItem item = new PedidoItem();
            item.CodAlternativo = converter.CdProdutoCustom;
            item.QPedida = converter.Qtd;
            item.QReal = converter.Qtd;
            // The unit price is the line total over the quantity, cut by Util.Truncar at 8, e.g.
            // Valor 10 and Qtd 3 give 3.33333333. A Qtd of zero makes the decimal division throw
            // DivideByZeroException.
            item.VrUnit = Modelo._Util.Util.Truncar((converter.Valor / converter.Qtd), 8);
            item.Valor = converter.Valor;
            item.PesoBruto = converter.Peso;
            item.PesoLiquido = converter.Peso;
            item.Produto = new Modelo.Cadastro.Produto();
            item.Produto.Codigo = converter.CdProdutoCustom;


            return item;
        }
    }
}
