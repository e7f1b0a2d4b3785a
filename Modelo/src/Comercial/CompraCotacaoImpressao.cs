/*
 * Builds the flat data set printed on a purchase quotation sent to one supplier: the issuing
 * branch's details, the supplier's details, the items to price and the commercial terms. The
 * five-argument constructor first copies header fields from the quotation and turns the proposals
 * into print items. It then reads the branch, the contact person and the supplier. Last, it puts
 * neutral placeholders in the payment, carrier, weight and value fields, since none of its inputs
 * supply them. The parameterless constructor instead fills the fields from constants and two
 * default items, giving a populated instance with no source objects.
 */
using Modelo.Cadastro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.Comercial
{
    /// <summary>
    /// Holds only settable properties. Nothing here recalculates or checks them, so a printout sees
    /// whatever the chosen constructor or a caller last assigned.
    /// </summary>
    public class CompraCotacaoImpressao
    {
        #region Emissor 

        public int Numero { get; set; }
        public DateTime DataPedido { get; set; }
        public DateTime DataEncerramento { get; set; }
        public string Observacao { get; set; }

        public string EmissorCodigo { get; set; }     
        public string EmissorNome { get; set; }
        public string EmissorNomeReduzido { get; set; }
        public string EmissorCNPJ { get; set; }
        public string EmissorInscricaoEstadual { get; set; }
        public string EmissorLogradouro { get; set; }
        /// <summary>
        /// EmissorNumero is an int copied from the branch address, while FornecedorNumero is a
        /// string, so formatting code cannot treat the two street numbers alike.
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

        #endregion Emissor

        #region Receptor
               
        public string FornecedorCodigo { get; set; }
        public string FornecedorNome { get; set; }
        public string FornecedorNomeReduzido { get; set; }
        public string FornecedorCNPJ { get; set; }
        public string FornecedorInscricaoEstadual { get; set; }
        public string FornecedorLogradouro { get; set; }
        public string FornecedorNumero { get; set; }
        public string FornecedorComplemento { get; set; }
        public string FornecedorBairro { get; set; }
        public string FornecedorCidade { get; set; }
        /// <summary>
        /// FornecedorPontoReferencia and FornecedorDistrito are assigned by neither constructor, so
        /// they stay null unless a caller sets them.
        /// </summary>
        public string FornecedorPontoReferencia { get; set; }
        public string FornecedorDistrito { get; set; }
        public string FornecedorCEP { get; set; }
        public string FornecedorEstado { get; set; }
        public string FornecedorPais { get; set; }
        public string FornecedorContato { get; set; }
        public string FornecedorContatoTelefone { get; set; }
        public string FornecedorContatoEmail { get; set; }
        public string FornecedorTelefone { get; set; }
        public string FornecedorCelular { get; set; }
        public string FornecedorFax { get; set; }
        public string FornecedorEMail { get; set; }

        #endregion End Receptor

        /// <summary>
        /// The data constructor fills this with items de-duplicated by Codigo; the parameterless
        /// one puts two default-constructed items here.
        /// </summary>
        public List<PedidoItemCotacaoImpressao> Itens { get; set; }

        public string PagamentoCodigo { get; set; }
        public string PagamentoNome { get; set; }
        public int PagamentoNumPrestacoes { get; set; }
        public string TransportadoraNome { get; set; }
        public string TransportadoraCodigo { get; set; }
        public decimal PesoLiquido { get; set; }
        public decimal PesoBruto { get; set; }
        public decimal Volume { get; set; }
        public DateTime DataPrevEntrega { get; set; }
        public string HorarioEntrega { get; set; }
        public string CIFFOB { get; set; }
        public decimal Valor { get; set; }
        public decimal Desconto { get; set; }
        public decimal Impostos { get; set; }
        public decimal DiferencaAliquota { get; set; }
        public decimal Acrescimos { get; set; }
        public decimal Frete { get; set; }

        /// <summary>
        /// Every argument is dereferenced without checks. A null argument, a null Variante on the
        /// branch or a null Endereco on the seller throws NullReferenceException. A null itensCotar
        /// makes Select throw ArgumentNullException. cotacaoCompleta supplies only the header
        /// fields; the items come from itensCotar.
        /// </summary>
        public CompraCotacaoImpressao (CompraCotacao cotacaoCompleta, Vendedor vendedor, Filial filial, CompraCotacaoFornecedor fornecedor, List<CompraProposta> itensCotar)
        {
            this.Numero = cotacaoCompleta.Id;
            this.DataPedido = cotacaoCompleta.DataColeta;
            this.DataEncerramento = cotacaoCompleta.DataEncerramento;
            this.Observacao = cotacaoCompleta.Observacao;

            // Each proposal goes through the explicit conversion to PedidoItemCotacaoImpressao,
            // and Distinct then drops repeats as judged by that type's Equals and GetHashCode.
            List<PedidoItemCotacaoImpressao> itensPedido = itensCotar.Select(x => (PedidoItemCotacaoImpressao)x).Distinct().ToList();

            // DistinctBy keeps the first item for each Codigo in proposal order, so when several
            // proposals cover one product only one line prints. For example, proposals with codes
            // A, B, A give items A, B, carrying the first A's data.
            this.Itens = itensPedido.DistinctBy(x => x.Codigo).ToList();

            //Dados do Emissor
            this.EmissorCodigo = filial.Codigo;
            this.EmissorNome = filial.Nome;
            // The short name takes the full branch name; no separate short name is read.
            this.EmissorNomeReduzido = filial.Nome;
            this.EmissorCNPJ = filial.CNPJ;
            this.EmissorInscricaoEstadual = filial.InscricaoEstadual;
            // The address fields come from filial.Variante, so that object must be loaded before
            // this constructor runs.
            this.EmissorLogradouro = filial.Variante.Logradouro;
            this.EmissorNumero = filial.Variante.Numero;
            this.EmissorComplemento = filial.Variante.Complemento;
            this.EmissorBairro = filial.Variante.Bairro;
            this.EmissorCidade = filial.Variante.Cidade;
            this.EmissorPontoReferencia = filial.Variante.PontoReferencia;
            this.EmissorDistrito = filial.Variante.Distrito;
            this.EmissorCEP = filial.Variante.CEP;
            this.EmissorEstado = filial.Variante.Estado;
            this.EmissorPais = filial.Variante.Pais;
            this.EmissorTelefone = filial.Variante.TelefonePrincipal;
            // The mobile and fax fields both print the branch's WhatsApp number.
            this.EmissorCelular = filial.Variante.TelefoneWhatsApp;
            this.EmissorFax = filial.Variante.TelefoneWhatsApp;
            this.EmissorEMail = filial.Variante.EMail;
            // The issuer contact is the person passed as vendedor. Phone and e-mail come from that
            // person's Endereco, not from the branch's general contacts.
            this.EmissorContato = vendedor.Nome;
            this.EmissorContatoTelefone = vendedor.Endereco.TelefonePrincipal;
            this.EmissorContatoEmail = vendedor.Endereco.EMail;

            //Dados do Receptor
            this.FornecedorCodigo = fornecedor.CodFornecedor;
            this.FornecedorNome = fornecedor.Nome;
            this.FornecedorNomeReduzido = fornecedor.Nome;
            this.FornecedorCNPJ = fornecedor.CNPJ; 
            this.FornecedorInscricaoEstadual = fornecedor.IE;
            // The supplier's Endereco value fills the street line.
            this.FornecedorLogradouro = fornecedor.Endereco;
            this.FornecedorNumero = fornecedor.Numero;
            // This constructor always leaves the supplier complement as an empty string.
            this.FornecedorComplemento = "";
            this.FornecedorBairro = fornecedor.Bairro;
            this.FornecedorCidade = fornecedor.Cidade;
            this.FornecedorCEP = fornecedor.Cep;
            this.FornecedorEstado = fornecedor.Estado;
            this.FornecedorPais = fornecedor.Pais;
            // One supplier phone fills Telefone, Celular, Fax and ContatoTelefone, and one e-mail
            // fills both e-mail fields.
            this.FornecedorTelefone = fornecedor.Telefone;
            this.FornecedorCelular = fornecedor.Telefone;
            this.FornecedorFax = fornecedor.Telefone;
            this.FornecedorEMail = fornecedor.EMail;
            this.FornecedorContato = fornecedor.Contato;
            this.FornecedorContatoTelefone = fornecedor.Telefone;
            this.FornecedorContatoEmail = fornecedor.EMail;

            // Payment is marked as undefined with zero instalments, and carrier, weights, charges
            // and totals start empty or zero, because this constructor has no source for them.
            // Since the setters are public, callers that know these values can set them
            // afterwards.
            this.PagamentoCodigo = "--indefinida";
            this.PagamentoNome = "Nao Definida";
            this.PagamentoNumPrestacoes = 0;
            this.TransportadoraNome = "";
            this.TransportadoraCodigo = "";
            this.PesoLiquido = 0;
            this.PesoBruto = 0;
            this.Volume = 0;
            // The expected delivery date is the moment of construction, time of day included, not
            // a date taken from the quotation.
            this.DataPrevEntrega = DateTime.Now;
            this.HorarioEntrega = "";
            this.CIFFOB = "";
            this.Valor = 0;
            this.Desconto = 0;
            this.Impostos = 0;
            this.DiferencaAliquota = 0;
            this.Acrescimos = 0;
            this.Frete = 0;
        }
        /// <summary>
        /// Fills each field with sample text and numbers. DataEncerramento is not assigned and
        /// keeps DateTime.MinValue, and FornecedorPontoReferencia and FornecedorDistrito stay null.
        /// DataPedido is seven days after the current time, so it changes on every run.
        /// </summary>
        public CompraCotacaoImpressao()
        {

            this.Numero = 999000999;
            this.DataPedido = DateTime.Now.AddDays(7);
            this.Observacao = "Exibição do valor do campo OBSERVACAO.";

            this.EmissorCodigo = "FL010101";
            this.EmissorNome = "Nome da Empresa Emissora LTDA ME SA";
            this.EmissorNomeReduzido = "Nome da empresa";

            this.EmissorCNPJ = "9999999999995";
            this.EmissorInscricaoEstadual = "55555555555";
            this.EmissorLogradouro = "Logradouro Rua Av. da Empresa Emissora";
            this.EmissorNumero = 999999999;
            this.EmissorComplemento = "Complemento do endereço da empresa emissora";
            this.EmissorBairro = "Bairro da Empresa Emissora";
            this.EmissorCidade = "Cidade da Empresa";
            this.EmissorPontoReferencia = "Ponto de referencia do endereço";
            this.EmissorDistrito = "Distrito da Empresa Emissora";
            this.EmissorCEP = "99999999";
            this.EmissorEstado = "MG";
            this.EmissorPais = "Brasil";
            this.EmissorContato = "Nome COMPRADOR";
            this.EmissorContatoTelefone = "3199998888";
            this.EmissorContatoEmail = "contatocontato@empresaemissora.com.br";
            this.EmissorTelefone = "3133335555";
            this.EmissorCelular = "3199998888";
            this.EmissorFax = "3199998888";
            this.EmissorEMail = "contato@emrpesaemissora.com.br";

            this.FornecedorCodigo = "CL010101";
            this.FornecedorNome = "Nome da Empresa FORNECEDORA LTDA ME SA";
            this.FornecedorNomeReduzido = "Nome do FORNECEDORA";
            this.FornecedorCNPJ = "9999999999995";
            this.FornecedorInscricaoEstadual = "55555555555";
            this.FornecedorLogradouro = "Logradouro Rua Av. da Empresa FORNECEDORA";
            this.FornecedorNumero = "342234";
            this.FornecedorComplemento = "Complemento do endereço da empresa FORNECEDORA";
            this.FornecedorBairro = "Bairro da Empresa FORNECEDORA";
            this.FornecedorCidade = "Cidade da Empresa";
            this.FornecedorCEP = "99999999";
            this.FornecedorEstado = "MG";
            this.FornecedorPais = "Brasil";
            this.FornecedorContato = "Nome VENDEDOR";
            this.FornecedorContatoTelefone = "3199998888";
            this.FornecedorContatoEmail = "contatocontato@empresaFORNECEDORA.com.br";
            this.FornecedorTelefone = "3199998888";
            this.FornecedorCelular = "3199998888";
            this.FornecedorFax = "3199998888";
            this.FornecedorEMail = "contatocontato@empresaFORNECEDORA.com.br";

            List<PedidoItemCotacaoImpressao> itens = new List<PedidoItemCotacaoImpressao>();

            // Both items are default-constructed, so they show whatever defaults
            // PedidoItemCotacaoImpressao defines.
            PedidoItemCotacaoImpressao item01 = new PedidoItemCotacaoImpressao();
            PedidoItemCotacaoImpressao item02 = new PedidoItemCotacaoImpressao();
            itens.Add(item01);
            itens.Add(item02);

            this.Itens = itens;


            this.PagamentoCodigo = "AVIS";
            this.PagamentoNome = "A VISTA";
            this.PagamentoNumPrestacoes = 1;
            this.TransportadoraNome = "Empresa Transportadora de Mercadorias LTDA";
            this.TransportadoraCodigo = "ETM";
            this.PesoLiquido = 999;
            this.PesoBruto = 1000;
            this.Volume = 999;
            this.DataPrevEntrega = DateTime.Now;
            this.HorarioEntrega = "Periodo manhã";
            this.CIFFOB = "CIF";
            // These money values are independent constants. The class never sums items or charges,
            // so Valor is not derived from them.
            this.Valor = 11000.60M;
            this.Desconto = 0M;
            this.Impostos = 32.90M;
            this.DiferencaAliquota = 0.00M;
            this.Acrescimos = 399.90M;
            this.Frete = 149.89M;
        }
    }
}
