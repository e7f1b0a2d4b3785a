/*
 * Flattens a PcpOrcamento, together with the filial that issues it and the vendedor, into one
 * object of plain strings, numbers and dates for a printed budget. The three-argument constructor,
 * or Converte which just calls it, copies header fields, the issuer from the filial and its
 * Variante address, the recipient from the client's Secundario data and the seller from the
 * vendedor's Endereco, trimming strings and turning nulls into "". Items and notes are converted
 * one by one into PcpOrcamentoItemImpressao and PcpOrcamentoApontamentoImpressao lists. The
 * parameterless constructor leaves every string property null and creates only the two lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.Producao
{
    public class PcpOrcamentoImpressao
    {
        public int Numero { get; set; }
        /// <summary>
        /// Status and StatusNome are copied as they stand from the budget, unlike TipoNome below,
        /// so they print whatever pair the budget holds.
        /// </summary>
        public string Status { get; set; }
        public string StatusNome { get; set; }
        public string Tipo { get; set; }
        /// <summary>
        /// Derived from Tipo on every read instead of stored: "P", "O", "M" and "G" map to their
        /// names, and any other value, including null or "", falls back to "Padrão". The
        /// constructor trims Tipo first, so "M " from the budget prints as "Manutenção".
        /// </summary>
        public string TipoNome
        {
            get
            {
                switch (Tipo)
                {
                    case "P":
                        return "Padrão";
                    case "O":
                        return "Oficina";
                    case "M":
                        return "Manutenção";
                    case "G":
                        return "Garantia";
                    default:
                        return "Padrão";
                }
            }
        }
        public DateTime DataEmissao { get; set; }
        public DateTime DataValidade { get; set; }
        public string Descricao { get; set; }
        public string EmissorCodigo { get; set; }
        public string EmissorNome { get; set; }
        public string EmissorNomeReduzido { get; set; }
        public string EmissorCNPJ { get; set; }
        public string EmissorInscricaoEstadual { get; set; }
        public string EmissorLogradouro { get; set; }
        /// <summary>
        /// EmissorNumero and DestinatarioNumero are ints copied without change, unlike the string
        /// address fields.
        /// </summary>
        public int EmissorNumero { get; set; }
        public string EmissorComplemento { get; set; }
        public string EmissorBairro { get; set; }
        public string EmissorCidade { get; set; }
        public string EmissorPontoReferencia { get; set; }
        public string EmissorDistrito { get; set; }
        public string EmissorCEP { get; set; }
        public string EmissorEstado { get; set; }
        public string EmissorPais { get; set; }
        public string EmissorContato { get; set; }
        public string EmissorContatoTelefone { get; set; }
        public string EmissorContatoEmail { get; set; }
        public string EmissorTelefone { get; set; }
        public string EmissorCelular { get; set; }
        public string EmissorFax { get; set; }
        public string EmissorEMail { get; set; }
        public int IdLogotipo { get; set; }
        public string DestinatarioCodigo { get; set; }
        public string DestinatarioNome { get; set; }
        public string DestinatarioNomeReduzido { get; set; }
        public string DestinatarioCNPJ { get; set; }
        public string DestinatarioInscricaoEstadual { get; set; }
        public string DestinatarioLogradouro { get; set; }
        public int DestinatarioNumero { get; set; }
        public string DestinatarioComplemento { get; set; }
        public string DestinatarioBairro { get; set; }
        public string DestinatarioCidade { get; set; }
        public string DestinatarioPontoReferencia { get; set; }
        public string DestinatarioDistrito { get; set; }
        public string DestinatarioCEP { get; set; }
        public string DestinatarioEstado { get; set; }
        public string DestinatarioPais { get; set; }
        public string DestinatarioContato { get; set; }
        public string DestinatarioContatoTelefone { get; set; }
        public string DestinatarioContatoEmail { get; set; }
        public string DestinatarioTelefone { get; set; }
        public string DestinatarioCelular { get; set; }
        public string DestinatarioFax { get; set; }
        public string DestinatarioEMail { get; set; }
        public string DestinatarioCodigoMunicipio { get; set; }
        public string VendedorCodigo { get; set; }
        public string VendedorNome { get; set; }
        public string VendedorNomeReduzido { get; set; }
        public string VendedorCNPJ { get; set; }
        public string VendedorInscEstadual { get; set; }
        public string VendedorContato { get; set; }
        public string VendedorTelefone { get; set; }
        public string VendedorCelular { get; set; }
        public string VendedorFax { get; set; }
        public string VendedorEMail { get; set; }
        public string CorretorCodigo { get; set; }
        public string CorretorNome { get; set; }
        public string TransportadoraNome { get; set; }
        public string TransportadoraCodigo { get; set; }
        public decimal PesoLiquido { get; set; }
        public decimal PesoBruto { get; set; }
        public decimal Volume { get; set; }
        public DateTime DataPrevEntrega { get; set; }
        public DateTime DataUltEntrega { get; set; }
        public string HorarioEntrega { get; set; }
        public string CIFFOB { get; set; }
        public string EnderecoEntrega { get; set; }
        public string ProdutoCodigo { get; set; }
        public string ProdutoNome { get; set; }
        public string ProdutoUnidade { get; set; }
        public string OSNumero { get; set; }
        public string NotaNumero { get; set; }
        public string PedidoNumero { get; set; }
        public string RequisicaoNumero { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorUnitario { get; set; }
        public decimal ValorPecas { get; set; }
        public decimal ValorServico { get; set; }
        public decimal Acrescimo { get; set; }
        public decimal AcrescimoPercentual { get; set; }
        public decimal Desconto { get; set; }
        public decimal DescontoPercentual { get; set; }
        public decimal Valor { get; set; }
        public List<PcpOrcamentoItemImpressao> Itens = new();
        public List<PcpOrcamentoApontamentoImpressao> ListaApontamentos = new();
        #region
        public PcpOrcamentoImpressao() { }
        /// <summary>
        /// Requires orcamento, filial and vendedor to be non-null, and likewise orcamento.Cliente
        /// and its Secundario, orcamento.Produto, orcamento.Itens, orcamento.Apontamentos,
        /// filial.Variante and vendedor.Endereco, since each is dereferenced without a check; a
        /// null one throws before the object is returned.
        /// </summary>
        public PcpOrcamentoImpressao(PcpOrcamento orcamento, Cadastro.Filial filial, Cadastro.Vendedor vendedor)
        {
            Itens = new List<PcpOrcamentoItemImpressao>();
            ListaApontamentos = new List<PcpOrcamentoApontamentoImpressao>();
            Numero = orcamento.Id;
            // The ?.Trim() ?? "" pattern used throughout turns a null source string into "" and
            // strips leading and trailing blanks, e.g. "A " becomes "A".
            Status = orcamento.Status?.Trim() ?? "";
            StatusNome = orcamento.StatusNome?.Trim() ?? "";
            Tipo = orcamento.Tipo?.Trim() ?? "";
            DataEmissao = orcamento.DataOrcamento;
            DataValidade = orcamento.DataValidade;
            Descricao = orcamento.Descricao?.Trim() ?? "";
            EmissorCodigo = filial.Codigo?.Trim() ?? "";
            // The issuer's full name comes from RazaoFiscal and the short name from Nome.
            EmissorNome = filial.RazaoFiscal?.Trim() ?? "";
            EmissorNomeReduzido = filial.Nome?.Trim() ?? "";
            EmissorCNPJ = filial.CNPJ?.Trim() ?? "";
            EmissorInscricaoEstadual = filial.InscricaoEstadual?.Trim() ?? "";
            // Issuer address and phone data come from filial.Variante, not from filial itself.
            EmissorLogradouro = filial.Variante.Logradouro?.Trim() ?? "";
            EmissorNumero = filial.Variante.Numero;
            EmissorComplemento = filial.Variante.Complemento?.Trim() ?? "";
            EmissorBairro = filial.Variante.Bairro?.Trim() ?? "";
            EmissorCidade = filial.Variante.Cidade?.Trim() ?? "";
            EmissorPontoReferencia = filial.Variante.PontoReferencia?.Trim() ?? "";
            EmissorDistrito = filial.Variante.Distrito?.Trim() ?? "";
            EmissorCEP = filial.Variante.CEP?.Trim() ?? "";
            EmissorEstado = filial.Variante.Estado?.Trim() ?? "";
            EmissorPais = filial.Variante.Pais?.Trim() ?? "";
            // The issuer's contact fields are set to "", whatever the filial holds.
            EmissorContato = "";
            EmissorContatoTelefone = "";
            EmissorContatoEmail = "";
            EmissorTelefone = filial.Variante.TelefonePrincipal?.Trim() ?? "";
            EmissorCelular = filial.Variante.TelefoneWhatsApp?.Trim() ?? "";
            EmissorFax = filial.Variante.TelefoneOutros?.Trim() ?? "";
            EmissorEMail = filial.Variante.EMail?.Trim() ?? "";
            IdLogotipo = filial.CodLogomarca;
            DestinatarioCodigo = orcamento.Cliente.Codigo?.Trim() ?? "";
            DestinatarioNome = orcamento.Cliente.Nome?.Trim() ?? "";
            DestinatarioNomeReduzido = orcamento.Cliente.NomeReduzido?.Trim() ?? "";
            DestinatarioCNPJ = orcamento.Cliente.CNPJ?.Trim() ?? "";
            DestinatarioInscricaoEstadual = orcamento.Cliente.InscricaoEstadual?.Trim() ?? "";
            // Recipient address and contacts are read from Cliente.Secundario; TelefoneWhatsApp
            // fills both DestinatarioContatoTelefone and DestinatarioCelular, and EMail fills both
            // DestinatarioContatoEmail and DestinatarioEMail.
            DestinatarioLogradouro = orcamento.Cliente.Secundario.Logradouro?.Trim() ?? "";
            DestinatarioNumero = orcamento.Cliente.Secundario.Numero;
            DestinatarioComplemento = orcamento.Cliente.Secundario.Complemento?.Trim() ?? "";
            DestinatarioBairro = orcamento.Cliente.Secundario.Bairro?.Trim() ?? "";
            DestinatarioCidade = orcamento.Cliente.Secundario.Cidade?.Trim() ?? "";
            DestinatarioCEP = orcamento.Cliente.Secundario.CEP?.Trim() ?? "";
            DestinatarioEstado = orcamento.Cliente.Secundario.Estado?.Trim() ?? "";
            DestinatarioPais = orcamento.Cliente.Secundario.Pais?.Trim() ?? "";
            DestinatarioContato = orcamento.Cliente.Secundario.Nome?.Trim() ?? "";
            DestinatarioContatoTelefone = orcamento.Cliente.Secundario.TelefoneWhatsApp?.Trim() ?? "";
            DestinatarioContatoEmail = orcamento.Cliente.Secundario.EMail?.Trim() ?? "";
            DestinatarioTelefone = orcamento.Cliente.Secundario.TelefonePrincipal?.Trim() ?? "";
            DestinatarioCelular = orcamento.Cliente.Secundario.TelefoneWhatsApp?.Trim() ?? "";
            DestinatarioFax = orcamento.Cliente.Secundario.TelefoneOutros?.Trim() ?? "";
            DestinatarioEMail = orcamento.Cliente.Secundario.EMail?.Trim() ?? "";
            DestinatarioCodigoMunicipio = orcamento.Cliente.Secundario.CodigoMunicipio?.Trim() ?? "";
            VendedorCodigo = vendedor.Codigo?.Trim() ?? "";
            VendedorNome = vendedor.Nome?.Trim() ?? "";
            VendedorNomeReduzido = vendedor.NomeReduzido?.Trim() ?? "";
            VendedorCNPJ = vendedor.CNPJ?.Trim() ?? "";
            VendedorInscEstadual = vendedor.InscEstadual?.Trim() ?? "";
            // Seller contact data come from vendedor.Endereco rather than from vendedor itself.
            VendedorContato = vendedor.Endereco.Contato?.Trim() ?? "";
            VendedorTelefone = vendedor.Endereco.TelefonePrincipal?.Trim() ?? "";
            VendedorCelular = vendedor.Endereco.TelefoneWhatsApp?.Trim() ?? "";
            VendedorFax = vendedor.Endereco.TelefoneOutros?.Trim() ?? "";
            VendedorEMail = vendedor.Endereco.EMail?.Trim() ?? "";
            // CodCorretor is copied without Trim or null fallback, so spaces or a null pass
            // through unchanged.
            CorretorCodigo = orcamento.CodCorretor;
            CorretorNome = orcamento.CodCorretor;
            // Transport, weight and delivery fields get constants that do not depend on the
            // arguments: "", zero, DateTime.MinValue, "00:00" and "0".
            TransportadoraNome = "";
            TransportadoraCodigo = "";
            PesoLiquido = decimal.Zero;
            PesoBruto = decimal.Zero;
            Volume = decimal.Zero;
            DataPrevEntrega = DateTime.MinValue;
            HorarioEntrega = "00:00";
            CIFFOB = "0";
            EnderecoEntrega = "";
            ProdutoCodigo = orcamento.Produto.Codigo?.Trim() ?? "";
            // The name comes from the budget's own ProdutoNome, while code and unit come from
            // orcamento.Produto.
            ProdutoNome = orcamento.ProdutoNome?.Trim() ?? "";
            ProdutoUnidade = orcamento.Produto.Unidade?.Trim() ?? "";
            // A null OS, Nota, Pedido or Requisicao yields "", because interpolating a null value
            // produces an empty string; otherwise its Id or Numero is formatted as text.
            OSNumero = $"{orcamento.OS?.Id}" ?? "";
            NotaNumero = $"{orcamento.Nota?.Numero}" ?? "";
            PedidoNumero = $"{orcamento.Pedido?.Id}" ?? "";
            RequisicaoNumero = $"{orcamento.Requisicao?.Id}" ?? "";
            // Amounts are copied as stored on the budget; none is recalculated here.
            Quantidade = orcamento.Quantidade;
            ValorUnitario = orcamento.VrUnitario;
            ValorPecas = orcamento.VrPecas;
            ValorServico = orcamento.VrServico;
            Acrescimo = orcamento.Acrescimo;
            AcrescimoPercentual = orcamento.AcrescimoPerc;
            Desconto = orcamento.Desconto;
            DescontoPercentual = orcamento.DescontoPerc;
            Valor = orcamento.Valor;
            // One print item per budget item and one print note per apontamento, in source order;
            // the new lists are separate from the budget's lists.
            Itens = orcamento.Itens.Select(x => new PcpOrcamentoItemImpressao(x)).ToList();
            ListaApontamentos = orcamento.Apontamentos.Select(x => new PcpOrcamentoApontamentoImpressao(x)).ToList();
        }
        /// <summary>
        /// Same result as the three-argument constructor, with the same non-null requirements.
        /// </summary>
        public static PcpOrcamentoImpressao Converte(PcpOrcamento orcamento, Cadastro.Filial filial, Cadastro.Vendedor vendedor) 
        {
            PcpOrcamentoImpressao imp = new PcpOrcamentoImpressao(orcamento, filial, vendedor);
            return imp;
        }
        #endregion
    }

}
