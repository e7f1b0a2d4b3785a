/*
 * Flattens an order (Pedido) into one object of strings, numbers and dates for printing, with
 * issuer, recipient, seller, carrier, delivery address, payment, items and tax totals as separate
 * properties. The explicit conversion from Pedido filters and sorts the items, picks the freight
 * expense, and copies each field, trimming text and turning null text into empty strings. That
 * conversion goes through the parameterless constructor, which fills every property with fixed
 * literal values, so any property the conversion does not assign keeps the constructor's value.
 * EnderecoEntregaDiferente is computed on each read from two of the stored strings.
 */
using Modelo._Util;
using Modelo.Financeiro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.Cadastro
{
    /// <summary>
    /// Properties are plain get/set with no validation; after a conversion, text fields hold
    /// trimmed, non-null strings except the few noted below.
    /// </summary>
    public class PedidoImpressao
    {

        public int Numero { get; set; }
        public string NumeroInterno { get; set; }
        public string NumeroExterno { get; set; }
        public string TipoPedido { get; set; }

        public DateTime DataPedido { get; set; }
        public DateTime DataDigitacao { get; set; }

        public string Liberacao { get; set; }
        public string LiberacaoOperador { get; set; }
        public DateTime LiberacaoData { get; set; }

        public string Tic { get; set; }
        /// <summary>
        /// Not assigned by the conversion, so a converted order still carries the constructor's
        /// "XTXT"; Texto, by contrast, is filled from the order's TextoFiscal.
        /// </summary>
        public string CodTexto { get; set; }
        public string Texto { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// Rota and RotaCodigo are copied from the delivery address's route with no fallback, so
        /// both are null when that address has no route.
        /// </summary>
        public string Rota { get;set; }
        public string? RotaCodigo { get;set; }
        /// <summary>
        /// Takes the cost centre's name, or an empty string when the order has no cost centre; the
        /// code comes from CodCCusto on its own.
        /// </summary>
        public string CentroCusto { get; set; }
        public string CentroCustoCodigo { get; set; }

        public string EmissorCodigo { get; set; }
        public string EmissorNome { get; set; }
        public string EmissorNomeReduzido { get; set; }
        public string EmissorCNPJ { get; set; }
        public string EmissorInscricaoEstadual { get; set; }
        public string EmissorLogradouro { get; set; }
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
        /// <summary>
        /// Neither the constructor nor the conversion sets this or DestinatarioDistrito, so both
        /// stay null.
        /// </summary>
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
        /// <summary>
        /// Set from the recipient address's CodigoMunicipio, trimmed, or an empty string when that
        /// is null.
        /// </summary>
        public string DestinatarioCodigoMunicipio { get; set; }


        /// <summary>
        /// In a converted order this holds only items whose ordered quantity exceeds the cancelled
        /// quantity, sorted by PedidoItemImpressao.Item.
        /// </summary>
        public List<PedidoItemImpressao> Itens { get; set; }
        public string PagamentoCodigo { get; set; }
        public string PagamentoNome { get; set; }
        public string PagamentoTipo { get; set; }
        public string PagamentoTipoNome { get; set; }
        public decimal PagamentoPercEntrada { get; set; }
        public int PagamentoNumPrestacoes { get; set; }
        /// <summary>
        /// One entry per order installment, kept in the order's own sequence, each made by the
        /// explicit cast to PedidoParcelaImpressao.
        /// </summary>
        public List<PedidoParcelaImpressao> Parcelas { get; set; }
        /// <summary>
        /// The order's installments joined with Environment.NewLine, one line per installment in
        /// the form "R$ value - kind", the value formatted by Util.FormataDecimal; two installments
        /// give two lines.
        /// </summary>
        public string PagamentoParcelasExibicao { get; set; }
        /// <summary>
        /// Same lines as PagamentoParcelasExibicao, each prefixed by the due date in the current
        /// culture's short date format ("d").
        /// </summary>
        public string PagamentoParcelasComDataExibicao { get; set; }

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

        public string TransportadoraNome { get; set; }
        public string TransportadoraCodigo { get; set; }
        public decimal PesoLiquido { get; set; }
        public decimal PesoBruto { get; set; }
        public decimal Volume { get; set; }
        
        public DateTime DataPrevEntrega { get; set; }
        /// <summary>
        /// The conversion copies the order's DataPrevEntrega here as well, so in a converted order
        /// both delivery dates are equal.
        /// </summary>
        public DateTime DataUltEntrega { get; set; }
        public string HorarioEntrega { get; set; }
        /// <summary>
        /// Filled from the order's CifFobNome; although the type allows null, the conversion stores
        /// an empty string instead.
        /// </summary>
        public string? CIFFOB { get; set; }
        /// <summary>
        /// Whole delivery address as one string from the address's ToString();
        /// EnderecoEntregaDiferente searches inside it.
        /// </summary>
        public string EnderecoEntrega { get; set; }
        public bool EnderecoEntregaDiferente
        {
            get
            {
                // True when the full delivery text does not contain the recipient street as a
                // case-sensitive ordinal substring. With the constructor's values "Logradouro Rua
                // Av. da Empresa Emissora" is absent from "Rua da empresa nº39043...", so this
                // returns true; when the conversion stored an empty recipient street, Contains("")
                // is true and this returns false. It is evaluated on every read, so changing
                // either property changes the answer.
                return !EnderecoEntrega.Contains(DestinatarioLogradouro);
            }

        }
        public string EnderecoEntregaLogradouro { get; set; }
        public int EnderecoEntregaNumero { get; set; }
        public string EnderecoEntregaComplemento { get; set; }
        public string EnderecoEntregaBairro { get; set; }
        public string EnderecoEntregaCidade { get; set; }
        /// <summary>
        /// Neither the constructor nor the conversion sets this or EnderecoEntregaDistrito, so both
        /// stay null.
        /// </summary>
        public string EnderecoEntregaPontoReferencia { get; set; }
        public string EnderecoEntregaDistrito { get; set; }
        public string EnderecoEntregaCEP { get; set; }
        public string EnderecoEntregaEstado { get; set; }
        public string EnderecoEntregaPais { get; set; }
        public string EnderecoEntregaContato { get; set; }
        public string EnderecoEntregaContatoTelefone { get; set; }
        /// <summary>
        /// The conversion fills this from the recipient's e-mail, not from the delivery address.
        /// </summary>
        public string EnderecoEntregaContatoEmail { get; set; }


        public decimal Valor { get; set; }
        /// <summary>
        /// In the conversion this is the order's merchandise value plus its discount, e.g. 900.00 +
        /// 100.00 = 1000.00, so the printed merchandise value is the amount before discount while
        /// Desconto shows the 100.00 on its own.
        /// </summary>
        public decimal VrMercadoria { get; set; }
        public decimal VrServico { get; set; }
        public decimal Desconto { get; set; }
        /// <summary>
        /// Set by neither the constructor nor the conversion, so this and DescontoPartePerc stay 0.
        /// </summary>
        public decimal DescontoParteValor { get; set; }
        public decimal DescontoPartePerc { get; set; }
        public decimal VrDeducoes { get; set; }
        public decimal VrDespesaDentro { get; set; }
        public decimal VrDespesaFora { get; set; }
        /// <summary>
        /// Comes from the first freight expense found in the order's Despesas, not from a freight
        /// field on the order; 0 when no expense matches.
        /// </summary>
        public decimal VrFrete { get; set; }
        public decimal IPI { get; set; }
        public decimal ICMS { get; set; }
        public decimal ICMR { get; set; }
        public decimal ISS { get; set; }
        public decimal PIS { get; set; }
        public decimal COFINS { get; set; }
        public decimal II { get; set; }
        /// <summary>
        /// These initializers run before the constructor body and the conversion never overwrites
        /// them, so a converted order shows whoever is the current user in Comum at the moment of
        /// conversion.
        /// </summary>
        public string Usuario { get; set; } = Comum.UsuarioNome;
        public string UsuarioCodigo { get; set; } = Comum.CodUsuario;

        /// <summary>
        /// Fills the object with fixed literal values: repeated 9s for numbers, the current time
        /// for every date, text naming each field, two default items and two default installments.
        /// The conversion also runs this constructor through its object initializer, so all of this
        /// happens before the order's values replace it.
        /// </summary>
        public PedidoImpressao()
        {
            // Used only to build PagamentoParcelasExibicao below; it is constructed every time a
            // PedidoImpressao is created, including each conversion.
            Pedido pedido = new Pedido();

            Numero = 999000999;
            NumeroInterno = "999000999";
            NumeroExterno = "999000999";
            TipoPedido = "VE";

            // Each DateTime.Now call reads the clock separately, so these dates can differ by a
            // few ticks.
            DataPedido = DateTime.Now;
            DataDigitacao = DateTime.Now;
            Liberacao = "S";
            LiberacaoOperador = "1313";
            LiberacaoData = DateTime.Now;

            Tic = "TM";
            CodTexto = "XTXT";
            Texto = "Exibição do valor do campo TEXTO.";
            Observacao = "Exibição do valor do campo OBSERVACAO.";

            EmissorCodigo = "FL010101";
            EmissorNome = "Nome da Empresa Emissora LTDA ME SA";
            EmissorNomeReduzido = "Nome da empresa";
            EmissorCNPJ = "9999999999995";
            EmissorInscricaoEstadual = "55555555555";
            EmissorLogradouro = "Logradouro Rua Av. da Empresa Emissora";
            EmissorNumero = 999999999;
            EmissorComplemento = "Complemento do endereço da empresa emissora";
            EmissorBairro = "Bairro da Empresa Emissora";
            EmissorCidade = "Cidade da Empresa";
            EmissorPontoReferencia = "Ponto de referencia do endereço";
            EmissorDistrito = "Distrito da Empresa Emissora";
            EmissorCEP = "99999999";
            EmissorEstado = "MG";
            EmissorPais = "Brasil";
            EmissorContato = "Nome Contato";
            EmissorContatoTelefone = "3199998888";
            EmissorContatoEmail = "contatocontato@empresaemissora.com.br";
            EmissorTelefone = "3133335555";
            EmissorCelular = "3199998888";
            EmissorFax = "3199998888";
            EmissorEMail = "contato@emrpesaemissora.com.br";

            DestinatarioCodigo = "CL010101";
            DestinatarioNome = "Nome da Empresa Cliente LTDA ME SA";
            DestinatarioNomeReduzido = "Nome do Cliente";
            DestinatarioCNPJ = "9999999999995";
            DestinatarioInscricaoEstadual = "55555555555";
            DestinatarioLogradouro = "Logradouro Rua Av. da Empresa Emissora";
            DestinatarioNumero = 999999999;
            DestinatarioComplemento = "Complemento do endereço da empresa emissora";
            DestinatarioBairro = "Bairro da Empresa Emissora";
            DestinatarioCidade = "Cidade da Empresa";
            DestinatarioCEP = "99999999";
            DestinatarioEstado = "MG";
            DestinatarioPais = "Brasil";
            DestinatarioContato = "Nome Contato";
            DestinatarioContatoTelefone = "3199998888";
            DestinatarioContatoEmail = "contatocontato@empresacliente.com.br";
            DestinatarioTelefone = "3199998888";
            DestinatarioCelular = "3199998888";
            DestinatarioFax = "3199998888";
            DestinatarioEMail = "contatocontato@empresacliente.com.br";
            DestinatarioCodigoMunicipio = "COI9OE";

            // Two default-constructed items; what they contain depends on PedidoItemImpressao's
            // own constructor.
            Itens = new List<PedidoItemImpressao>();
            Itens.Add(new PedidoItemImpressao());
            Itens.Add(new PedidoItemImpressao());

            PagamentoCodigo = "AVIS";
            PagamentoNome = "A VISTA";
            PagamentoTipo = "DIN";
            PagamentoTipoNome = "DINHEIRO";
            PagamentoPercEntrada = 100;
            PagamentoNumPrestacoes = 1;
            // Two default-constructed installments; this list and the counts in
            // PagamentoNumPrestacoes are set independently.
            Parcelas = new List<PedidoParcelaImpressao>();
            Parcelas.Add(new PedidoParcelaImpressao());
            Parcelas.Add(new PedidoParcelaImpressao());
            // Built from the installments of the new Pedido created above, not from the two
            // entries just added to Parcelas; each line reads "Numero: Valor - date" with the due
            // date in short date format, and an empty installment list yields an empty string.
            PagamentoParcelasExibicao = String.Join(Environment.NewLine, pedido.Parcelas.Select(x => x.Numero + ": " + x.Valor + " - " + x.DataVencimento.ToString("d")).ToList());

            VendedorCodigo = "VE010101";
            VendedorNome = "Nome do Vendedor";
            VendedorNomeReduzido = "Nome Vendedor";
            VendedorCNPJ = "999999999";
            VendedorInscEstadual = "MG999999999";
            VendedorContato = "Nome do Vendedor";
            VendedorTelefone = "3199999999";
            VendedorCelular = "3199999999";
            VendedorFax = "3199999999";
            VendedorEMail = "emailvendedor@empresaemissora.com.br";

            TransportadoraNome = "Empresa Transportadora de Mercadorias LTDA";
            TransportadoraCodigo = "ETM";

            PesoLiquido = 999;
            PesoBruto = 1000;
            Volume = 999;


            DataPrevEntrega = DateTime.Now;
            DataUltEntrega = DateTime.Now;
            HorarioEntrega = "Periodo manhã";
            CIFFOB = "CIF";
            EnderecoEntrega = "Rua da empresa nº39043. Bairro da empresa. Cidade. UF - Brasil.";
            EnderecoEntregaLogradouro = "Logradouro Entrega";
            EnderecoEntregaNumero = 999999999;
            EnderecoEntregaComplemento = "Complemento do endereço Entrega da empresa emissora";
            EnderecoEntregaBairro = "Bairro Entrega da Empresa Emissora";
            EnderecoEntregaCidade = "Cidade Entrega da Empresa";
            EnderecoEntregaCEP = "99999999";
            EnderecoEntregaEstado = "MG";
            EnderecoEntregaPais = "Brasil";
            EnderecoEntregaContato = "Nome Contato";
            EnderecoEntregaContatoTelefone = "3199998888";
            EnderecoEntregaContatoEmail = "contatocontato@empresacliente.com.br";


            Valor = 11000.60M;
            VrMercadoria = 10000.89M ;
            VrServico = 0M;
            Desconto = 0.99M;
            VrDeducoes= 0M;
            VrDespesaDentro = 0M;
            VrDespesaFora = 0M;
            VrFrete = 1000M;
            IPI = 0.10M;
            ICMS = 0.10M;
            ICMR = 0.10M;
            ISS = 0.10M;
            PIS = 0.10M;
            COFINS = 0.10M;
            II = 0.10M;
        }

        /// <summary>
        /// Returns null for a null order; otherwise reads Filial, Agente, Vendedor, Transportadora,
        /// CPG, EnderecoEntrega, Itens, Parcelas and Despesas directly, so each must be set on the
        /// order before the cast.
        /// </summary>
        public static explicit operator PedidoImpressao(Pedido pedido)
        {
            if (pedido == null) return null;

            // Items are gathered into a local list first so they can be filtered and sorted before
            // going into the initializer.
            List<PedidoItemImpressao> lItens = new List<PedidoItemImpressao>();
            foreach (PedidoItem item in pedido.Itens)
            {
                // Remaining quantity is ordered minus cancelled: 10 ordered and 4 cancelled leave
                // 6 and the item is printed; 5 ordered and 5 cancelled leave 0 and the item is
                // skipped, as is any negative result.
                decimal qtde = item.QPedida - item.QCancelada;
                if (qtde <= 0) continue;

                // The item conversion receives the issuing branch's code along with the item.
                lItens.Add(PedidoItemImpressao.Converte(item, pedido.Filial.Codigo));
            }

            // OrderBy is a stable sort, so items with the same Item value keep the order they had
            // in pedido.Itens.
            lItens = lItens.OrderBy(x => x.Item).ToList();

            // Matches when either the code or the expense type equals "FRETE", compared
            // case-sensitively; when several expenses match, only the first one counts.
            var despFrete = pedido.Despesas.FirstOrDefault(x => x.Codigo == "FRETE" || x.TipoDespesa == "FRETE");
            // No matching expense gives 0.
            decimal vrFrete = despFrete?.Valor ?? 0;

            // The parameterless constructor runs first and these assignments then overwrite its
            // values, so properties absent here keep what the constructor set. Text uses ?.Trim()
            // ?? "", turning null into "" and removing spaces at both ends; Rota, RotaCodigo and
            // EmissorContato have no fallback and EmissorContato is not trimmed.
            // EmissorContatoTelefone and EmissorContatoEmail are set to empty strings.
            // DestinatarioContatoTelefone and DestinatarioTelefone both read TelefonePrincipal,
            // and DataUltEntrega reads DataPrevEntrega.
            PedidoImpressao impressao = new PedidoImpressao
            {
                Numero = pedido.Id,
                NumeroInterno = pedido.NumeroInterno?.Trim() ?? "",
                NumeroExterno = pedido.NumeroExterno?.Trim() ?? "",
                TipoPedido = pedido.TipoPedido?.Trim() ?? "",

                DataPedido = pedido.DataPedido,
                DataDigitacao = pedido.DataDigitacao,

                Liberacao = pedido.Liberacao?.Trim() ?? "",
                LiberacaoOperador = pedido.LiberacaoUsuario?.Trim() ?? "",
                LiberacaoData = pedido.LiberacaoData,

                Tic = pedido.Tic?.Trim() ?? "",
                Texto = pedido.TextoFiscal?.Trim() ?? "",
                Observacao = pedido.Observacao?.Trim() ?? "",
                CentroCusto = pedido.CCusto?.Nome ?? "",
                CentroCustoCodigo = pedido.CodCCusto ?? "",
                Rota = pedido.EnderecoEntrega.Rota?.Nome,
                RotaCodigo = pedido.EnderecoEntrega.Rota?.Id,

                EmissorCodigo = pedido.Filial.Codigo?.Trim() ?? "",
                EmissorNome = pedido.Filial.RazaoFiscal?.Trim() ?? "",
                EmissorNomeReduzido = pedido.Filial.Nome?.Trim() ?? "",
                EmissorCNPJ = pedido.Filial.CNPJ?.Trim() ?? "",
                EmissorInscricaoEstadual = pedido.Filial.InscricaoEstadual?.Trim() ?? "",
                EmissorLogradouro = pedido.Filial.Variante.Logradouro?.Trim() ?? "",
                EmissorNumero = pedido.Filial.Variante.Numero,
                EmissorComplemento = pedido.Filial.Variante.Complemento?.Trim() ?? "",
                EmissorBairro = pedido.Filial.Variante.Bairro?.Trim() ?? "",
                EmissorCidade = pedido.Filial.Variante.Cidade?.Trim() ?? "",
                EmissorPontoReferencia = pedido.Filial.Variante.PontoReferencia?.Trim() ?? "",
                EmissorDistrito = pedido.Filial.Variante.Distrito?.Trim() ?? "",
                EmissorCEP = pedido.Filial.Variante.CEP?.Trim() ?? "",
                EmissorEstado = pedido.Filial.Variante.Estado?.Trim() ?? "",
                EmissorPais = pedido.Filial.Variante.Pais?.Trim() ?? "",
                EmissorContato = pedido.Filial.Variante.Contato,
                EmissorContatoTelefone = "",
                EmissorContatoEmail = "",
                EmissorTelefone = pedido.Filial.Variante.TelefonePrincipal?.Trim() ?? "",
                EmissorCelular = pedido.Filial.Variante.TelefoneWhatsApp?.Trim() ?? "",
                EmissorFax = pedido.Filial.Variante.TelefoneOutros?.Trim() ?? "",
                EmissorEMail = pedido.Filial.Variante.EMail?.Trim() ?? "",

                DestinatarioCodigo = pedido.Agente.Codigo?.Trim() ?? "",
                DestinatarioNome = pedido.Agente.Nome?.Trim() ?? "",
                DestinatarioNomeReduzido = pedido.Agente.NomeReduzido?.Trim() ?? "",
                DestinatarioCNPJ = pedido.Agente.CNPJ?.Trim() ?? "",
                DestinatarioInscricaoEstadual = pedido.Agente.InscricaoEstadual?.Trim() ?? "",
                DestinatarioLogradouro = pedido.Agente.Variante.Logradouro?.Trim() ?? "",
                DestinatarioNumero = pedido.Agente.Variante.Numero,
                DestinatarioComplemento = pedido.Agente.Variante.Complemento?.Trim() ?? "",
                DestinatarioBairro = pedido.Agente.Variante.Bairro?.Trim() ?? "",
                DestinatarioCidade = pedido.Agente.Variante.Cidade?.Trim() ?? "",
                DestinatarioCEP = pedido.Agente.Variante.CEP?.Trim() ?? "",
                DestinatarioEstado = pedido.Agente.Variante.Estado?.Trim() ?? "",
                DestinatarioPais = pedido.Agente.Variante.Pais?.Trim() ?? "",
                DestinatarioContato = pedido.Agente.Variante.Contato?.Trim() ?? "",
                DestinatarioContatoTelefone = pedido.Agente.Variante.TelefonePrincipal?.Trim() ?? "",
                DestinatarioContatoEmail = pedido.Agente.Variante.EMail?.Trim() ?? "",
                DestinatarioTelefone = pedido.Agente.Variante.TelefonePrincipal?.Trim() ?? "",
                DestinatarioCelular = pedido.Agente.Variante.TelefoneWhatsApp?.Trim() ?? "",
                DestinatarioFax = pedido.Agente.Variante.TelefoneOutros?.Trim() ?? "",
                DestinatarioEMail = pedido.Agente.Variante.EMail?.Trim() ?? "",
                DestinatarioCodigoMunicipio = pedido.Agente.Variante.CodigoMunicipio?.Trim() ?? "",

                Itens = lItens,

                PagamentoCodigo = pedido.CPG.Codigo?.Trim() ?? "",
                PagamentoNome = pedido.CPG.Nome?.Trim() ?? "",
                PagamentoTipo = pedido.CPG.Tipo?.Trim() ?? "",
                PagamentoTipoNome = pedido.CPG.TipoNome?.Trim() ?? "",
                PagamentoPercEntrada = pedido.CPG.PercEntrada,
                PagamentoNumPrestacoes = pedido.CPG.NumPrestacoes,
                Parcelas = pedido.Parcelas.Select(x => (PedidoParcelaImpressao)x).ToList(),
                PagamentoParcelasExibicao = String.Join(Environment.NewLine, pedido.Parcelas.Select(x => "R$ " + Util.FormataDecimal(x.Valor) + " - " + x.Especie.Nome).ToList()),
                PagamentoParcelasComDataExibicao = String.Join(Environment.NewLine, pedido.Parcelas.Select(x => x.DataVencimento.ToString("d") + " - R$ " + Util.FormataDecimal(x.Valor) + $" - {x.Especie.Nome}").ToList()),

                VendedorCodigo = pedido.Vendedor.Codigo?.Trim() ?? "",
                VendedorNome = pedido.Vendedor.Nome?.Trim() ?? "",
                VendedorNomeReduzido = pedido.Vendedor.NomeReduzido?.Trim() ?? "",
                VendedorCNPJ = pedido.Vendedor.CNPJ?.Trim() ?? "",
                VendedorInscEstadual = pedido.Vendedor.InscEstadual?.Trim() ?? "",
                VendedorContato = pedido.Vendedor.Endereco.Contato?.Trim() ?? "",
                VendedorTelefone = pedido.Vendedor.Endereco.TelefonePrincipal?.Trim() ?? "",
                VendedorCelular = pedido.Vendedor.Endereco.TelefoneWhatsApp?.Trim() ?? "",
                VendedorFax = pedido.Vendedor.Endereco.TelefoneOutros?.Trim() ?? "",
                VendedorEMail = pedido.Vendedor.Endereco.EMail?.Trim() ?? "",
                TransportadoraNome = pedido.Transportadora.Nome?.Trim() ?? "",
                TransportadoraCodigo = pedido.Transportadora.Codigo?.Trim() ?? "",
                PesoLiquido = pedido.PesoLiquido,
                PesoBruto = pedido.PesoBruto,
                Volume = pedido.Volume,

                DataPrevEntrega = pedido.DataPrevEntrega,
                DataUltEntrega = pedido.DataPrevEntrega,
                HorarioEntrega = pedido.HorarioEntrega?.Trim() ?? "",
                CIFFOB = pedido.CifFobNome?.Trim() ?? "",
                EnderecoEntrega = pedido.EnderecoEntrega.ToString() ?? "",
                EnderecoEntregaLogradouro = pedido.EnderecoEntrega.Logradouro?.Trim() ?? "",
                EnderecoEntregaNumero = pedido.EnderecoEntrega.Numero,
                EnderecoEntregaComplemento = pedido.EnderecoEntrega.Complemento?.Trim() ?? "",
                EnderecoEntregaBairro = pedido.EnderecoEntrega.Bairro?.Trim() ?? "",
                EnderecoEntregaCidade = pedido.EnderecoEntrega.Cidade?.Trim() ?? "",
                EnderecoEntregaCEP = pedido.EnderecoEntrega.CEP?.Trim() ?? "",
                EnderecoEntregaEstado = pedido.EnderecoEntrega.Estado?.Trim() ?? "",
                EnderecoEntregaPais = pedido.EnderecoEntrega.Pais?.Trim() ?? "",
                EnderecoEntregaContato = pedido.EnderecoEntrega.Contato?.Trim() ?? "",
                EnderecoEntregaContatoTelefone = pedido.EnderecoEntrega.Telefone?.Trim() ?? "",
                EnderecoEntregaContatoEmail = pedido.Agente.Variante.EMail?.Trim() ?? "",

                Valor = pedido.Valor,
                VrMercadoria = pedido.VrMercadoria + pedido.Desconto,
                VrServico = pedido.VrServico,
                Desconto = pedido.Desconto,
                VrDeducoes = pedido.VrDeducoes,
                VrDespesaDentro = pedido.VrDespesaDentro,
                VrDespesaFora = pedido.VrDespesaFora,
                VrFrete = vrFrete,
                IPI = pedido.IPI,
                ICMS = pedido.ICMS,
                ICMR = pedido.ICMR,
                ISS = pedido.ISS,
                PIS = pedido.PIS,
                COFINS = pedido.COFINS,
                II = pedido.II,
            };

            // Every date and tax total comes straight from the order; VrMercadoria and VrFrete are
            // the only amounts derived during the conversion.
            return impressao;
        }
    }
}
