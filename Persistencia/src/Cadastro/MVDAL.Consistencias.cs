/*
 * Static validation helpers for MV notes, their items, taxes and lots. Every method checks one
 * field or rule and returns an empty string when it passes, otherwise a Portuguese message that
 * most methods end with Environment.NewLine, so callers can join results into one error report.
 * Several methods load the referenced record with a DAL Ler call: a non-empty string from Ler (or
 * false from IntermediadorDAL.Ler) means failure, and a loaded record must have Status "A" where
 * that is checked. Global settings in Comum and RegraNegocio add restrictions, and only
 * ConsistirDuplicidade opens its own SqlConnection.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Linq;

namespace Persistencia.Cadastro
{
    public partial class MVDAL
    {

        /// <summary>
        /// Looks for another MV row with the same Serie and Numero. For own emission (FlagEmissao
        /// "P") it searches within the same Filial. Otherwise it searches among third-party notes
        /// ('T') joined through MVClifor to the same Agente. Returns an empty string when no row
        /// matches, or a message carrying the matching Seq.
        /// </summary>
        public static string ConsistirDuplicidade(MV nota)
        {
            string msg = "";

            // The using block closes the connection on both normal return and exception.
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                var q = conn.CreateCommand(); q.Connection = conn;
                try
                {
                    var sql = "";

                    // Any FlagEmissao other than "P", including blank, takes the third-party
                    // branch below.
                    if (nota.FlagEmissao == "P") // PROPRIA
                    {
                        sql += "  select top 1 ";
                        sql += "  MV.Seq ";
                        sql += "  from MV ";
                        sql += "  where MV.Filial = @Filial ";
                        sql += "    and MV.Serie = @Serie ";
                        sql += "    and MV.Numero = @Numero ";
                        sql += "    and MV.FlagEmissao = 'P' ";
                    }
                    else
                    {
                        sql += "  select top 1 ";
                        sql += "  MV.Seq ";
                        sql += "  from MV, MVClifor ";
                        sql += "  where MV.Serie = @Serie ";
                        sql += "    and MV.Numero = @Numero ";
                        sql += "    and MVClifor.SeqNota = MV.Seq ";
                        sql += "    and MVClifor.Clifor = @Agente ";
                        sql += "    and MV.FlagEmissao = 'T' ";
                    }

                    // Both query shapes share one parameter list, so all four parameters are
                    // always added. If nota.Filial, Serie or Agente is null, or its Codigo is
                    // null, the exception is raised inside the try and rewrapped below.
                    q.CommandText = sql;
                    q.Parameters.Clear();
                    q.Parameters.Add(new SqlParameter("@Filial", nota.Filial.Codigo.Trim()));
                    q.Parameters.Add(new SqlParameter("@Serie", nota.Serie.Codigo.Trim()));
                    q.Parameters.Add(new SqlParameter("@Numero", nota.Numero));
                    q.Parameters.Add(new SqlParameter("@Agente", nota.Agente.Codigo.Trim()));
                    // "top 1" limits the result to at most one row, so the loop sets msg at most
                    // once.
                    using (var r = q.ExecuteReader())
                    {
                        if (r.HasRows)
                        {
                            while (r.Read())
                            {
                                int seq = int.Parse(r["Seq"].ToString());
                                msg = "Duplicidade com a nota de id " + int.Parse(r["Seq"].ToString()).ToString();
                            }
                        }
                    }
                    return msg;
                }
                catch (Exception erro)
                {
                    // Any database or parsing failure becomes a plain Exception whose text is this
                    // prefix plus the original message.
                    throw new Exception("MVDAL - Falha na consistencia de duplicidade de nota.\n" + erro.Message);
                }
            }

        }

        /// <summary>
        /// Checks the NFe key only for notes not yet saved (Seq 0) that have a non-blank key, using
        /// Existe with the trimmed key and the filial code. Existe returns the id of the note
        /// already holding the key through its out parameter. Saved notes and blank keys always
        /// pass.
        /// </summary>
        public static string ConsistirDuplicidadeChaveNFe(MV nota)
        {
            string msg = "";

            if (nota.Seq == 0)
            {
                if (nota.ChaveNFE.Trim() != "")
                {
                    string idmv;
                    if (Existe(nota.ChaveNFE.Trim(), nota.Filial.Codigo, out idmv))
                    {
                        msg = $"Duplicidade de chave NFe {nota.ChaveNFE}. ID MV: {idmv}.";
                    }
                }
            }
            return msg;
        }

        /// <summary>
        /// Checks the operation code only against the MV.OperacoesValidas list through
        /// Util.ConsistirFaixa. The overload taking fato reads the Operacao record instead.
        /// </summary>
        public static string ConsistirOperacao(string x)
        {
            string msg = "";
            if (!Util.ConsistirFaixa(x, MV.OperacoesValidas).Equals("")) msg = "Operação inválida.  " + x + Environment.NewLine;

            return msg;
        }

        public static string ConsistirFato(string x)
        {
            string msg = "";
            if (Util.ConsistirFaixa(x, MV.Fatos) != "") msg = "Fato inválido.  " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// A failed FilialDAL.Ler replaces its message with the generic one and skips the other
        /// checks. Otherwise two independent checks can each append a message.
        /// </summary>
        public static string ConsistirFilial(string x)
        {

            var f = new Filial();
            f.Codigo = x;
            string msg = FilialDAL.Ler(f);
            if (!msg.Equals(""))
            {
                msg = "Filial inválida. " + x + Environment.NewLine;
            }
            else
            {
                // filiais restritas
                bool acha = true;
                // A blank Comum.FiliaisRestritasLista allows every filial. Otherwise x must match
                // one Comum.FiliaisRestritas entry, with both sides trimmed. Example: entries
                // {"01","02"} and x "03" leave acha false and add "Filial restrita".
                if (!Comum.FiliaisRestritasLista.Trim().Equals(""))
                {
                    acha = false;
                    for (int i = 0; i < Comum.FiliaisRestritas.Length; i++)
                    {
                        if (x.Trim().Equals(Comum.FiliaisRestritas[i].Trim()))
                        {
                            acha = true;
                        }
                    }
                }
                if (!acha)
                {
                    msg += "Filial restrita. " + x + Environment.NewLine;
                }

                // Only regime "1" is checked. The validity date itself is still accepted, because
                // the comparison is strictly earlier than today's date.
                if ((f.RegimeTributario == "1") && (f.DataValidadePercSimples < DateTime.Now.Date))
                    msg += "Data de validade do percentual do simples atingida. " + f.DataValidadePercSimples.ToString() + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Returns at the first failure: lookup, filial restriction, then the own or third-party
        /// permission. With the default blank flagEmissao, the P/T permission checks are skipped.
        /// Series entries in FiliaisRestritas are compared untrimmed against the trimmed filial.
        /// </summary>
        public static string ConsistirSerie(string filial, string x, string flagEmissao = "")
        {
            string msg = "";
            var s = new SerieNota();
            s.Codigo = x.Trim();
            msg = SerieNotaDAL.Ler(s);
            if (!msg.Equals(""))
            {
                return "Série inválida. " + x + Environment.NewLine;
            }
            else
            {
                // filiais da serie
                bool acha = true;
                if (!s.FiliaisRestritasLista.Equals(""))
                {
                    acha = false;
                    for (int i = 0; i < s.FiliaisRestritas.Length; i++)
                    {
                        if (filial.Trim().Equals(s.FiliaisRestritas[i]))
                        {
                            acha = true;
                        }
                    }
                }
                if (!acha)
                {
                    return "Esta série não pode ser usada nesta filial. " + x + Environment.NewLine;
                }
                else if ((flagEmissao == "P") && (s.Propria == "N")) return "Esta série não pode ser usada para emissão própria. " + x + Environment.NewLine;
                else if ((flagEmissao == "T") && (s.Terceiro == "N")) return "Esta série não pode ser usada para emissão de terceiros. " + x + Environment.NewLine;
                else return msg;
            }
        }

        /// <summary>
        /// Accepts values up to 99999999, while ConsistirNumero below allows up to 9999999999.
        /// </summary>
        public static string ConsistirId(string x)
        {
            string msg = "";
            if (!Util.ConsistirNum(x, 0, 0, 99999999).Equals("")) msg = "Nota inválida. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Allows up to 4 characters through Util.ConsistirAlfaBranco; any non-empty result from it
        /// counts as invalid.
        /// </summary>
        public static string ConsistirSubserie(string x)
        {
            string msg = "";
            if (!Util.ConsistirAlfaBranco(x, 4).Equals(""))
            {
                msg = "Subsérie inválida. " + x + Environment.NewLine;
            }
            return msg;
        }

        public static string ConsistirNumero(string x)
        {
            string msg = "";
            if (!Util.ConsistirNum(x, 0, 0, 9999999999).Equals("")) msg = "Número inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Which table validates the agent depends on fato: SAI/ENT read CliFor, SIN/EIN read
        /// CCusto, and STF/ETF read Filial. Any other fato returns an empty string without a
        /// lookup. The groups do not overlap, so msg from a previous branch is never overwritten.
        /// </summary>
        public static string ConsistirAgente(string fato, string x)
        {
            string msg = "";

            if ((fato == "SAI") || (fato == "ENT"))
            {
                var cf = new CliFor();
                cf.Codigo = x.Trim();
                msg = CliforDAL.Ler(cf);
                if (msg != "")
                {
                    msg = "Clifor inválida. " + fato + " " + x + Environment.NewLine;
                }
                else
                {
                    // A non-blank Comum.CodClienteRestrito allows only that single client code.
                    // Example: restricted "999" with x "123" adds "Clifor restrita", and an
                    // inactive status then appends a second line.
                    if (!Comum.CodClienteRestrito.Trim().Equals(""))
                    {
                        if (!x.Trim().Equals(Comum.CodClienteRestrito.Trim()))
                        {
                            msg += "Clifor restrita. " + fato + " " + x + Environment.NewLine;
                        }
                    }
                    if (!cf.Status.Trim().Equals("A"))
                    {
                        msg = msg + "Clifor não ativa. " + x + Environment.NewLine;
                    }
                }
            }
            if ((fato == "SIN") || (fato == "EIN"))
            {
                var cc = new CCusto();
                cc.Codigo = x.Trim();
                msg = CCustoDAL.Ler(cc);
                if (!msg.Equals(""))
                {
                    msg = "C de Custo inválido. " + x + Environment.NewLine;
                }
                else
                {
                    if (!cc.Status.Trim().Equals("A"))
                    {
                        msg = msg + "C de Custo não ativo. " + x + Environment.NewLine;
                    }
                }
            }
            if (fato.Equals("STF") || fato.Equals("ETF"))
            {
                var f = new Filial();
                f.Codigo = x.Trim();
                msg = FilialDAL.Ler(f);
                if (!msg.Equals(""))
                {
                    msg = "Filial de destino inválido. " + x + Environment.NewLine;
                }
                else
                {
                    if (!f.Status.Trim().Equals("A"))
                    {
                        msg = msg + "Filial de destino não ativo. " + x + Environment.NewLine;
                    }
                }
            }

            return msg;
        }

        /// <summary>
        /// Reads the seller. A failed read gives only the "inválido" message; a read seller must
        /// have Status "A".
        /// </summary>
        public static string ConsistirVendedor(string x)
        {
            var v = new Vendedor();
            v.Codigo = x;
            string msg = VendedorDAL.Ler(v);
            if (!msg.Equals(""))
            {
                msg = "Vendedor inválido. " + x + Environment.NewLine;
            }
            else
            {
                if (!v.Status.Trim().Equals("A"))
                {
                    msg = msg + "Vendedor não ativo. " + x + Environment.NewLine;
                }
            }
            return msg;
        }


        /// <summary>
        /// A blank id is accepted without a lookup. This DAL returns a bool, unlike the
        /// string-returning Ler calls elsewhere.
        /// </summary>
        public static string ConsistirIntermediador(string x)
        {
            string msg = "";
            if (!x.Equals(""))
            {
                var i = new Modelo.Cadastro.Intermediador();
                i.Id = x;
                if (!IntermediadorDAL.Ler(i))
                {
                    msg = "Intermediador inválido. " + x + Environment.NewLine;
                }
            }
            return msg;
        }

        /// <summary>
        /// Loads the Operacao by id and requires its Fato to equal the trimmed fato exactly. Lookup
        /// failure returns only the "inválida" message.
        /// </summary>
        public static string ConsistirOperacao(string fato, string x)
        {
            var o = new Operacao();
            o.Id = x;
            string msg = OperacaoDAL.Ler(o);
            if (!msg.Equals(""))
            {
                msg = "Operação inválida. " + x + Environment.NewLine;
            }
            else
            {
                if (!fato.Trim().Equals(o.Fato))
                {
                    msg = msg + "Operação não é adequada ao fato. " + x + Environment.NewLine;
                }
            }
            return msg;
        }

        /// <summary>
        /// Returns at once if the CFOP cannot be read. Otherwise the first letter of the trimmed
        /// fato must match c.EntSai, and a note of tipoNota "N" may not use a consignment CFOP;
        /// both messages can accumulate. Example: fato "SAI" with EntSai "E" fails the direction
        /// check.
        /// </summary>
        public static string ConsistirCFOP(string fato, string cfop, string tipoNota)
        {
            var c = new CFOP();
            c.Codigo = cfop;
            string msg = CFOPDAL.Ler(c);
            if (!msg.Equals(""))
            {
                return msg = "CFOP inválida. " + cfop + Environment.NewLine;
            }
            else
            {
                if (fato.Trim().StartsWith("S") && !c.EntSai.Equals("S")) { msg += "A CFOP " + cfop + " não é adequada para saída " + fato + Environment.NewLine; }
                if (fato.Trim().StartsWith("E") && !c.EntSai.Equals("E")) { msg += "A CFOP " + cfop + " não é adequada para entrada." + fato + Environment.NewLine; }

                if (tipoNota.Trim().Equals("N") && (c.Consignacao.Equals("S"))) { msg += "CFOP " + cfop + " não é adequada a consignação quando a nota é do tipo " + tipoNota + Environment.NewLine; }

                return msg;
            }
        }

        /// <summary>
        /// Passes only when CCTDAL.Ler reads the record for the given id.
        /// </summary>
        public static string ConsistirCCT(string id)
        {
            var cct = new CCT();
            cct.Id = id;
            string msg = CCTDAL.Ler(cct);
            if (msg != "")
            {
                return msg = "CCT inválida. " + id + Environment.NewLine;
            }
            else
                return msg;

        }

        /// <summary>
        /// Runs Util.ConsistirData(x, 7200, 1) first, then two more checks that only run if the
        /// format passes. Each later failure overwrites msg, so only the last failing message is
        /// returned.
        /// </summary>
        public static string ConsistirDataEmissao(string x)
        {
            string msg = "";
            if (!Util.ConsistirData(x, 7200, 1).Equals(""))
            {
                msg = "Data de emissão inválida. " + x + Environment.NewLine;
            }
            else
            {
                // DateTime.Parse uses the current culture, and x has already been accepted by
                // Util.ConsistirData.
                var data = DateTime.Parse(x);
                // The tolerance window ends at the current date and time minus DiasAntesNota days.
                // Example: with 30, a date exactly 30 days ago (midnight) is earlier than that
                // moment (time of day included) and is rejected.
                var dias = (double)RegraNegocio.DiasAntesNota * -1.0;
                if (data.CompareTo(DateTime.Now.AddDays(dias)) < 0)
                {
                    msg = "Data de emissão inválida. Inferior à tolerância de " + RegraNegocio.DiasAntesNota.ToString() + " dias." + Environment.NewLine;
                }

                // The emission date must also be released for the current user (Comum.CodUsuario)
                // by EmpresaDAL.VerLiberacaoData; this message replaces the tolerance one.
                if (!EmpresaDAL.VerLiberacaoData(data, Comum.CodUsuario))
                {
                    msg = "Data de emissão inválida. - Bloqueado. " + x + Environment.NewLine;
                }

            }
            return msg;
        }

        /// <summary>
        /// Re-validates the emission date first, including its database check, and reports only
        /// "Data emissão inválida" when that fails. Then the exit date's format is checked.
        /// </summary>
        public static string ConsistirDataSaida(string dataEmissao, string dataSaida)
        {
            string msg = "";

            if (!ConsistirDataEmissao(dataEmissao).Equals(""))
            {
                return "Data emissão inválida. " + dataEmissao + Environment.NewLine;
            }
            else if (!Util.ConsistirData(dataSaida).Equals(""))
            {
                return "Data de saída inválida. " + Environment.NewLine;
            }
            else
            {
                // Despite its name, ano holds the whole date as yyyyMMdd. 1900-01-01 is treated as
                // "no exit date" and returns an empty string without further checks.
                string ano = DateTime.Parse(dataSaida).ToString("yyyyMMdd");
                if (!ano.Equals("19000101"))
                {
                    if (!Util.ConsistirData(dataSaida, 7200, 366).Equals(""))
                    {
                        return "Data de saída inválida. " + Environment.NewLine;
                    }

                    var dataemissao = DateTime.Parse(dataEmissao).Date;
                    var datasaida = DateTime.Parse(dataSaida).Date;

                    // Later checks overwrite msg rather than append. Example: a date 400 days
                    // after emission in a closed month returns only the "Mês fechado" message.
                    if (datasaida.CompareTo(dataemissao) < 0)
                    {
                        msg = "Data de saída inválida. Inferior à data de emissão." + Environment.NewLine;
                    }

                    if (datasaida.CompareTo(dataemissao.AddDays(366)) > 0)
                    {
                        msg = "Data de saída inválida. Superior à data de emissão em 1 ano." + Environment.NewLine;
                    }

                    if (!EmpresaDAL.VerLiberacaoData(datasaida, Comum.CodUsuario))
                    {
                        msg = "Data de saída inválida. - Mês fechado. " + dataSaida + Environment.NewLine;
                    }

                }
                return msg;
            }
        }

        /// <summary>
        /// Re-validates the emission date, then checks the competence date's format and
        /// Util.ConsistirData(dataCompetencia, 7200, 7200). The competence date is not compared
        /// with the emission date.
        /// </summary>
        public static string ConsistirDataCompetencia(string dataEmissao, string dataCompetencia)
        {
            string msg = "";

            if (ConsistirDataEmissao(dataEmissao) != "")
            {
                return "Data emissão inválida. " + dataEmissao + Environment.NewLine;
            }
            else if (Util.ConsistirData(dataCompetencia) != "")
            {
                return "Data de competência inválida. " + Environment.NewLine;
            }
            else
            {
                string ano = DateTime.Parse(dataCompetencia).ToString("yyyyMMdd");

                if (Util.ConsistirData(dataCompetencia, 7200, 7200) != "")
                {
                    return "Data de competência inválida. " + Environment.NewLine;
                }
                return msg;
            }
        }

        /// <summary>
        /// Passes only if NaturezaDAL.Existe finds the code.
        /// </summary>
        public static string ConsistirNatureza(string x)
        {
            string msg = "";
            if (!NaturezaDAL.Existe(x))
            {
                msg = "Natureza inválida. " + x + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Checks x only against the MV.TiposValidos list.
        /// </summary>
        public static string ConsistirTiposNota(string x)
        {
            string msg = "";
            if (!Util.ConsistirFaixa(x, MV.TiposValidos).Equals("")) msg = "Tipo de nota inválido.  " + x + Environment.NewLine;

            return msg;

        }

        /// <summary>
        /// Checks x only against the MV.EmissoesValidas list.
        /// </summary>
        public static string ConsistirEmissao(string x)
        {
            string msg = "";
            if (!Util.ConsistirFaixa(x, MV.EmissoesValidas).Equals("")) msg = "Emissão (própria ou de terceiros) de nota inválido.  " + x + Environment.NewLine;

            return msg;
        }

        /// <summary>
        /// Checks x only against the MV.EspeciesNotasValidas list.
        /// </summary>
        public static string ConsistirEspecieNota(string x)
        {
            string msg = "";
            if (!Util.ConsistirFaixa(x, MV.EspeciesNotasValidas).Equals("")) msg = "Espécie de nota inválido.  " + x + Environment.NewLine;

            return msg;

        }

        /// <summary>
        /// A failed read gives only the "inválido" message; a read cost centre must have Status
        /// "A".
        /// </summary>
        public static string ConsistirCCusto(string ccusto)
        {
            var cc = new CCusto();
            cc.Codigo = ccusto;
            string msg = CCustoDAL.Ler(cc);
            if (msg != "")
            {
                msg = "C Custo inválido. " + ccusto + Environment.NewLine;
            }
            else
            {
                if (cc.Status.Trim() != "A")
                {
                    msg += "C Custo não ativo. " + ccusto + Environment.NewLine;
                }
            }

            return msg;
        }

        /// <summary>
        /// Same as the single-argument overload, plus one rule: when RegraNegocio.CCustoXFilial is
        /// "S", the cost centre's CodFilial must equal the given filial, both trimmed. Both
        /// messages can accumulate.
        /// </summary>
        public static string ConsistirCCusto(string ccusto, string filial)
        {
            var cc = new CCusto();
            cc.Codigo = ccusto;
            string msg = CCustoDAL.Ler(cc);
            if (msg != "")
            {
                msg = "C Custo inválido. " + ccusto + Environment.NewLine;
            }
            else
            {
                if (cc.Status.Trim() != "A")
                {
                    msg += "C Custo não ativo. " + ccusto + Environment.NewLine;
                }
                if (RegraNegocio.CCustoXFilial == "S")
                {
                    if (cc.CodFilial.Trim() != filial.Trim())
                    {
                        msg += "C Custo " + ccusto + " não é da filial " + filial + Environment.NewLine;
                    }
                }
            }

            return msg;
        }

        /// <summary>
        /// Passes only if TextoDAL.Existe finds the text code; the message shows x trimmed.
        /// </summary>
        public static string ConsistirTexto(string x)
        {
            string msg = "";
            if (!TextoDAL.Existe(x)) msg = "Código de texto inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Length limits for text fields: 180 here, then 5000 for observations, 12 for Tic and 2000
        /// for fisco text, all through Util.ConsistirAlfaBranco.
        /// </summary>
        public static string ConsistirTextoLivroFiscal(string x)
        {
            string msg = "";
            if (!Util.ConsistirAlfaBranco(x, 180).Equals("")) msg = "Texto para livro fiscal inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }
        public static string ConsistirObservacao(string x)
        {
            string msg = "";
            if (!Util.ConsistirAlfaBranco(x, 5000).Equals("")) msg = "Texto de observação inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }
        public static string ConsistirTic(string x)
        {
            string msg = "";
            if (Util.ConsistirAlfaBranco(x, 12) != "") msg = "Tic inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }
        public static string ConsistirTextoFisco(string x)
        {
            string msg = "";
            if (!Util.ConsistirAlfaBranco(x, 2000).Equals("")) msg = "Texto para o fisco inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Checks the value with Util.ConsistirNum using the arguments 2, 0 and 99999999999.
        /// </summary>
        public static string ConsistirValor(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 2, 0, 99999999999) != "") msg = "Valor inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Validates x as a Vendedor code with the same rules and messages as ConsistirVendedor.
        /// </summary>
        public static string ConsistirTransferenciaFeita(string x)
        {
            var v = new Vendedor();
            v.Codigo = x;
            string msg = VendedorDAL.Ler(v);
            if (!msg.Equals(""))
            {
                msg = "Vendedor inválido. " + x + Environment.NewLine;
            }
            else
            {
                if (!v.Status.Trim().Equals("A"))
                {
                    msg = msg + "Vendedor não ativo. " + x + Environment.NewLine;
                }
            }
            return msg;
        }

        /// <summary>
        /// Returns at the first failure among lookup, inactive status and missing grade. An
        /// inactive product is accepted when RegraNegocio.MovPrInativo is "S". The grade and
        /// filial-restriction messages are not followed by Environment.NewLine.
        /// </summary>
        public static string ConsistirProduto(string codProduto, string codFilial)
        {
            var p = new Produto();
            p.Codigo = codProduto;
            string msg = ProdutoDAL.Ler(p);
            if (!msg.Equals(""))
            {
                return "Produto inválido. " + codProduto + Environment.NewLine;
            }
            else
            {
                if (!p.Status.Trim().Equals("A"))
                {
                    if (!RegraNegocio.MovPrInativo.Trim().Equals("S"))
                    {
                        return "Produto não ativo. " + codProduto + Environment.NewLine;
                    }
                }

                // grade do produto
                if (p.Grade.Equals("S"))
                {
                    if (p.Secundario.CodGrade.Equals(""))
                    {
                        return "Produto com controle de grade. Falta especificação de grade. Código inválido.";
                    }
                }

                // Filiais da movimentação do produto. FiliaisRestritas
                bool acha = true;
                // A blank FiliaisRestritasLista allows every filial. Otherwise codFilial must
                // match one trimmed entry of p.FiliaisRestritas.
                if (!p.FiliaisRestritasLista.Trim().Equals(""))
                {
                    acha = false;
                    for (int i = 0; i < p.FiliaisRestritas.Length; i++)
                    {
                        if (codFilial.Trim().Equals(p.FiliaisRestritas[i].Trim()))
                        {
                            acha = true;
                        }
                    }
                    if (!acha)
                    {
                        msg += "Produto com restrição de filial.";
                    }
                }
                return msg;
            }
        }

        /// <summary>
        /// A quantity must pass Util.ConsistirNum and also be strictly positive. decimal.Parse is
        /// only reached after the numeric check succeeds, and it uses the current culture.
        /// </summary>
        public static string ConsistirQuantidade(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 8, 0, 999999999) != "")
            {
                return "Quantidade inválida. " + x + Environment.NewLine;
            }
            else if (decimal.Parse(x) <= 0)
            {
                return "Quantidade zero ou negativa. " + x + Environment.NewLine;
            }
            else
                return msg;
        }

        public static string ConsistirQuantidade(Produto prod, string x)
        {
            string msg = "";            
            return msg;
        }

        /// <summary>
        /// Applies the same numeric check as ConsistirQuantidade but does not reject zero or
        /// negative values.
        /// </summary>
        public static string ConsistirQuantidadeParcial(Produto prod, string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 8, 0, 999999999) != "")
            {
                msg = "Quantidade inválida. " + x + Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// Uses Util.ConsistirNum with 14 as the second argument, where the quantity checks use 8.
        /// </summary>
        public static string ConsistirMultiplicador(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 14, 0, 999999999) != "")
            {
                msg = "Multiplicador inválido. " + x + Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// Uses Util.ConsistirAlfa with a limit of 120, not the ConsistirAlfaBranco used for the
        /// other text fields.
        /// </summary>
        public static string ConsistirNome(string x)
        {
            string msg = "";
            if (!Util.ConsistirAlfa(x, 120).Equals("")) msg = "Nome inválido. " + x + Environment.NewLine;

            return msg;

        }

        /// <summary>
        /// Passes only if UnidadeDAL.Existe finds the unit code.
        /// </summary>
        public static string ConsistirUnidade(string x)
        {
            string msg = "";
            if (!UnidadeDAL.Existe(x)) msg = "Unidade inválida. " + x + Environment.NewLine;

            return msg;
        }

        /// <summary>
        /// Requires a value of at least 0.00000001, so zero is rejected.
        /// </summary>
        public static string ConsistirPrecoUnitario(string x)
        {
            string msg = "";
            if (!Util.ConsistirNum(x, 8, 0.00000001M, 999999999).Equals(""))
            {
                msg = "Preço Unitário inválido. " + x + Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// Same numeric check as the other overload, plus a range check against the item's table
        /// prices. This method changes the item: a PrecoUnitTabelaMax of 0 is set to the typed
        /// price, so the upper bound passes and stays on the item for later calls.
        /// </summary>
        public static string ConsistirPrecoUnitario(Produto prod, MVItem item, string x)
        {
            string msg = "";
            if (!Util.ConsistirNum(x, 8, 0.00000001M, 999999999).Equals(""))
            {
                msg = "Preço Unitário inválido. " + x + Environment.NewLine;
            }
            else
            {
                var pupItem = decimal.Parse(x);
                if (item.PrecoUnitTabelaMax == 0)
                {
                    item.PrecoUnitTabelaMax = pupItem;
                }

                // Example: Min 10 with Max 0. A price of 12 sets Max to 12 and passes; a price of
                // 8 sets Max to 8 and fails because 8 is below Min.
                if ((pupItem > item.PrecoUnitTabelaMax) || (pupItem < item.PrecoUnitTabelaMin))
                    msg = "Preço unitário " + pupItem.ToString() + " fora de faixa (" + item.PrecoUnitTabelaMin.ToString() + " e " + item.PrecoUnitTabelaMax.ToString() + "). " + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// The percentage range passed is 0 to 99, so 100% is rejected.
        /// </summary>
        public static string ConsistirDescontoPerc(string x)
        {
            string msg = "";

            if (!Util.ConsistirNum(x, 8, 0.0M, 99M).Equals(""))
            {
                msg = "Percentual de desconto inválido. " + x + Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// Checks the discount value with Util.ConsistirNum using the arguments 2, 0.00 and
        /// 999999999.
        /// </summary>
        public static string ConsistirDescontoValor(string x)
        {
            string msg = "";

            if (!Util.ConsistirNum(x, 2, 0.00M, 999999999).Equals(""))
            {
                msg = "Valor de desconto inválido. " + x + Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// Allows up to 500 characters; the message shows x trimmed.
        /// </summary>
        public static string ConsistirTextoItem(string x)
        {
            string msg = "";
            if (Util.ConsistirAlfaBranco(x, 500) != "") msg = "Texto do item inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// The code is trimmed before the Imposto.Tipos lookup, but the message shows it untrimmed.
        /// </summary>
        public static string ConsistirCodImposto(string x)
        {
            string msg = "";
            if (Util.ConsistirFaixa(x.Trim(), Imposto.Tipos) != "") msg = "Tipo de imposto inválido.  " + x + Environment.NewLine;

            return msg;

        }

        /// <summary>
        /// Zero is allowed for the tax value, unlike the base value below, whose minimum is 0.01.
        /// </summary>
        public static string ConsistirVrImposto(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 2, 0.00M, 999999999) != "")
            {
                msg = "Valor do imposto inválido. " + x + Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// Requires a tax base of at least 0.01, so zero is rejected.
        /// </summary>
        public static string ConsistirVrBaseImposto(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 2, 0.01M, 999999999) != "")
            {
                msg = "Valor base do imposto inválido. " + x + Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// The tax rate must lie between 0.00 and 100.00.
        /// </summary>
        public static string ConsistirAliquotaImposto(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 2, 0.00M, 100.00M) != "")
            {
                msg = "Alíquota do imposto inválido. " + x + Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// The base-reduction percentage is checked with 4 as the second argument and a range of 0
        /// to 100.
        /// </summary>
        public static string ConsistirPercRedBaseImposto(string x)
        {
            string msg = "";

            if (!Util.ConsistirNum(x, 4, 0.0M, 100.0M).Equals(""))
            {
                msg = "Percentual de redução da base do imposto inválido. " + x + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Checks the base-reduction value with the arguments 2, 0.00 and 999999999.
        /// </summary>
        public static string ConsistirValorRedBaseImposto(string x)
        {
            string msg = "";

            if (!Util.ConsistirNum(x, 2, 0.00M, 999999999).Equals(""))
            {
                msg = "Valor de redução da base do imposto inválido. " + x + Environment.NewLine;
            }

            return msg;

        }

        /// <summary>
        /// Only the ICMR tax is range-checked (0 to 500); for any other imposto code the method
        /// returns an empty string whatever perc holds.
        /// </summary>
        public static string ConsistirPercAgregadoImposto(string perc, string imposto)
        {
            string msg = "";
            if (imposto.Equals("ICMR"))
            {
                if (!Util.ConsistirNum(perc, 2, 0.00M, 500.00M).Equals(""))
                {
                    msg = "Percentual agregado do imposto inválido. " + perc + Environment.NewLine;
                }
            }
            return msg;
        }

        /// <summary>
        /// Checks the added value with the arguments 2, 0.00 and 999999999.
        /// </summary>
        public static string ConsistirValorAgregadoImposto(string x)
        {
            string msg = "";

            if (!Util.ConsistirNum(x, 2, 0.00M, 999999999).Equals(""))
            {
                msg = "Valor agregado da base do imposto inválido. " + x + Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// The three flag checks compare x with the Imposto.SomasNota, SomasReducaoValidas and
        /// FlagsDebitoCreditoValidos lists respectively.
        /// </summary>
        public static string ConsistirFlagSomaNotaImposto(string x)
        {
            string msg = "";
            if (!Util.ConsistirFaixa(x, Imposto.SomasNota).Equals("")) msg = "Flag soma nota imposto inválido.  " + x + Environment.NewLine;

            return msg;

        }

        public static string ConsistirFlagSomaRedImposto(string x)
        {
            string msg = "";
            if (!Util.ConsistirFaixa(x, Imposto.SomasReducaoValidas).Equals("")) msg = "Flag soma redução imposto inválido.  " + x + Environment.NewLine;
            return msg;
        }

        public static string ConsistirFlagCredDebImposto(string x)
        {
            string msg = "";
            if (!Util.ConsistirFaixa(x, Imposto.FlagsDebitoCreditoValidos).Equals("")) msg = "Flag crédito débito imposto inválido.  " + x + Environment.NewLine;

            return msg;

        }

        /// <summary>
        /// Passes only if RegraFiscalDAL.Existe finds the fiscal rule code.
        /// </summary>
        public static string ConsistirRegraFiscalImposto(string x)
        {
            string msg = "";
            if (!RegraFiscalDAL.Existe(x))
            {
                msg = "Regra fiscal inválida. " + x + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// The use percentage must lie between 0 and 100.
        /// </summary>
        public static string ConsistirPercAproveitamentoImposto(string x)
        {
            string msg = "";

            if (!Util.ConsistirNum(x, 2, 0.0M, 100.0M).Equals(""))
            {
                msg = "Percentual de aproveitamento do imposto inválido. " + x + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Counts, for each tax, how many entries share its CodImposto. Each entry matches itself,
        /// so a count above 1 means a duplicate. Example: ICMS, IPI, ICMS gives 2 for ICMS and sets
        /// the message. Duplicates of several codes still yield one message, and an empty list
        /// passes.
        /// </summary>
        public static string ConsistirDuplicidadeImposto(List<MVImposto> impostos)
        {
            string msg = "";
            foreach (MVImposto mvim in impostos)
            {
                int i = 0;
                foreach (MVImposto im in impostos)
                {
                    if (mvim.CodImposto.Equals(im.CodImposto)) i++;
                }
                if (i > 1)
                {
                    msg = "Imposto em duplicidade. " + Environment.NewLine;
                }
            }
            return msg;
        }

        /// <summary>
        /// The destination base-reduction percentage uses 4 as the second argument and a range of 0
        /// to 100.
        /// </summary>
        public static string ConsistirPercRedBaseDest(string x)
        {
            string msg = "";
            if (!Util.ConsistirNum(x, 4, 0.0M, 100.0M).Equals("")) msg = "Percentual de redução da base no destino inválido. " + x + Environment.NewLine;
            return msg;

        }

        /// <summary>
        /// ICMR, ISS and II are exempt and return an empty string. For other taxes, the trimmed
        /// tax, fato and CST triple must exist in CSTDAL.
        /// </summary>
        public static string ConsistirCST(string imposto, string fato, string cst)
        {
            if ((imposto.Trim() == "ICMR") || (imposto.Trim() == "ISS") || (imposto.Trim() == "II")) return "";
            string msg = "";
            if (!CSTDAL.Existe(imposto.Trim(), fato.Trim(), cst.Trim()))
            {
                msg = "  CST " + cst.Trim() + " de " + imposto.Trim() + " de " + fato.Trim() + " inválida. " + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Delegates to ProdutoDAL.ConsistirOrigemFiscal and replaces any non-empty result with its
        /// own message.
        /// </summary>
        public static string ConsistirOrigemFiscal(string x)
        {
            string msg = "";

            if (!ProdutoDAL.ConsistirOrigemFiscal(x).Equals(""))
            {
                msg = "Origem fiscal inválida. " + x + Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// Allows up to 3 characters through Util.ConsistirAlfaBranco.
        /// </summary>
        public static string ConsistirCodEnquadramentoIPI(string x)
        {
            string msg = "";
            if (!Util.ConsistirAlfaBranco(x, 3).Equals(""))
            {
                msg = "Cód Enquadramento IPI inválido. " + x + Environment.NewLine;
            }

            return msg;

        }

        /// <summary>
        /// Both checks always run and can accumulate. The second reports the product when
        /// ProdutoLoteDAL.GetAjuste returns a non-zero value, even if the lot code itself is valid.
        /// </summary>
        public static string ConsistirLoteCodigo(string codProduto, string codLote)
        {
            string msg = "";

            if (!ProdutoLoteDAL.Existe(codProduto, codLote))
                msg += "Lote " + codLote.Trim() + " do produto " + codProduto.Trim() + " inválido." + Environment.NewLine;


            if (ProdutoLoteDAL.GetAjuste(codProduto) != 0)
                msg += "Lotes do produto " + codProduto.Trim() + " precisam de ajuste pois há divergência no saldo." + Environment.NewLine;

            return msg;
        }

        /// <summary>
        /// Requires a lot quantity of at least 0.00000001, so zero is rejected.
        /// </summary>
        public static string ConsistirLoteQuantidade(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 8, 0.00000001M, 999999999) != "")
            {
                return "Quantidade lote inválida. " + x + Environment.NewLine;
            }
            else
                return msg;

        }

        /// <summary>
        /// Accepts only the values in the list "S|N" passed to Util.ConsistirFaixa.
        /// </summary>
        public static string ConsistirLoteVaiParaNFe(string x)
        {
            string msg = "";
            if (!Util.ConsistirFaixa(x, "S|N").Equals("")) msg = "Indicador no lote de vai para NFe inválido.  " + x + Environment.NewLine;

            return msg;

        }

        /// <summary>
        /// Skips the check for EIN notes whose Transacao is ACERTOENTRADA, SIN notes with
        /// ACERTOSAIDA (matched case-insensitively through ToUpper), and any note of TipoNota "S".
        /// Otherwise the lot quantities are summed. A lot-controlled product needs the sum to equal
        /// QuantidadeReal exactly, and any other product needs a zero sum.
        /// </summary>
        public static string ConsistirLoteSomaQuantidade(MV nota, MVItem item)
        {
            string msg = "";

            if ((nota.Fato == "EIN") && (nota.Operacao.Transacao.ToUpper().Equals("ACERTOENTRADA")))
            {
                return msg;
            }
            if ((nota.Fato == "SIN") && (nota.Operacao.Transacao.ToUpper().Equals("ACERTOSAIDA")))
            {
                return msg;
            }
            if (nota.TipoNota == "S")
            {
                return msg;
            }
            else
            {
                decimal soma = 0;
                foreach (MVLote l in item.Lotes)
                {
                    soma += l.Quantidade;
                }

                // Example: lots of 2.5 and 1.5 give 4, which passes when QuantidadeReal is 4 and
                // fails when it is 3.
                if (item.Produto.Lote == "S")
                {
                    if (soma != item.QuantidadeReal)
                    {
                        msg = "Soma das quantidades em lotes diferente da quantidade do item. " + Environment.NewLine;
                    }
                }
                else
                {
                    if (soma != 0)
                    {
                        msg = "Lotes informados para produto sem controle de lote. " + Environment.NewLine;
                    }
                }
                return msg;
            }

        }

    }
}
