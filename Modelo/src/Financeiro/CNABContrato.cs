/*
 * Holds one bank collection contract: its branch, bank account, carteira, remittance and
 * boleto-generation settings, plus the static option sets a form can offer for them. Several
 * option sets come in pairs: an object array of Tupla<string,string> with a label and a code for
 * display, and a string array of the same codes for checking. A code added to or removed from one
 * half has to be changed in the other too. Both constructors set the same defaults and differ only
 * in Codigo. The property initializers for the boleto-generation fields run before either
 * constructor body. UsaAPI is derived from BibliotecaEmUso on each read instead of being stored.
 */
using System;using Modelo.Cadastro;using Modelo.Configuracao;using System.Linq;

namespace Modelo.Financeiro;

/// <summary>
/// Mutable property bag with no validation of its own; the *Validos arrays list the codes its
/// properties are expected to hold.
/// </summary>
public class CNABContrato{
 /// <summary>
 /// Built once, when the class is first used, from ACBRBoleto.listaBancosConfigurados as (name,
 /// code) pairs ordered by the tuple's nome. ToArray takes a snapshot, so banks added to that list
 /// later do not appear here. It is typed as object, so callers get it without its element type.
 /// </summary>
 static public object Bancos=ACBRBoleto.listaBancosConfigurados.Select(banco=>new Tupla<string,string>(banco.Nome,banco.Codigo)).OrderBy(x=>x.nome).ToArray();
 /// <summary>
 /// Same source as Bancos but holds only the codes, in the source list's order rather than sorted
 /// by name. It is also a snapshot taken at type initialization.
 /// </summary>
 static public string[] BancosValidos=ACBRBoleto.listaBancosConfigurados.Select(banco=>banco.Codigo).ToArray();
 /// <summary>
 /// Per-bank carteira choices as (label, code) pairs; unlike the Tipos* sets below, these have no
 /// matching string array of valid codes.
 /// </summary>
 static public object CarteirasBanrisul=new[]{new Tupla<string,string>("Carteira 1","1")};
 static public object CarteirasBradesco=new[]{new Tupla<string,string>("Carteira 09","09")};
 static public object CarteirasBrasil=new[]{new Tupla<string,string>("Carteira 17","17")};
 static public object CarteirasCaixa=new[]{new Tupla<string,string>("Carteira SIG14","SIG14")};
 static public object CarteirasItau=new[]{new Tupla<string,string>("Carteira 109","109"),new Tupla<string,string>("Carteira 112","112")};
 static public object CarteirasSafra=new[]{new Tupla<string,string>("Carteira 1","1"),new Tupla<string,string>("Carteira 2","2")};
 static public object CarteirasSantander=new[]{new Tupla<string,string>("Carteira 101","101")};
 /// <summary>
 /// The label shows 1-01 but the stored code is only "1".
 /// </summary>
 static public object CarteirasSicoob=new[]{new Tupla<string,string>("Carteira 1-01","1")};
 /// <summary>
 /// Paired with TiposVariacaoBrasil below: the codes 019, 027 and 035 appear in both, and their
 /// leading zeros survive because they are strings.
 /// </summary>
 static public object VariacaoBrasil=new[]{new Tupla<string,string>("Variação 019","019"),new Tupla<string,string>("Variação 027","027"),new Tupla<string,string>("Variação 035","035")};
 static public string[] TiposVariacaoBrasil=new[]{"019","027","035"};
 static public object VariacaoSantander=new[]{new Tupla<string,string>("Sem Variacao","000"),new Tupla<string,string>("Carteira 101","101")};
 /// <summary>
 /// The single "000" choice, paired with TiposSemVariacao, for banks with no variation.
 /// </summary>
 static public object SemVariacao=new[]{ new Tupla<string,string>("Sem Variacao","000") };
 static public string[] TiposSemVariacao=new[]                {"000"};
 /// <summary>
 /// Codes 1 to 9 as strings; TipoCarteiraPadrao stores the chosen code as a decimal, so its default
 /// 1 corresponds to "1" here.
 /// </summary>
 static public object TiposCarteirasPadrao=new[]{new Tupla<string,string>("Simples","1"),new Tupla<string,string>("Vinculada","2"),new Tupla<string,string>("Caucionada","3"),new Tupla<string,string>("Descontada","4"),new Tupla<string,string>("Vendor","5"),new Tupla<string,string>("Direta","6"),new Tupla<string,string>("Simples Rapida Registro","7"),new Tupla<string,string>("Caucionada Rapida Registro","8"),new Tupla<string,string>("Direta Especial","9") };
 static public string[] TiposCarteirasPadraoValidos=new[]       {"1","2","3","4","5","6","7","8","9"};
 static public object TiposFormasCadastramento =new[]{ new Tupla<string,string>("Com Registro","1"),new Tupla<string,string>("Sem Registro","2"),new Tupla<string,string>("Débito Automático","3") };
 static public string[] TiposFormasCadastramentoValidos=new[]   {"1","2","3"};
 /// <summary>
 /// Code 6 is absent from both this list and TiposImpressaoValidos, so the two stay consistent.
 /// </summary>
 static public object TiposImpressao = new[]{ new Tupla<string,string>("Banco","1"),new Tupla<string,string>("Empresa","2"),new Tupla<string,string>("Banco pré emite, Cliente complementa","3"),new Tupla<string,string>("Banco Reemite","4"),new Tupla<string,string>("Banco Não Reemite","5"),new Tupla<string,string>("Banco Emitente Aberta","7"),new Tupla<string,string>("Banco Emitente AutoEnvelopável","8") };
 static public string[] TiposImpressaoValidos=new[]             {"1","2","3","4","5","7","8"};

 /// <summary>
 /// The constructors default Layoute to "240", the first code here.
 /// </summary>
 static public object Layoutes=new[]{ new Tupla<string,string>("240 Posições","240"),new Tupla<string,string>("400 Posições","400") };
 static public string[] LayoutesValidos=new string[]            {"240","400"};

 public string Codigo {get;set;}
 public string Nome {get;set;}
 public Filial Filial {get;set;}
 /// <summary>
 /// Neither constructor assigns this, so it stays null until set, even though Filial.Codigo is
 /// filled from Comum.CodFilial.
 /// </summary>
 public string CodFilial { get; set; }
 /// <summary>
 /// Holds one of the LayoutesValidos codes, "240" by default.
 /// </summary>
 public string Layoute { get; set; }

 public string CodCarteira {get;set;}
 public string Observacoes {get;set;}

 public string ContratoBanco {get;set;}
 public string CodBanco {get;set;}
 public string Agencia {get;set;}
 public string AgenciaDV {get;set;}
 public string Conta {get;set;}
 public string ContaDV {get;set;}
 public string CarteiraPadrao {get;set;}
 public string VariacaoCarteiraPadrao {get;set;}
 /// <summary>
 /// These three decimal codes correspond to the string codes in TiposCarteirasPadraoValidos,
 /// TiposFormasCadastramentoValidos and TiposImpressaoValidos, and each defaults to 1.
 /// </summary>
 public decimal TipoCarteiraPadrao {get;set;}
 public decimal TipoFormaCadastramento {get;set;}
 public decimal TipoImpressao {get;set;}
 public string CodCliente {get;set;}
 public string CodClienteDV {get;set;}
 public string CodTransmissao {get;set;}
 public decimal PercentualMulta {get;set;}
 public decimal PercentualMora { get; set; }
 public string Instrucao01 { get; set; }
 public string Instrucao02 { get; set; }
 public string Instrucao03 { get; set; }
 public decimal DiasProtesto { get; set; }
 public int NumeroExterno { get; set; }
 public int NumeroRemessa { get; set; }
 public int DiasParaBaixar { get; set; }
 /// <summary>
 /// Recomputed on every read. The comparison is exact and case-sensitive, so the default "boleto",
 /// or a value such as "BoletoPixAPI", yields false.
 /// </summary>
 public bool UsaAPI=>BibliotecaEmUso=="boletoPixAPI" || BibliotecaEmUso=="boletoPadraoAPI";

 // Campos para geração de boleto
 // BibliotecaEmUso : string
 // Padrão "boleto"; os valores "boletoPixAPI" e "boletoPadraoAPI" indicam geração via API
 public string BibliotecaEmUso { get; set; }="boleto";

 // Código identificador do banco na biblioteca ACBr
 public int IDBancoACBR { get; set; }=0;
 
 //  0 - Ambiente de produção, 1 - Ambiente de teste. Só usado para banco que usam api
 public int AmbienteACBR { get; set; } = 0;
 
 // Variações dos modelos de boleto
 // Codigo que identifica o modelo do boleto em utilizar
 public int ModeloBoletoACBR { get; set; }=0;

 // Informações para PIX
 // Identificar o tipo da chave pix (CPF, CNPJ, TELEFONE, APELIDO)
 public int TipoChavePIXACBR { get; set; }=0;
 // Chave pix
 public string ChavePIXACBR { get; set; } = string.Empty;

 // Informações para uso dos dados da API ACBr
 // ClientID da API - ACBr
 public string CliendIDAPIBancoACBR { get; set; }=string.Empty;
 // ClientSecret da API - ACBr
 public string ClientSecretAPIBancoACBR { get; set; }=string.Empty;
 // KeyUser da API - ACBr
 public string KeyUserAPIBancoACBR { get; set; }=string.Empty;
 // Scope da API - ACBr
 public string ScopeAPIBancoACBR { get; set; }="cobrancas.boletos-info cobrancas.boletos-requisicao";
 // Indicador do PIX no boleto- ACBr
 public bool IndicadorPIXACBR { get; set; }=false;
 // Timout para chamada da API - ACBr
 public int TimeoutAPIBancoACBR { get; set; }=30;
 // Versao da API - ACBr
 public string VersaoAPIBancoACBR { get; set; }="0.0";

 /// <summary>
 /// Defaults: a new Filial whose Codigo is read from Comum.CodFilial at construction time, layout
 /// 240, bank "001", both carteira fields from Generico.Carteira, all three type codes 1, empty
 /// text fields, and zero counters and percentages.
 /// </summary>
 public CNABContrato() { Filial=new Modelo.Cadastro.Filial();Filial.Codigo=Comum.CodFilial;Codigo="";Nome="";Layoute="240";CodBanco="001";CodCarteira=Modelo.Cadastro.Generico.Carteira;ContratoBanco="";Observacoes="";Agencia="";AgenciaDV="";Conta="";ContaDV="";CarteiraPadrao=Modelo.Cadastro.Generico.Carteira;VariacaoCarteiraPadrao="";TipoCarteiraPadrao=1;TipoFormaCadastramento=1;TipoImpressao=1;CodCliente="";CodClienteDV="";CodTransmissao="";PercentualMulta=0;PercentualMora=0;Instrucao01="";Instrucao02="";Instrucao03="";DiasProtesto=0;NumeroExterno=0;NumeroRemessa=0;DiasParaBaixar=0; }
 /// <summary>
 /// Same defaults as the parameterless constructor except that Codigo takes codigoContrato, so a
 /// change to the defaults has to be made in both.
 /// </summary>
 public CNABContrato(string codigoContrato) { Filial=new Modelo.Cadastro.Filial();Filial.Codigo=Comum.CodFilial;Codigo=codigoContrato;Nome="";Layoute="240";CodBanco="001";CodCarteira=Modelo.Cadastro.Generico.Carteira;ContratoBanco="";Observacoes="";Agencia="";AgenciaDV="";Conta="";ContaDV="";CarteiraPadrao=Modelo.Cadastro.Generico.Carteira;VariacaoCarteiraPadrao="";TipoCarteiraPadrao=1;TipoFormaCadastramento=1;TipoImpressao=1;CodCliente="";CodClienteDV="";CodTransmissao="";PercentualMulta=0;PercentualMora=0;Instrucao01="";Instrucao02="";Instrucao03="";DiasProtesto=0;NumeroExterno=0;NumeroRemessa=0;DiasParaBaixar=0; }
}
