/*
 * Flattens a load (carga) into printable rows, one per line to deliver, each repeating the header,
 * recipient, address and installment data of its invoice (nota) or order (pedido) beside the
 * line's own product data. The Carga overload walks the load's invoices item by item, then its
 * order lines, and hands each to a single-source overload. The CargaPedido overload reuses the
 * invoice overload when the order line has an invoice with the same product, and otherwise builds
 * the row from the order. All overloads share the same three flags for the stock address, the
 * product name and the appended line note.
 */
using Modelo._Util;
using Modelo.Comercial;
using Modelo.Financeiro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.Cadastro
{
    public class CargaItemImpressao
    {
        /// <summary>
        /// Holds the invoice Seq for invoice rows and the order Id for order rows, so the same
        /// value repeats on every row of one document.
        /// </summary>
        public string ID { get; set; } = "";
        /// <summary>
        /// Invoice rows use "series / number", optionally followed by " - PEDIDO: id"; the
        /// CargaNota overload uses "series - number"; order rows leave it empty.
        /// </summary>
        public string NotaSerieNumero { get; set; } = "";
        public string NotaFato { get; set; } = "";
        public string NotaObservacoes { get; set; } = "";
        public string NotaFilial { get; set; } = "";
        public string NotaFilialNome { get; set; } = "";
        public string NotaDataEmissao { get; set; } = "";
        public decimal NotaValorTotal { get; set; } = 0;
        public decimal NotaPesoBruto { get; set; } = 0;
        public decimal NotaVolume { get; set; } = 0;
        /// <summary>
        /// Total units of the whole document, not of this row's line, reduced to an int by
        /// ConverteParaInteiro.
        /// </summary>
        public int NotaQuantidadeItens { get; set; } = 0;
        public string NotaTransportadora { get; set; } = "";

        public string DestinatarioNome { get; set; } = "";
        public string DestinatarioCNPJ { get; set; } = "";
        public string DestinatarioLogradouro { get; set; } = "";
        public string DestinatarioNumero { get; set; } = "";
        public string DestinatarioComplemento { get; set; } = "";
        public string DestinatarioBairro { get; set; } = "";
        public string DestinatarioCidade { get; set; } = "";
        public string DestinatarioContato { get; set; } = "";
        public string DestinatarioTelefone { get; set; } = "";

        public string ItemID { get; set; } = "";
        public string ItemCodigo { get; set; } = "";
        /// <summary>
        /// May carry an HTML "&lt;br&gt;- " followed by the line note when exibirObservacaoItem is
        /// set, so it is meant for HTML output.
        /// </summary>
        public string ItemNome { get; set; } = "";
        public string ItemEndereco { get; set; } = "";
        /// <summary>
        /// Delivery order within the load for rows built from loads; the Pedido overload takes the
        /// order line's own Ordem instead.
        /// </summary>
        public int ItemOrdem { get; set; } = 0;
        public string ItemGTIN { get; set; } = "";
        public decimal ItemQuantidade { get; set; } = 0;
        public string ItemUnidade { get; set; } = "";
        public decimal ItemPesoBruto { get; set; } = 0;
        public decimal ItemVolume { get; set; } = 0;
        public string ItemLote { get; set; } = "";
        public string ItemObservacoes { get; set; } = "";
        /// <summary>
        /// Multi-line list of installments joined by Environment.NewLine; NotaParcelasSimples below
        /// holds the short "kind - R$ value." form of the same list.
        /// </summary>
        public string NotaParcelas { get; set; } = "";
        public string NotaParcelasSimples { get; set; } = "";

        /// <summary>
        /// Builds every row of a load in two passes: first one row per item of each invoice in
        /// CargaNotas, then one row per entry in CargaPedidos, skipping any conversion that returns
        /// null. Rows keep the strings read at conversion time, so changes the second pass makes to
        /// invoice items do not reach rows already built by the first pass.
        /// </summary>
        public static List<CargaItemImpressao> Converte(Carga carga, bool usaEnderecoDeposito = false, bool usaNomeExtraSePreenchido = false, bool exibirObservacaoItem = false)
        {
            var impressoes = new List<CargaItemImpressao>();

            // ItemOrdem of each row in this pass comes from the invoice's OrdemEntrega in the
            // load, not from the item.
            for (int i = 0; i < carga.CargaNotas.Count; i++)
            {
                var nota = carga.CargaNotas[i].Nota;
                for (int j = 0; j < nota.Itens.Count; j++)
                {
                    var item = nota.Itens[j];

                    // Finds the load's order line that this invoice item came from, matching the
                    // order id as text and the order-line Seq; with no CargaPedidos or no match
                    // the id is "", so the row shows no " - PEDIDO:" suffix.
                    var idPedido = carga.CargaPedidos != null && carga.CargaPedidos.Count > 0 ? carga.CargaPedidos.FirstOrDefault(x => x.IdPedido == item.SeqPedido.ToString() && x.PedidoItem.Seq == item.SeqPedidoItem)?.Pedido.Id.ToString() ?? "" : "";
                    // Same lookup as above, yielding the order's observation, or "" when there is
                    // no match or no observation.
                    var pedidoObservacao = carga.CargaPedidos != null && carga.CargaPedidos.Count > 0 ? carga.CargaPedidos.FirstOrDefault(x => x.IdPedido == item.SeqPedido.ToString() && x.PedidoItem.Seq == item.SeqPedidoItem)?.Pedido?.Observacao??"" : "";

                    CargaItemImpressao impressao = Converte(nota, item, carga.CargaNotas[i].OrdemEntrega, idPedido, pedidoObservacao, usaEnderecoDeposito, usaNomeExtraSePreenchido, exibirObservacaoItem);
                    if (impressao == null) continue;

                    impressoes.Add(impressao);
                }
            }

            // The null test sits in the loop condition, so a load without CargaPedidos simply
            // skips this pass.
            for (int i = 0; carga.CargaPedidos != null && i < carga.CargaPedidos.Count; i++)
            {
                var item = carga.CargaPedidos[i];
                // Every order line is converted here, including ones linked to an invoice, which
                // the CargaPedido overload turns into an invoice-based row.
                CargaItemImpressao impressao = Converte(item, usaEnderecoDeposito, usaNomeExtraSePreenchido, exibirObservacaoItem);
                if (impressao == null) continue;

                impressoes.Add(impressao);

            }

            return impressoes;
        }

        /// <summary>
        /// Builds one row from an invoice line; it never returns null. The stock address is looked
        /// up in the product's per-branch records by the invoice's branch code and falls back to ""
        /// when that branch has no record. The name is the invoice line's own Nome unless the
        /// product's NomeExtra is wanted and filled.
        /// </summary>
        public static CargaItemImpressao Converte(MV nota, MVItem item, int ordemNota, string pedidoNumero = "", string pedidoObservacao = "", bool usaEnderecoDeposito = false, bool usaNomeExtraSePreenchido = false, bool exibirObservacaoItem = false)
        {
            string codFilial = nota.Filial.Codigo;

            string enderecoEstoque = string.Empty;
            if (usaEnderecoDeposito) enderecoEstoque = (item.Produto.ProdutosFiliais.FirstOrDefault(x => x.CodFilial == nota.Filial.Codigo)?.EnderecoDeposito ?? "");
            else enderecoEstoque = (item.Produto.ProdutosFiliais.FirstOrDefault(x => x.CodFilial == nota.Filial.Codigo)?.Endereco ?? "");

            string produto = string.Empty;

            if (usaNomeExtraSePreenchido && !string.IsNullOrEmpty(item.Produto.NomeExtra))
            {
                produto = item.Produto.NomeExtra;
            }
            else
            {
                produto = item.Nome;
            }

            if (exibirObservacaoItem && !string.IsNullOrEmpty(item.Texto))
            {
                // Appends the line note under the name; with the flag set and Texto "frágil",
                // "Caixa" becomes "Caixa<br>- frágil".
                produto += "<br>- " + item.Texto;
            }

            // For series "1", number 123 and order 45 this yields "1 / 123 - PEDIDO: 45".
            var serieNumero = $"{nota.Serie.Codigo} / {nota.Numero}";
            if(!string.IsNullOrEmpty(pedidoNumero)) serieNumero += $" - PEDIDO: {pedidoNumero}";

            var observacoes = string.Empty;

            // Empty observations are left out, so the join gives "" when both are empty, one text
            // alone when only one is filled, and both on separate lines otherwise.
            List<string> observacoesLista = new List<string>();
            if(!string.IsNullOrEmpty(nota.Observacao)) observacoesLista.Add(nota.Observacao);
            if(!string.IsNullOrEmpty(pedidoObservacao)) observacoesLista.Add(pedidoObservacao);
            observacoes = string.Join(Environment.NewLine, observacoesLista);

            // Quantities and weights come from different sources: the note total sums each line's
            // Quantidade, while ItemQuantidade uses the line's QuantidadeReal. Lot codes are
            // joined by "; ", and installment values are interpolated with the current culture's
            // default formatting.
            CargaItemImpressao impressao = new CargaItemImpressao
            {
                ID = nota.Seq.ToString(),
                NotaSerieNumero = serieNumero ?? "",
                NotaFato = nota.Fato,
                NotaObservacoes = observacoes,

                NotaFilial = nota.Filial.Codigo,
                NotaFilialNome = nota.Filial.Nome,
                NotaDataEmissao = nota.DataEmissao.ToShortDateString(),
                NotaValorTotal = nota.Valor,
                NotaPesoBruto = nota.Transportadora.PesoBruto,
                NotaVolume = nota.Transportadora.Volumes,
                NotaQuantidadeItens = nota.Itens.Sum(x => x.Quantidade).ConverteParaInteiro(),
                NotaTransportadora = $"{nota.Transportadora.Codigo} {nota.Transportadora.Nome}",

                DestinatarioNome = $"{nota.Agente.Codigo}: {nota.Agente.Nome}{" ("}{nota.Agente.NomeReduzido}{")"}",
                DestinatarioCNPJ = nota.Agente.CNPJ,
                DestinatarioLogradouro = nota.EnderecoEntrega.Logradouro,
                DestinatarioNumero = nota.EnderecoEntrega.Numero.ToString(),
                DestinatarioComplemento = nota.EnderecoEntrega.Complemento,
                DestinatarioBairro = nota.EnderecoEntrega.Bairro,
                DestinatarioCidade = nota.EnderecoEntrega.Cidade,
                DestinatarioContato = nota.EnderecoEntrega.Contato,
                DestinatarioTelefone = nota.EnderecoEntrega.Telefone,

                ItemID = item.Seq.ToString(),
                ItemCodigo = item.Produto.Codigo,
                ItemNome = produto,
                ItemEndereco = enderecoEstoque,
                ItemOrdem = ordemNota,
                ItemGTIN = item.Produto.GTIN,
                ItemQuantidade = item.QuantidadeReal,
                ItemPesoBruto = item.PesoBruto,
                ItemVolume = item.Volume,
                ItemUnidade = item.Unidade,
                ItemLote = string.Join("; ", item.Lotes.Select(x => x.CodLote).ToList()),
                ItemObservacoes = item.Texto,
                NotaParcelasSimples = string.Join(Environment.NewLine, nota.Parcelas.Select(conta => $"{conta.Especie.Nome} - R$ {conta.Valor}.")),
                NotaParcelas = string.Join(Environment.NewLine, nota.Parcelas.Select(conta => $"- Nº: {conta.Numero}. R$ {conta.Valor} - {conta.Especie.Nome}. Emissão: {conta.DataEmissao.ToShortDateString()}. Vencimento: {conta.DataVencimento.ToShortDateString()}."))
            };

            return impressao;

        }

        /// <summary>
        /// Builds a row describing an invoice rather than a product line: the item fields are blank
        /// or zero except ItemNome and ItemEndereco, which still come from the linked MVItem's
        /// product using the same branch lookup and name rules as the other overloads. ItemOrdem
        /// takes the load's delivery order.
        /// </summary>
        public static CargaItemImpressao Converte(CargaNota nota, bool usaEnderecoDeposito = false, bool usaNomeExtraSePreenchido = false, bool exibirObservacaoItem = false)
        {
            string enderecoEstoque = string.Empty;
            if (usaEnderecoDeposito) enderecoEstoque = (nota.MVItem.Produto.ProdutosFiliais.FirstOrDefault(x => x.CodFilial == nota.Nota.Filial.Codigo)?.EnderecoDeposito ?? "");
            else enderecoEstoque = (nota.MVItem.Produto.ProdutosFiliais.FirstOrDefault(x => x.CodFilial == nota.Nota.Filial.Codigo)?.Endereco ?? "");

            string produto = string.Empty;

            if (usaNomeExtraSePreenchido && !string.IsNullOrEmpty(nota.MVItem.Produto.NomeExtra))
            {
                produto = nota.MVItem.Produto.NomeExtra;
            }
            else
            {
                // Unlike the invoice-line overload, which uses the line's Nome, the fallback here
                // is the product's registered Nome.
                produto = nota.MVItem.Produto.Nome;
            }

            if (exibirObservacaoItem && !string.IsNullOrEmpty(nota.MVItem.Texto))
            {
                produto += "<br>- " + nota.MVItem.Texto;
            }

            CargaItemImpressao impressao = new CargaItemImpressao
            {
                ID = nota.Nota.Seq.ToString(),
                NotaSerieNumero = $"{nota.Nota.Serie.Codigo} - {nota.Nota.Numero}",
                NotaFato = nota.Nota.Fato,
                NotaObservacoes = nota.Nota.Observacao + Environment.NewLine + nota.Nota.Observacao,

                NotaFilial = nota.Nota.Filial.Codigo,
                NotaFilialNome = nota.Nota.Filial.Nome,
                NotaDataEmissao = nota.Nota.DataEmissao.ToShortDateString(),
                NotaValorTotal = nota.Nota.Valor,
                NotaPesoBruto = nota.Nota.Transportadora.PesoBruto,
                NotaVolume = nota.Nota.Transportadora.Volumes,
                NotaQuantidadeItens = nota.Nota.Itens.Sum(x => x.Quantidade).ConverteParaInteiro(),
                NotaTransportadora = $"{nota.Nota.Transportadora.Codigo} {nota.Nota.Transportadora.Nome}",

                DestinatarioNome = $"{nota.Nota.Agente.Codigo}: {nota.Nota.Agente.Nome}{" ("}{nota.Nota.Agente.NomeReduzido}{")"}",
                DestinatarioCNPJ = nota.Nota.Agente.CNPJ,
                DestinatarioLogradouro = nota.Nota.EnderecoEntrega.Logradouro,
                DestinatarioNumero = nota.Nota.EnderecoEntrega.Numero.ToString(),
                DestinatarioComplemento = nota.Nota.EnderecoEntrega.Complemento,
                DestinatarioBairro = nota.Nota.EnderecoEntrega.Bairro,
                DestinatarioCidade = nota.Nota.EnderecoEntrega.Cidade,
                DestinatarioContato = nota.Nota.EnderecoEntrega.Contato,
                DestinatarioTelefone = nota.Nota.EnderecoEntrega.Telefone,             

                ItemID = "",
                ItemCodigo = "",
                ItemNome = produto,
                ItemEndereco = enderecoEstoque,
                ItemOrdem = nota.OrdemEntrega,
                ItemGTIN = "",                
                ItemQuantidade = 0,
                ItemPesoBruto = 0,
                ItemVolume = 0,
                ItemUnidade = "",
                ItemLote = "",
                ItemObservacoes = "",
                NotaParcelasSimples = string.Join(Environment.NewLine, nota.Nota.Parcelas.Select(conta => $"{conta.Especie.Nome} - R$ {conta.Valor}.")),
                NotaParcelas = string.Join(Environment.NewLine, nota.Nota.Parcelas.Select(conta => $"- Nº: {conta.Numero}. R$ {conta.Valor} - {conta.Especie.Nome}. Emissão: {conta.DataEmissao.ToShortDateString()}. Vencimento: {conta.DataVencimento.ToShortDateString()}.")),                
            };

            return impressao;

        }

        /// <summary>
        /// Builds a row from an order line alone. The quantity still to deliver is the ordered
        /// amount minus the cancelled amount; when that is zero or less there is nothing to load
        /// and null is returned. Transport, volume and series fields keep their defaults because an
        /// order carries none of them here.
        /// </summary>
        public static CargaItemImpressao Converte(Pedido pedido, PedidoItem item, bool usaEnderecoDeposito = false, bool usaNomeExtraSePreenchido = false, bool exibirObservacaoItem = false)
        {
            decimal qtd = item.QPedida - item.QCancelada;

            // For QPedida 10 and QCancelada 10, qtd is 0 and no row is made; for QPedida 10 and
            // QCancelada 4, qtd is 6.
            if (qtd <= 0) return null;

            string enderecoEstoque = string.Empty;
            if (usaEnderecoDeposito) enderecoEstoque = (item.Produto.ProdutosFiliais.FirstOrDefault(x => x.CodFilial == pedido.Filial.Codigo)?.EnderecoDeposito ?? "");
            else enderecoEstoque = (item.Produto.ProdutosFiliais.FirstOrDefault(x => x.CodFilial == pedido.Filial.Codigo)?.Endereco ?? "");

            string produto = string.Empty;

            if (usaNomeExtraSePreenchido && !string.IsNullOrEmpty(item.Produto.NomeExtra))
            {
                produto = item.Produto.NomeExtra;
            }
            else
            {
                produto = item.Produto.Nome;
            }

            if (exibirObservacaoItem && !string.IsNullOrEmpty(item.Texto))
            {
                produto += "<br>- " + item.Texto;
            }

            // NotaObservacoes always holds a line break, even when the observation or the release
            // text is empty. NotaQuantidadeItens sums QPedida over all lines, without subtracting
            // cancellations.
            CargaItemImpressao impressao = new CargaItemImpressao
            {
                ID = pedido.Id.ToString(),
                NotaSerieNumero = "",
                NotaFato = pedido.Fato,

                NotaFilial = pedido.Filial.Codigo,
                NotaFilialNome = pedido.Filial.Nome,
                NotaDataEmissao = pedido.DataPedido.ToShortDateString(),
                NotaValorTotal = pedido.Valor,
                NotaObservacoes = $"{pedido.Observacao}{Environment.NewLine}{pedido.LiberacaoTexto}",
                NotaQuantidadeItens = pedido.Itens.Sum(x => x.QPedida).ConverteParaInteiro(),
                NotaPesoBruto = pedido.PesoBruto,

                DestinatarioNome = $"{pedido.Agente.Codigo}: {pedido.Agente.Nome}{" ("}{pedido.Agente.NomeReduzido}{")"}",
                DestinatarioCNPJ = pedido.Agente.CNPJ,
                DestinatarioLogradouro = pedido.EnderecoEntrega.Logradouro,
                DestinatarioNumero = pedido.EnderecoEntrega.Numero.ToString(),
                DestinatarioComplemento = pedido.EnderecoEntrega.Complemento,
                DestinatarioBairro = pedido.EnderecoEntrega.Bairro,
                DestinatarioCidade = pedido.EnderecoEntrega.Cidade,
                DestinatarioContato = pedido.EnderecoEntrega.Contato,
                DestinatarioTelefone = pedido.EnderecoEntrega.Telefone,

                ItemID = item.Seq.ToString(),
                ItemCodigo = item.Produto.Codigo,
                ItemNome = produto,
                ItemEndereco = enderecoEstoque,
                ItemOrdem = item.Ordem.ConverteParaInteiro(),
                ItemGTIN = item.Produto.GTIN,
                ItemQuantidade = qtd,
                ItemPesoBruto = qtd * item.Proporcao * item.Produto.PesoBruto,
                ItemVolume = item.Volume, 
                ItemUnidade = item.Unidade,
                ItemLote = string.Join("; ", item.Lotes.Select(x => x.CodLote).ToList()),
                ItemObservacoes = item.Texto,
                NotaParcelasSimples = string.Join(Environment.NewLine, pedido.Parcelas.Select(conta => $"{conta.Especie.Nome} - R$ {conta.Valor}.")),
                NotaParcelas = string.Join(Environment.NewLine, pedido.Parcelas.Select(conta => $"- Nº: {conta.Numero}. R$ {conta.Valor} - {conta.Especie.Nome}. Emissão: {conta.DataEmissao.ToShortDateString()}. Vencimento: {conta.DataVencimento.ToShortDateString()}.")),                
            };

            return impressao;

        }

        /// <summary>
        /// Converts one load order line. When the order line has an invoice containing an item with
        /// the same product code, the row is built from that invoice item through the invoice-line
        /// overload; otherwise it is built from the order, like the Pedido overload but with the
        /// load's delivery order.
        /// </summary>
        public static CargaItemImpressao Converte(CargaPedido item, bool usaEnderecoDeposito = false, bool usaNomeExtraSePreenchido = false, bool exibirObservacaoItem = false)
        {
            if (item.Nota != null)
            {
                var nota = item.Nota;
                // Only the first invoice item with a matching product code is used; another item
                // with the same product in that invoice is not considered.
                var itemNota = nota.Itens.FirstOrDefault(x => x.Produto.Codigo == item.PedidoItem.Produto.Codigo);
                if (nota != null && itemNota != null)
                {
                    // This writes into the invoice's own item object: it gets the order line's
                    // product, and its note is replaced by the order line's note only when its own
                    // is blank and the order's is not. Anything else holding that item sees the
                    // change afterwards.
                    itemNota.Produto = item.PedidoItem.Produto;
                    itemNota.Texto = itemNota.Texto.StringVaziaNulaEmBranco() && !item.PedidoItem.Texto.StringVaziaNulaEmBranco() ? item.PedidoItem.Texto : itemNota.Texto;
                    // The order id and the order's observation are passed on, so the series field
                    // gets the " - PEDIDO:" suffix and the observations include the order's text.
                    return Converte(nota, itemNota, item.OrdemEntrega, item.IdPedido, item.Pedido.Observacao, usaEnderecoDeposito, usaNomeExtraSePreenchido, exibirObservacaoItem);
                }
            }

            decimal qtd = item.PedidoItem.QPedida - item.PedidoItem.QCancelada;

            // Only an exact zero returns null here; a negative difference goes on into the row,
            // and its weight below, unchanged.
            if (qtd == 0) return null;

            string enderecoEstoque = string.Empty;
            if (usaEnderecoDeposito) enderecoEstoque = (item.PedidoItem.Produto.ProdutosFiliais.FirstOrDefault(x => x.CodFilial == item.Pedido.Filial.Codigo)?.EnderecoDeposito ?? "");
            else enderecoEstoque = (item.PedidoItem.Produto.ProdutosFiliais.FirstOrDefault(x => x.CodFilial == item.Pedido.Filial.Codigo)?.Endereco ?? "");

            string produto = string.Empty;

            if (usaNomeExtraSePreenchido && !string.IsNullOrEmpty(item.PedidoItem.Produto.NomeExtra))
            {
                produto = item.PedidoItem.Produto.NomeExtra;
            }
            else
            {
                produto = item.PedidoItem.Produto.Nome;
            }

            if(exibirObservacaoItem && !string.IsNullOrEmpty(item.PedidoItem.Texto))
            {
                produto += "<br>- " + item.PedidoItem.Texto;
            }

            // ItemPesoBruto follows the same quantity times Proporcao times product PesoBruto rule
            // as the Pedido overload.
            CargaItemImpressao impressao = new CargaItemImpressao
            {
                ID = item.Pedido.Id.ToString(),
                NotaSerieNumero = "",
                NotaFato = item.Pedido.Fato,

                NotaFilial = item.Pedido.Filial.Codigo,
                NotaFilialNome = item.Pedido.Filial.Nome,
                NotaDataEmissao = item.Pedido.DataPedido.ToShortDateString(),
                NotaValorTotal = item.Pedido.Valor,
                NotaObservacoes = $"{item.Pedido.Observacao}{Environment.NewLine}{item.Pedido.LiberacaoTexto}",
                NotaPesoBruto = item.Pedido.PesoBruto,
                NotaQuantidadeItens = item.Pedido.Itens.Sum(x => x.QPedida).ConverteParaInteiro(),

                DestinatarioNome = $"{item.Pedido.Agente.Codigo}: {item.Pedido.Agente.Nome}{" ("}{item.Pedido.Agente.NomeReduzido}{")"}",
                DestinatarioCNPJ = item.Pedido.Agente.CNPJ,
                DestinatarioLogradouro = item.Pedido.EnderecoEntrega.Logradouro,
                DestinatarioNumero = item.Pedido.EnderecoEntrega.Numero.ToString(),
                DestinatarioComplemento = item.Pedido.EnderecoEntrega.Complemento,
                DestinatarioBairro = item.Pedido.EnderecoEntrega.Bairro,
                DestinatarioCidade = item.Pedido.EnderecoEntrega.Cidade,
                DestinatarioContato = item.Pedido.EnderecoEntrega.Contato,
                DestinatarioTelefone = item.Pedido.EnderecoEntrega.Telefone,

                ItemID = item.PedidoItem.Seq.ToString(),
                ItemCodigo = item.PedidoItem.Produto.Codigo,
                ItemNome = produto,
                ItemEndereco = enderecoEstoque,
                ItemOrdem = item.OrdemEntrega,
                ItemGTIN = item.PedidoItem.Produto.GTIN,
                ItemQuantidade = qtd,
                ItemPesoBruto = qtd * item.PedidoItem.Proporcao * item.PedidoItem.Produto.PesoBruto,
                ItemVolume = item.PedidoItem.Volume,
                ItemUnidade = item.PedidoItem.Unidade,
                ItemLote = string.Join("; ", item.PedidoItem.Lotes.Select(x => x.CodLote).ToList()),
                ItemObservacoes = item.PedidoItem.Texto,
                NotaParcelasSimples = string.Join(Environment.NewLine, item.Pedido.Parcelas.Select(conta => $"{conta.Especie.Nome} - R$ {conta.Valor}.")),
                NotaParcelas = string.Join(Environment.NewLine, item.Pedido.Parcelas.Select(conta => $"{conta.Especie.Nome} - R$ {conta.Valor} - Nº: {conta.Numero} - Emissão: {conta.DataEmissao.ToShortDateString()}. Vencimento: {conta.DataVencimento.ToShortDateString()}.")),
            };

            return impressao;

        }
    }

}
