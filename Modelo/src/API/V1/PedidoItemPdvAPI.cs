/*
 * Order-item shape for the PDV, with empty or zero defaults and a converter that copies one
 * PedidoItem into it.
 */
using Modelo._Util;
using Modelo.Cadastro;

namespace Modelo.API.V1
{
    public class PedidoItemPdvAPI
    {
        public int Item { get; set; }

        public string CodProduto { get; set; }

        public string NomeProduto { get; set; }

        public string Gtin { get; set; }

        public decimal Quantidade { get; set; }

        public string Unidade { get; set; }

        public decimal PrecoUnitario { get; set; }

        public decimal VrDesconto { get; set; }

        public decimal VrAcrescimo { get; set; }

        public decimal PrecoTotal { get; set; }

        public string Status { get; set; }

        public string CodVendedor { get; set; }

        public PedidoItemPdvAPI()
        {
            Item = 0;
            CodProduto = "";
            NomeProduto = "";
            Gtin = "";
            Quantidade = 0;
            Unidade = "";
            PrecoUnitario = 0;
            VrDesconto = 0;
            VrAcrescimo = 0;
            PrecoTotal = 0;
            Status = "";
            CodVendedor = "";
        }

        /// <summary>
        /// The product code is passed to Util.Truncar with length 14, and name and GTIN come from
        /// v.Produto, so a null Produto throws NullReferenceException. Quantity is the full ordered
        /// amount QPedida. PedidoPdvAPI.ConverterComItens, by contrast, subtracts cancelled and
        /// shipped quantities and uses CodAlternativo as the code. VrAcrescimo is always zero.
        /// </summary>
        public static PedidoItemPdvAPI Converter(PedidoItem v)
        {
            var pedidoPdv = new PedidoItemPdvAPI
            {
                Item = v.Item,
                CodProduto = Util.Truncar(v.Produto.Codigo, 14),
                NomeProduto = v.Produto.Nome,
                Gtin = v.Produto.GTIN,
                Quantidade = v.QPedida,
                Unidade = v.Unidade,
                PrecoUnitario = v.VrUnit,
                VrDesconto = v.Desconto,
                VrAcrescimo = 0,
                PrecoTotal = v.Valor,
                Status = v.Status,
                CodVendedor = v.CodVendedor
            };

            return pedidoPdv;
        }
    }
}
