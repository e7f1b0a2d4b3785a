/*
 * Checks the fields of a CliFor record and of its addresses, contacts and notes, and keeps the
 * record's purchase and credit figures up to date. Every Consistir method starts from an empty
 * string and returns it unchanged when the value passes. Otherwise it returns a Portuguese message
 * that names the field, repeats the value and ends with Environment.NewLine, so a caller can join
 * the results of many checks into one report. Checks go through Util helpers, where any non-empty
 * reply means rejection, through regular expressions, or through Existe lookups on other DAL
 * classes. The second region adjusts purchase counters from an MV, fills credit-analysis fields
 * from one SQL query plus a balance lookup, and reads the codes used to move between records.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo._Util;
using Modelo.Configuracao;

namespace Persistencia.Cadastro {
    public partial class CliforDAL : Base.PersistenciaBase<CliFor>	{
		#region metodos auxiliares
        /// <summary>
        /// This check, like ConsistirVendedor, ConsistirCarteira, ConsistirPerfil,
        /// ConsistirCodigoMunicipio and ConsistirRota, passes x to another DAL's Existe without
        /// trimming it. That lookup alone decides how blanks and padding are treated.
        /// </summary>
        public static string ConsistirCategoriaCredito(string x) { 
            string m = "";
            if (!CatCreditoDAL.Existe(x)) m = "Categoria de Crédito inválida. "+x+Environment.NewLine;
            return m; 
        }
        public static string ConsistirVendedor(string x) {
            string m = "";
            if (!VendedorDAL.Existe(x)) m = "Vendedor inválido. "+x+Environment.NewLine;
            return m; 
        }
        /// <summary>
        /// The list is checked only as text through ConsistirAlfaBranco with 512. The vendor codes
        /// inside it are not looked up in VendedorDAL, unlike ConsistirVendedor.
        /// </summary>
        public static string ConsistirVendedorLista(string x) {
            string m = "";
            if (Util.ConsistirAlfaBranco(x,512)!="") m = "Lista de vendedores inválida. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirCarteira(string x) { 
            string m = "";
            if (!CarteiraDAL.Existe(x)) m = "Carteira inválida. "+x+Environment.NewLine;
            return m; 
        }
        /// <summary>
        /// A record may name itself as its own centralizadora. Both sides are trimmed before
        /// comparing, so "001 " against "001" counts as the same code and skips the lookup. Any
        /// other value must be found by this class's Existe, and it is passed trimmed.
        /// </summary>
        public static string ConsistirCentralizadora(string codigo, string centralizadora) {
            string m = "";
            if (!codigo.Trim().Equals(centralizadora.Trim())) {
                if (!Existe(centralizadora.Trim())) m = "Centralizadora inválida. " + centralizadora + Environment.NewLine;
            }
            return m;
        }
        /// <summary>
        /// The numeric checks pass x and three fixed arguments to Util.ConsistirNum. Any non-empty
        /// reply is a rejection, and the reply text is thrown away in favour of this field's own
        /// message.
        /// </summary>
        public static string ConsistirRenda(string x) {
            string m = "";
            if (Util.ConsistirNum(x,2,0,999999999)!="") m = "Renda inválida. "+x+Environment.NewLine;
            return m; 
        }
        public static string ConsistirCompras(string x) {
            string m = "";
            if (Util.ConsistirNum(x,0,0,999999)!="") m = "Número de compras inválido. "+x+Environment.NewLine;
            return m; 
        }
        public static string ConsistirDiasAtraso(string x) {
            string m = "";
            if (Util.ConsistirNum(x,0,0,999999)!="") m = "Dias de atraso inválido. "+x+Environment.NewLine;
            return m; 
        }
        /// <summary>
        /// Validation runs in two stages. First the one-argument Util.ConsistirData must accept x,
        /// or the method returns at once, so DateTime.Parse below only sees strings that passed.
        /// Then the date goes through the tolerance overload with 360*40 = 14400 and 30*24 = 720,
        /// which gives the "Fora do intervalo de tolerância" message.
        /// </summary>
        public static string ConsistirUltimaCompra(string x) {
            string m = "";
            if (!Util.ConsistirData(x).Equals("") ) {
                m = "Data de última compra inválida. "+x+Environment.NewLine; return m;
            }else{
                // A value that parses to exactly 1 January 1900 skips the tolerance check and is
                // accepted. Any other date that passed the first stage must also pass the
                // tolerance call. DateTime.Parse reads x using the current culture.
                if(DateTime.Compare(new DateTime(1900,01,01),DateTime.Parse(x))!=0){
                    if(Util.ConsistirData(x,360*40,30*24)!=""){
                        m = "Data de última compra inválida - Fora do intervalo de tolerância. "+x+Environment.NewLine;
                    }
                }    
            }
            return m; 
        }
        public static string ConsistirMorAtraso(string x) {
            string m = "";
            if (Util.ConsistirNum(x,0,0,999999)!="") m = "Maior atraso inválido. "+x+Environment.NewLine;
            return m; 
        }
        /// <summary>
        /// ConsistirFaixa checks x against the allowed values in CliFor.Pessoas. Status, Sexo,
        /// TipoContribuinte and Essencia follow the same pattern with their own CliFor lists.
        /// </summary>
        public static string ConsistirPessoa(string x) {
            string m = "";
            if (!Util.ConsistirFaixa(x,CliFor.Pessoas).Equals("")) m = "Pessoa inválida. "+x+Environment.NewLine;
            return m; 
        }
        public static string ConsistirStatus(string x) {
            string m = "";
            if (!Util.ConsistirFaixa(x,CliFor.Statuss).Equals("")) m = "Status inválido. "+x+Environment.NewLine;
            return m; 
        }
        public static string ConsistirPerfil(string x) {
            string m = "";
            if (!CliforPerfilDAL.Existe(x)) m = "Perfil inválido."+x+Environment.NewLine;
            return m; 
        }
        public static string ConsistirSexo(string x) {
            string m = "";
            if (!Util.ConsistirFaixa(x,CliFor.Sexos).Equals("")) m = "Sexo inválido. "+x+Environment.NewLine;
            return m; 
        }
        public static string ConsistirContato(string x) {
            string m = "";
            if (Util.ConsistirAlfaBranco(x,512)!="") m = "Contato inválido. "+x+Environment.NewLine;
            return m; 
        }
        /// <summary>
        /// The main phone is checked with ConsistirAlfa, not the ConsistirAlfaBranco used for the
        /// WhatsApp number. When x is not blank, the first element taken by ObtemPrimeiroElemento
        /// is passed through ExtrairNumeros, and the result must be 6 to 14 characters long. For
        /// example, "12345" (5) is rejected and "1133334444" (10) passes.
        /// </summary>
        public static string ConsistirTelefonePrincipal(string x) {
            string m="";
            if ( Util.ConsistirAlfa(x,14) != "" ) m = "Telefone principal inválido. "+x+Environment.NewLine;
            if (x.Trim()!="") {
                string n = Util.ExtrairNumeros(Util.ObtemPrimeiroElemento(x));
                // This assignment replaces any message from the first check. When both checks
                // fail, only the digit-count message is returned.
                if (n.Length<6 || n.Length>14) m = "O telefone principal está inválido. (Qte Números: 6 - 14) " + x + Environment.NewLine;
            }
            return m; 
        }
        /// <summary>
        /// The WhatsApp number follows the same 6-to-14 rule, but only when x is not blank. A blank
        /// value skips the digit count and is left to ConsistirAlfaBranco alone.
        /// </summary>
        public static string ConsistirTelefoneWhatsApp(string x) {
            string m="";
            if ( Util.ConsistirAlfaBranco(x,14) != "" ) m = "Telefone WhatsApp inválido. "+x+Environment.NewLine;
            if (x.Trim()!="") {
                string n = Util.ExtrairNumeros(Util.ObtemPrimeiroElemento(x));
                if (n.Length<6 || n.Length>14) m = "O telefone para WhatsApp está inválido. (Qte Números: 6 - 14) " + x + Environment.NewLine;
            }
            return m; 
        }
        /// <summary>
        /// The other phone, cell and fax fields, here and in the contact section, get only the
        /// ConsistirAlfaBranco check. They have no digit-count rule.
        /// </summary>
        public static string ConsistirTelefoneOutros(string x) {
            string m="";
            if ( Util.ConsistirAlfaBranco(x,48) != "" ) m = "Telefone Outros inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirCelular(string x) {
            string m="";
            if ( Util.ConsistirAlfaBranco(x,48) != "" ) m = "Celular inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirFax(string x) {
            string m="";
            if ( Util.ConsistirAlfaBranco(x,48) != "" ) m = "Fax inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirCodContabil(string x) {
            string m="";
            if ( Util.ConsistirAlfaBranco(x,16) != "" ) m = "Código Contábil inválido. "+x+Environment.NewLine;
            return m;
        }
        /// <summary>
        /// ConsistirSN decides which flag values are allowed. This wrapper and the ISS one only
        /// replace its reply with a field-specific message.
        /// </summary>
        public static string ConsistirFlagDeducaoPISCOFINS(string x) {
            string m = "";
            if ( !Util.ConsistirSN(x).Equals("") ) m = "Flag dedução PIS COFINS inválido. "+x+Environment.NewLine; 
            return m;
        }
        public static string ConsistirFlagDeducaoISS(string x) {
            string m = "";
            if ( !Util.ConsistirSN(x).Equals("") ) m = "Flag dedução ISS inválido. "+x+Environment.NewLine; 
            return m; 
        }
        /// <summary>
        /// The format check runs only when the length/text check passed and the trimmed value is
        /// not blank. A blank e-mail is therefore accepted, and a value that fails the first check
        /// gets only the first message.
        /// </summary>
        public static string ConsistirEMail(string x) {
            string m = "";
            if ( Util.ConsistirAlfaBranco(x,512) != "" ) m = "EMail inválido. "+x+Environment.NewLine;
            else {
                if (!x.Trim().Equals("")) {
                    if (!Regex.IsMatch(x.Trim(),
                                "\\w+([-+.']\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*"))
                    {
                        m = "EMail com formato inválido. " + x + Environment.NewLine;
                   }
                }
            }
            return m;
        }
        /// <summary>
        /// The NFe and financial e-mail checks repeat the same rules and the same pattern as
        /// ConsistirEMail. Any change to the accepted format has to be made in all three methods.
        /// </summary>
        public static string ConsistirEMailNFe(string x) {
            string m = "";
            if ( Util.ConsistirAlfaBranco(x,512) != "" ) m = "EMail NFe inválido. "+x+Environment.NewLine;
            else {
                if (!x.Trim().Equals("")) {
                    if (!Regex.IsMatch(x.Trim(),
                                "\\w+([-+.']\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*"))
                    {
                        m = "EMail de NFe com formato inválido. " + x + Environment.NewLine;
                   }
                }
            }
            return m;
        }
        public static string ConsistirEMailFinanceiro(string x) {
            string m = "";
            if ( Util.ConsistirAlfaBranco(x,512) != "" ) m = "EMail Financeiro inválido. "+x+Environment.NewLine;
            else {
                if (!x.Trim().Equals("")) {
                    if (!Regex.IsMatch(x.Trim(),
                                "\\w+([-+.']\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*"))
                    {
                        m = "EMail do financeiro com formato inválido. " + x + Environment.NewLine;
                   }
                }
            }
            return m;
        }
        /// <summary>
        /// This uses the same tolerance arguments, 14400 and 720, as the second stage of
        /// ConsistirUltimaCompra. There is no 1900 exemption and no separate basic check.
        /// </summary>
        public static string ConsistirData(string x) {
            string m="";
            if ( Util.ConsistirData(x,360*40,30*24) != "" ) m = "Data inválida. "+x+Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The birth/foundation date and the inclusion date below both pass 400000 and 1 to
        /// Util.ConsistirData, not the 14400 and 720 used by the other date checks.
        /// </summary>
        public static string ConsistirDataNascimento(string x) {
            string m="";
            if ( Util.ConsistirData(x,400000,1)!="") m = "Data de nascimento ou fundação inválida. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirDataInclusao(string x) {
            string m="";
            if ( Util.ConsistirData(x,400000,1)!="") m = "Data de inclusão inválida. "+x+Environment.NewLine;
            return m;
        }
        /// <summary>
        /// XComissao, XCusto and Qualidade pass 4, 0 and 9999 to Util.ConsistirNum. The percentage
        /// checks further down pass 4, 0 and 100 instead.
        /// </summary>
        public static string ConsistirXComissao(string x) {
            string m = "";
            if ( Util.ConsistirNum(x,4,0,9999)!="") m = "XComissão inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirTexto(string x) {
            string m = "";
            if ( Util.ConsistirAlfaBranco(x,1800)!="") m = "Texto inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirArquivo(string x) {
            string m = "";
            if ( Util.ConsistirAlfaBranco(x,360)!="") m = "Arquivo inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirFiliacao(string x) {
            string m = "";
            if ( Util.ConsistirAlfaBranco(x,100)!="") m = "Filiação inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirFicha(string x) {
            string m = "";
            if ( Util.ConsistirAlfaBranco(x,8000)!="") m = "Ficha inválida. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirXCusto(string x) {
            string m = "";
            if ( Util.ConsistirNum(x,4,0,9999)!="") m = "XCusto inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirPontoReferencia(string x) {
            string m = "";
            if ( Util.ConsistirAlfaBranco(x,60)!="") m = "Ponto de Referência inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirDistrito(string x) {
            string m = "";
            if ( Util.ConsistirAlfaBranco(x,60)!="") m = "Distrito inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirHorarioEntrega(string x) {
            string m = "";
            if ( Util.ConsistirAlfaBranco(x,60)!="") m = "Horário de Entrega inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirCodigoMunicipio(string x) {
            string m = "";
            if (!MunicipioDAL.Existe(x)) m = "Código de Município inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirRota(string x) {
            string m = "";
            if (!Comercial.RotaDAL.Existe(x)) m = "Rota inválida. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirInscMunicipal(string x) {
            string m = "";
            if (Util.ConsistirAlfaBranco(x,14) != "") m = "Inscrição municipal inválida. "+x+Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The allowed values are written inline as "S|N" rather than taken from a CliFor list, and
        /// the check does not go through Util.ConsistirSN.
        /// </summary>
        public static string ConsistirHabilitacaoSituacao(string x) {
            string m = "";
            if ( !Util.ConsistirFaixa(x,"S|N").Equals("")) m = "Situação da Habilitação inválida. "+x+Environment.NewLine;
            return m;
        }
        /// <summary>
        /// This follows the same two-stage rule as ConsistirUltimaCompra. A basic date check comes
        /// first, then the tolerance check with 14400 and 720 for every date except 1 January 1900.
        /// </summary>
        public static string ConsistirHabilitacaoData(string x) {
            string m = "";
            if (!Util.ConsistirData(x).Equals("") ) {
                m = "Data de habilitacao inválida. "+x+Environment.NewLine; return m;
            }else{
                if(DateTime.Compare(new DateTime(1900,01,01),DateTime.Parse(x))!=0){
                    if(Util.ConsistirData(x,360*40,30*24)!=""){
                        m = "Data de habilitacao inválida - Fora do intervalo de tolerância. "+x+Environment.NewLine;
                    }
                }
            }
            return m;
        }
        public static string ConsistirHabilitacaoCodigo(string x) {
            string m = "";
            if (Util.ConsistirAlfaBranco(x,30) != "") m = "Código de Habilitação inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirTipoContribuinte(string x) {
            string m = "";
            if ( !Util.ConsistirFaixa(x,CliFor.TiposContribuintes).Equals("")) m = "Tipo de contribuinte inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirQualidade(string x) {
            string m = "";
            if (Util.ConsistirNum(x,4,0,9999) != "" ) m = "Qualidade inválida. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirEssencia(string x) {
            string m = "";
            if (!Util.ConsistirFaixa(x,CliFor.Essencias).Equals("")) m = "Essência inválida. "+x+Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The discount check and the five reduction-base checks below (ISS, PIS, COFINS, CSLL,
        /// PCC) all use the same arguments, 4, 0 and 100, and differ only in their messages.
        /// </summary>
        public static string ConsistirDescIncondicional(string x) {
            string m = "";
            if (Util.ConsistirNum(x,4,0,100)!="") m = "Perc de desconto incondional inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirPercRedBaseISS(string x) {
            string m = "";
            if (Util.ConsistirNum(x,4,0,100)!="") m = "Perc de redução da base de cálculo de ISS inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirPercRedBasePIS(string x) {
            string m = "";
            if (Util.ConsistirNum(x,4,0,100)!="") m = "Perc de redução da base de cálculo de PIS inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirPercRedBaseCOFINS(string x) {
            string m = "";
            if (Util.ConsistirNum(x,4,0,100)!="") m = "Perc de redução da base de cálculo de COFINS inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirPercRedBaseCSLL(string x) {
            string m = "";
            if (Util.ConsistirNum(x,4,0,100)!="")m = "Perc de redução da base de cálculo de CSLL inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirPercRedBasePCC(string x) {
            string m = "";
            if (Util.ConsistirNum(x,4,0,100)!="") m = "Perc de redução da base de cálculo de PCC inválido. "+x+Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The trimmed code must consist of 1 to 16 characters drawn only from 0–9 and uppercase
        /// A–Z. For example, "AB12" passes, while "ab12", "A B", an empty string or a 17-character
        /// code are rejected. ConsistirContatoCodigo uses the identical pattern.
        /// </summary>
        public static string ConsistirEnderecoCodigo(string x) {
            string m = "";
            if (!Regex.IsMatch(x.Trim(),
                               "(^[0-9A-Z]{1,16}$)"))
            { m = "Código do endereço inválido. "+x+Environment.NewLine; }
            return m;
        }
        public static string ConsistirEnderecoNome(string x) {
            string m = "";
            if (Util.ConsistirAlfa(x,60)!="")m = "Nome do endereço inválido. "+x+Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The address type must exist in CliforSecundarioTipoDAL. The message calls it a variant
        /// type.
        /// </summary>
        public static string ConsistirEnderecoTipo(string x) {
            string m = "";
            if ( !CliforSecundarioTipoDAL.Existe(x)) m = "Tipo de variante inválido. "+x+Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The "classe" of an address is checked against Endereco.Tipos, not against a CliFor list.
        /// </summary>
        public static string ConsistirEnderecoClasse(string x) {
            string m = "";
            if ( Util.ConsistirFaixa(x,Endereco.Tipos)!="") m = "Classe de endereço inválida. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirEnderecoCEP(string x) {
            string m = "";
            if ( Util.ConsistirAlfaBranco(x,10)!="")m = "CEP de endereços inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirEnderecoDistrito(string x) {
            string m = "";
            if ( Util.ConsistirAlfaBranco(x,60)!="") m = "Distrito do endereço inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirEnderecoPontoReferencia(string x) {
            string m="";
            if ( Util.ConsistirAlfaBranco(x,60) != "") m = "Ponto de referência do endereço inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirEnderecoHorarioEntrega(string x) {
            string m="";
            if ( Util.ConsistirAlfaBranco(x,60) != "") m = "Horário de entrega do endereço inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirEnderecoCNPJ(string x) {
            string m="";
            if ( Util.ConsistirAlfaBranco(x,14) != "") m = "CNPJ do endereço inválido. "+x+Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The address's municipality code is checked only as text with 7. It is not looked up in
        /// MunicipioDAL, as ConsistirCodigoMunicipio does for the main record.
        /// </summary>
        public static string ConsistirEnderecoCodigoMunicipio(string x) {
            string m="";
            if ( Util.ConsistirAlfaBranco(x,7) != "") m = "Código do municipio do endereço inválido. "+x+Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The secondary e-mail gets only the ConsistirAlfaBranco check with 240, with no format
        /// pattern, unlike the three main e-mail checks.
        /// </summary>
        public static string ConsistirEMailEndereco(string x) {
            string m = "";
            if ( Util.ConsistirAlfaBranco(x,240)!="") m = "EMail do secundário inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirFichaEndereco(string x) {
            string m = "";
            if ( Util.ConsistirAlfaBranco(x,8000)!="") m = "Ficha do secundário inválida. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirAnotacaoNumero(string x) {
            string m = "";
            if ( Util.ConsistirNum(x,0,0,9999999)!="") m = "Número de anotação inválido. "+x+Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The note date passes 14000 and 10000 to Util.ConsistirData, a pair used by no other date
        /// check in this class.
        /// </summary>
        public static string ConsistirAnotacaoData(string x) {
            string m = "";
            if ( Util.ConsistirData(x,14000,10000)!="") m = "Data da anotação inválida. "+x+Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The note text uses ConsistirAlfa, as do EnderecoNome and ContatoNome, where most other
        /// free-text fields use ConsistirAlfaBranco.
        /// </summary>
        public static string ConsistirAnotacaoObservacao(string x) {
            string m = "";
            if ( Util.ConsistirAlfa(x,6000)!="") m = "Observação de anotação inválida. "+x+Environment.NewLine;
            return m;
        }

        public static string ConsistirContatoCodigo(string x) {
            string m = "";
            if (!Regex.IsMatch(x.Trim(),
                              "(^[0-9A-Z]{1,16}$)"))
            { m = "Código do contato inválido. "+x+Environment.NewLine; }
            return m;
        }
        public static string ConsistirContatoNome(string x) {
            string m = "";
            if (Util.ConsistirAlfa(x,40)!="") m = "Nome do contato inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirContatoSetor(string x) {
            string m = "";
            if (Util.ConsistirAlfaBranco(x,512)!="") m = "Setor do contato inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirContatoCargo(string x) {
            string m = "";
            if (Util.ConsistirAlfaBranco(x,40)!="") m = "Cargo do contato inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirContatoTelefone(string x) {
            string m="";
            if ( Util.ConsistirAlfaBranco(x,48) != "" ) m = "Telefone do contato inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirContatoCelular(string x) {
            string m="";
            if ( Util.ConsistirAlfaBranco(x,40) != "" ) m = "Celular do contato inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirContatoFax(string x) {
            string m="";
            if ( Util.ConsistirAlfaBranco(x,40) != "" ) m = "Fax do contato inválido. "+x+Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The contact e-mail is checked only by length/text through ConsistirAlfaBranco, with no
        /// format pattern.
        /// </summary>
        public static string ConsistirContatoEMail(string x) {
            string m="";
            if ( Util.ConsistirAlfaBranco(x,512) != "" ) m = "EMail do contato inválido. "+x+Environment.NewLine;
            return m;
        }
        public static string ConsistirContatoTexto(string x) {
            string m = "";
            if (Util.ConsistirAlfaBranco(x,250)!="") m = "Texto do contato inválido. "+x+Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The contact type is looked up through CliforContatoTipoDAL.VerSeExiste, not through an
        /// Existe method like the other lookups.
        /// </summary>
        public static string ConsistirContatoTipo(string x) {
            string m = "";
            if ( !CliforContatoTipoDAL.VerSeExiste(x)) m = "Tipo do contato inválido. " + x + Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The contact date gets the tolerance check with 14400 and 720 directly. There is no basic
        /// first stage and no 1900 exemption.
        /// </summary>
        public static string ConsistirContatoData(string x) {
            string m = "";
            if (Util.ConsistirData(x,360*40,30*24)!="") m = "Data do contato inválida. "+x+Environment.NewLine;
            return m;
        }
        #endregion
        #region metodos genericos
        /// <summary>
        /// Keeps a CliFor's purchase count and last-purchase date in step with an MV. The current
        /// record is read by code, adjusted, and written back through the caller's command. Every
        /// failure, including one from Ler or Alterar, is rethrown with a prefix followed by only
        /// the original message text.
        /// </summary>
        public static void Atualizar(MV mvx, SqlCommand command) {
            try {
                // MVs with TipoNota "R" never touch the record.
                if (mvx.TipoNota.Equals("R")) return;
                CliFor clifor = new CliFor();
                clifor.Codigo = mvx.Agente.Codigo;
                // If Ler returns a message, the method returns silently and nothing is changed or
                // reported.
                string msg = Ler(clifor); if(!msg.Equals("")) return;
                // Only the facts "SAI" and "ENT" cause a write. Any other fact leaves the record
                // untouched.
                if (mvx.Fato.Equals("SAI") || mvx.Fato.Equals("ENT")) {
                    // An inclusion sets UltimaCompra to the emission date and adds one purchase.
                    // For example, Compras 5 becomes 6.
                    if (mvx.Crud.Equals("INCL")) {
                        clifor.UltimaCompra = mvx.DataEmissao;
                        clifor.Compras = clifor.Compras + 1;
                    }
                    // An exclusion or cancellation takes one purchase away, for example 5 becomes
                    // 4, and leaves UltimaCompra unchanged.
                    if (mvx.Crud.Equals("EXCL") || mvx.Crud.Equals("CANC")) {
                        clifor.Compras = clifor.Compras - 1;
                    }
                    // Alterar runs for every SAI or ENT fact, including Crud values other than
                    // INCL, EXCL or CANC. In those cases the record is written back with the
                    // values Ler returned.
                    Alterar(clifor,command);
                }
            } catch (Exception x) {
                throw new Exception("CliforDAL - Falha na atualização de clifor pela nota. \n" + x.Message);
            }
        }

		/// <summary>
		/// Opens its own connection from RegraNegocio.Conexao and delegates to the overload that
		/// takes a command. Results arrive in clifor's fields. The returned string is the one the
		/// overload produces, which stays empty whenever no exception is thrown.
		/// </summary>
		public static string AnaliseCredito(CliFor clifor) {
            string msg="";
            using(SqlConnection oConn = new SqlConnection(RegraNegocio.Conexao)) {
                oConn.Open(); SqlCommand command = oConn.CreateCommand(); command.Connection = oConn;
                try {
                    msg = AnaliseCredito(clifor,command);
                } catch (Exception x) {
                    throw new Exception("CliforDAL - Falha na leitura para análise de crédito de clifor. \n"+x.Message);
                }
                return msg;
            }
        }
        /// <summary>
        /// Fills clifor's credit fields from a single-row query plus a balance lookup, using the
        /// caller's command. Errors are rethrown with the class prefix, so when called through the
        /// other overload the prefix appears twice in the message.
        /// </summary>
        public static string AnaliseCredito(CliFor clifor, SqlCommand command) {
			string msg="";
            try {
				// Each column is a scalar subquery, and ReadUncommitted hints let the reads
				// proceed without waiting on locks. Atraso is the number of days from the earliest
				// due date of open ('A') receivable ('R') accounts to now, and it is 0 when there
				// are none because of the getdate() fallback. For example, if that due date is 10
				// days ago, Atraso is 10. Debt sums count only accounts with a matching Especies
				// row, and DebitoAtraso adds "due before now". PedidosAbertos sums parcels of
				// released, open 'N'/'SAI' orders whose parcel due date is later than the order
				// date.
				string sql = 
"  select \r\n"+
"  (select datediff(day, (select coalesce(min(Contas.DataVencimento), getdate()) \r\n"+
"                           from Contas (ReadUncommitted)  \r\n"+
"                          where Contas.Clifor = @Clifor \r\n"+
"                            and Contas.Situacao = 'A' \r\n"+
"                            and Contas.Essencia = 'R' \r\n" + 
"  \t\t\t\t\t ), getdate()) \r\n"+
"  ) as Atraso, \r\n"+
"  (select coalesce(min(Contas.DataVencimento), getdate()) \r\n"+
"     from Contas (ReadUncommitted) \r\n"+ 
"  where Contas.Clifor = @Clifor \r\n"+
"    and Contas.Situacao = 'A' \r\n"+
"    and Contas.Essencia = 'R'\r\n"+
"  ) as PrimeiraData, \r\n"+
"  (select coalesce(sum(Contas.Valor), 0)   \r\n"+
"     from Contas (ReadUncommitted), Especies (ReadUncommitted)  \r\n"+
"    where Contas.Clifor = @Clifor \r\n"+
"      and Contas.Situacao = 'A' \r\n"+
"      and Contas.Essencia = 'R'\r\n"+
"      and Especies.Codigo = Contas.Especie \r\n"+
"  ) as DebitoAberto, \r\n"+
"  (select coalesce(sum(Contas.Valor), 0)   \r\n"+
"     from Contas (ReadUncommitted), Especies (ReadUncommitted)  \r\n"+
"    where Contas.Clifor = @Clifor \r\n"+
"      and Contas.Situacao = 'A' \r\n"+
"      and Contas.Essencia = 'R'\r\n"+
"      and Contas.DataVencimento < getdate() \r\n"+
"      and Especies.Codigo = Contas.Especie \r\n"+
"  ) as DebitoAtraso, \r\n" +
"  ( select top 1 coalesce(CatCredito.Limite, 0)  \r\n"+
"               from Clifor (ReadUncommitted), CatCredito (ReadUncommitted)  \r\n"+
"              where Clifor.Codigo = @Clifor  \r\n"+
"                and CatCredito.Codigo = Clifor.CatCredito \r\n"+
"  ) as Limite,  \r\n"+
"  ( select top 1 coalesce(CatCredito.AtrasoMaximo, 0)  \r\n"+
"      from Clifor (ReadUncommitted), CatCredito (ReadUncommitted)  \r\n"+
"     where Clifor.Codigo = @Clifor  \r\n"+
"       and CatCredito.Codigo = Clifor.CatCredito \r\n"+
"  ) as AtrasoMaximo,\r\n"+
"  ( select top 1 coalesce(CatCredito.AtrasoPendente, 0)  \r\n"+
"      from Clifor (ReadUncommitted), CatCredito (ReadUncommitted)  \r\n"+
"     where Clifor.Codigo = @Clifor  \r\n"+
"       and CatCredito.Codigo = Clifor.CatCredito \r\n"+
"  ) as AtrasoPendente,\r\n"+
"  (select coalesce(sum(PedidosParcelas.Valor), 0)   \r\n"+
"     from Pedidos (ReadUncommitted), PedidosParcelas (ReadUncommitted), PedidosClifor (ReadUncommitted)  \r\n"+
"    where PedidosClifor.Clifor = @Clifor \r\n"+
"      and Pedidos.Numero = PedidosClifor.Pedido\r\n"+
"      and Pedidos.Tipo = 'N' \r\n"+
"      and Pedidos.Status = 'A'\r\n"+
"      and Pedidos.Fato = 'SAI' \r\n"+
"      and Pedidos.Liberacao = 'S'\r\n"+
"      and PedidosParcelas.Pedido = Pedidos.Numero\r\n"+
"      and PedidosParcelas.DataVenc > Pedidos.Data\r\n"+
"  ) as PedidosAbertos \r\n";
                command.CommandText = sql;
                // The command may come from a caller that used it before, so old parameters are
                // cleared to avoid a duplicate or stale @Clifor.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Clifor", clifor.Codigo));
                using (SqlDataReader reader = command.ExecuteReader()) {
                    while(reader.Read()) {
                        // Each value goes through ToString and Parse, so int and decimal parsing
                        // use the current culture's format rules.
                        clifor.Atraso=int.Parse(reader["Atraso"].ToString());
                        clifor.AtrasoMaximo=int.Parse(reader["AtrasoMaximo"].ToString());
                        clifor.AtrasoPendente=int.Parse(reader["AtrasoPendente"].ToString());
                        clifor.Debito=decimal.Parse(reader["DebitoAberto"].ToString());                        
                        clifor.DebitoAtraso=decimal.Parse(reader["DebitoAtraso"].ToString());
                        clifor.LimiteCredito=decimal.Parse(reader["Limite"].ToString());
                        clifor.VrPedidosAbertos=decimal.Parse(reader["PedidosAbertos"].ToString());
                    }
                }
				// The balance lookup reuses the same command, so it runs only after the using
				// block has closed the reader.
				clifor.Adiantamento=Financeiro.ContaCorrenteDAL.GetSaldo(clifor.Codigo,command);
            }catch(Exception x) {
                throw new Exception("CliforDAL - Falha na leitura para análise de crédito de clifor. \n"+x.Message);
            }
            return msg;
        }


		/// <summary>
		/// Returns three codes. Index 0 is the highest Clifor code, or an empty string when the
		/// table is empty. Index 1 is the code in the Logg row with the highest Numero among Clifor
		/// inclusions. Index 2 is the first code greater than the given one. Indexes 1 and 2 stay
		/// null when their query returns no row.
		/// </summary>
		public static string[] GetProximo (string codigo) {
			string[] msg = new string[3];
            string sql = "";
            using(SqlConnection oConn = new SqlConnection(RegraNegocio.Conexao)) {
                oConn.Open(); SqlCommand command = oConn.CreateCommand(); command.Connection = oConn;
                try {
                    sql=" select coalesce(max(Clifor.Codigo), '') as Codigo from Clifor (ReadUncommitted) ";
                    command.CommandText=sql;
                    using (SqlDataReader reader = command.ExecuteReader()) {
                        while(reader.Read()) {
                            msg[0]=reader["Codigo"].ToString();
                        }
                    }
                    // The inner subquery finds the largest Logg.Numero for Clifor inclusions, and
                    // the outer query returns that row's Codigo, which is the most recently logged
                    // inclusion.
                    sql=" select Logg.Codigo \r\n"+
"   from Logg  (ReadUncommitted)\r\n"+ 
"  where Logg.Numero in \r\n"+
"    (select max(Logg.Numero) \r\n"+   
"       from Logg \r\n"+
"      where Logg.Tabela = 'Clifor'\r\n"+
"        and Logg.Operacao = 'INCL') ";
                    command.CommandText=sql;
                    using (SqlDataReader reader = command.ExecuteReader()) {
                        while(reader.Read()) {
                            msg[1]=reader["Codigo"].ToString();
                        }
                    }
                    // The given code is trimmed before the comparison, and the result follows the
                    // ordering of Clifor.Codigo. For example, with codes 001, 002 and 005 and the
                    // input "002", index 2 is "005". For the last code it stays null.
                    sql=" select top 1 Clifor.Codigo from Clifor (ReadUncommitted) where Clifor.Codigo > @Codigo order by Clifor.Codigo ";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo",codigo.Trim()));
                    using (SqlDataReader reader = command.ExecuteReader()) {
                        while(reader.Read()) {
                            msg[2]=reader["Codigo"].ToString();
                        }
                    }
                } catch (Exception x) {
                    // A failure in any of the three reads is rethrown with this prefix and only
                    // the original message text, with no partial result returned.
                    throw new Exception("CliforDAL - Falha na leitura da cliente seguinte. \n"+x.Message);
                }
                return msg;
            }
		}
        #endregion
	}
}
