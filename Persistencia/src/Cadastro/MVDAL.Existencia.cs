/*
 * Answers existence and lookup questions about MV records and their MVItens and MVImpostos rows,
 * and inserts either one MV or a batch of them. Each query method opens its own SqlConnection from
 * RegraNegocio.Conexao and runs parameterized SQL, except GetColecao, which runs the text it is
 * given. Failures while a query runs are rethrown as an Exception whose message starts with "MVDAL
 * - " followed by the inner message. Both Incluir overloads first validate with Consistir and
 * ConsistirDuplicidade and then write through Incluir(nota, cmd) inside one transaction. Only
 * after the commit do they write the log entry and, when RegraNegocio.ContabReal is "S", call
 * ContRegraDAL.Classificar.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal;
using Microsoft.Data.SqlClient;
using Modelo._Util;
using FiscalBr.Common;
using Persistencia.Contabil;

namespace Persistencia.Cadastro
{
    public partial class MVDAL
    {
        /// <summary>
        /// Reports whether an MV row with the given Seq exists. existe starts true and is cleared
        /// only when the reader yields no row, so a failed query throws instead of returning false.
        /// Opening the connection sits outside the try, so a connection failure propagates without
        /// the MVDAL wrapper.
        /// </summary>
        public static bool Existe(int seq)
        {
            bool existe = true;
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    // top 1 caps the read at one row, so the loop below runs zero or one time;
                    // only whether a row came back matters, not its value.
                    string umsql = "";
                    umsql += "  select top 1 ";
                    umsql += "  MV.Seq ";
                    umsql += "  from MV ";
                    umsql += "  where MV.Seq = @Seq ";
                    cmd.CommandText = umsql;

                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Seq", seq));

                    using (SqlDataReader dataReader = cmd.ExecuteReader())
                    {
                        bool algum = false;
                        // Drains the reader only to learn whether any row arrived; for example,
                        // Seq 0 with no such row leaves algum false, and the method returns false.
                        while (dataReader.Read())
                        {
                            algum = true;
                        }

                        if (!algum)
                        {
                            existe = false;
                        }
                    }
                }
                catch (Exception erro)
                {
                    // Only erro.Message is carried into the new exception, not the original
                    // exception object.
                    throw new Exception("MVDAL - Falha na leitura para ver se existe de nota via seq.\n" + erro.Message);
                }
                return existe;
            }
        }

        /// <summary>
        /// Looks up a note by access key within one filial and hands back its Seq as text through
        /// idMV. idMV is "" and the result is false when the key is empty or no row matches. A null
        /// key throws before any query, because Equals is called on it.
        /// </summary>
        public static bool Existe(string chaveNFe, string filial, out string idMV)
        {
            idMV = "";
            bool existe = false;
            // An empty key skips the database entirely, so no connection is opened for it.
            if (!chaveNFe.Equals(""))
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    cn.Open();
                    SqlCommand cmd = cn.CreateCommand();
                    cmd.Connection = cn;
                    try
                    {
                        string umsql = "";
                        umsql += "  select top 1 ";
                        umsql += "  MV.Seq as idMV";
                        umsql += "  from MV ";
                        umsql += "  where MV.ChaveNFe = @ChaveNFe ";
                        umsql += "  and   MV.Filial   = @Filial ";
                        cmd.CommandText = umsql;

                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@ChaveNFe", chaveNFe));
                        cmd.Parameters.Add(new SqlParameter("@Filial", filial));

                        using (SqlDataReader dataReader = cmd.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                existe = true;
                                // With top 1 this runs at most once, so existe and idMV are set
                                // together or not at all.
                                idMV = Util.ConverteParaString(dataReader["idMV"]);
                            }
                        }
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("MVDAL - Falha na leitura para ver se existe de nota via chave NFe.\n" + erro.Message);
                    }
                }
            }
            return existe;
        }

        /// <summary>
        /// Checks for a note by filial, serie, numero and fato, all of which must match. It uses
        /// the same true-until-no-row pattern as Existe(int), so an error throws rather than
        /// returning false.
        /// </summary>
        public static bool Existe(string filial, string serie, int numero, string fato)
        {
            bool existe = true;
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string umsql = "";
                    umsql += "  select top 1 ";
                    umsql += "  MV.Seq ";
                    umsql += "  from MV ";
                    umsql += " where mv.Filial = @Filial ";
                    umsql += "   and mv.Serie  = @Serie  ";
                    umsql += "   and mv.Numero = @Numero ";
                    umsql += "   and mv.Fato   = @Fato ";
                    cmd.CommandText = umsql;

                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Filial", filial));
                    cmd.Parameters.Add(new SqlParameter("@Serie", serie));
                    cmd.Parameters.Add(new SqlParameter("@Numero", numero));
                    cmd.Parameters.Add(new SqlParameter("@Fato", fato));

                    bool algum = false;
                    using (SqlDataReader dataReader = cmd.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            algum = true;
                        }

                        if (!algum)
                        {
                            existe = false;
                        }
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("MVDAL - Falha na leitura para ver se existe de nota via filial, série, e fato.\n" + erro.Message);
                }
                return existe;
            }
        }

        /// <summary>
        /// Returns the Seq of a note whose ChaveNFe contains the given text, optionally narrowed to
        /// one Fato, which defaults to "SAI". Returns 0 when the key is empty or nothing matches.
        /// </summary>
        public static int RetornaIdMVChaveNfe(string chaveNFe, string fatoMV = "SAI")
        {

            int idMVExistente = 0;
            if (!chaveNFe.Equals(""))
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    cn.Open();
                    SqlCommand cmd = cn.CreateCommand();
                    cmd.Connection = cn;
                    try
                    {
                        string umsql = "";
                        umsql += "select top 1" + "\r\n";
                        umsql += "    MV.Seq" + "\r\n";
                        umsql += "from MV" + "\r\n";
                        // LIKE with '%' on both sides matches the argument anywhere in the stored
                        // key, so a fragment of a key also finds a note. Without ORDER BY, the
                        // query does not fix which of several matches top 1 returns.
                        umsql += "where MV.ChaveNFe LIKE '%' + @ChaveNFe + '%' ";

                        // A blank fatoMV drops the Fato filter, so the query covers every Fato.
                        // The parameter add below tests the same condition, and the two must stay
                        // in step, or the SQL would reference @Fato without a value.
                        umsql += (Util.StringVaziaNulaEmBranco(fatoMV)) ? "" : " and MV.Fato = @Fato ";
                        cmd.CommandText = umsql;

                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@ChaveNFe", chaveNFe));
                        if (!Util.StringVaziaNulaEmBranco(fatoMV))
                        {
                            cmd.Parameters.Add(new SqlParameter("@Fato", fatoMV));
                        }

                        using (SqlDataReader dataReader = cmd.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                idMVExistente = Util.ConverteParaInteiro(dataReader["Seq"]);
                            }
                        }
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("MVDAL - Falha na leitura para ver se existe de nota via chave NFe.\n" + erro.Message);
                    }
                }
            }
            return idMVExistente;
        }

        /// <summary>
        /// Checks whether a note already exists for a filial and operacao. numeroExterno is
        /// compared against the ChaveNfe column, not a column of its own. As in the other checks,
        /// the result is true unless the query returns no row.
        /// </summary>
        public static bool ExisteEntradaInternaAPI(string filial, string operacao, string numeroExterno)
        {
            bool existe = true;
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string umsql = "";
                    umsql += "  select top 1 ";
                    umsql += "  MV.Seq ";
                    umsql += "  from MV ";
                    umsql += " where mv.Filial = @Filial ";
                    umsql += "   and mv.Operacao  = @Operacao  ";
                    umsql += "   and mv.ChaveNfe = @NumeroExterno ";
                    cmd.CommandText = umsql;

                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Filial", filial));
                    cmd.Parameters.Add(new SqlParameter("@operacao", operacao));
                    cmd.Parameters.Add(new SqlParameter("@NumeroExterno", numeroExterno));

                    bool algum = false;
                    using (SqlDataReader dataReader = cmd.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            algum = true;
                        }

                        if (!algum)
                        {
                            existe = false;
                        }
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("MVDAL - Falha na leitura para ver se existe de nota via filial, série, e fato.\n" + erro.Message);
                }
                return existe;
            }
        }

        /// <summary>
        /// Same existence check as Existe(int), but against MVItens.Seq, a single item row rather
        /// than a note.
        /// </summary>
        public static bool ExisteItem(int seq)
        {
            bool existe = true;
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string umsql = "";
                    umsql += "  select top 1 ";
                    umsql += "  MVItens.Seq ";
                    umsql += "  from MVItens ";
                    umsql += "  where MVItens.Seq = @Seq ";
                    cmd.CommandText = umsql;

                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Seq", seq));

                    bool algum = false;
                    using (SqlDataReader dataReader = cmd.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            algum = true;
                        }

                        if (!algum)
                        {
                            existe = false;
                        }
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("MVDAL - Falha na leitura para ver se existe de item de nota via seq.\n" + erro.Message);
                }
                return existe;
            }
        }

        /// <summary>
        /// Runs the caller's SQL text unchanged and collects an int from column "Id" of each row,
        /// in reader order; no rows gives an empty list. The result set must have an Id column
        /// whose text int.Parse accepts. Otherwise the parse error is wrapped like any other
        /// failure.
        /// </summary>
        public static IList<int> GetColecao(string query)
        {
            try
            {
                IList<int> colecao = new List<int>();

                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    cn.Open();
                    SqlCommand cmd = cn.CreateCommand();
                    cmd.Connection = cn;
                    // No parameters are added, so any values must already be inside query.
                    cmd.CommandText = query;

                    using (SqlDataReader dataReader = cmd.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            colecao.Add(int.Parse(dataReader["Id"].ToString()));
                        }
                    }
                    // Returning inside the using block still disposes the connection. The list is
                    // complete because the reader was drained first.
                    return colecao;
                }
            }
            catch (Exception erro)
            {
                throw new Exception("MVDAL - Falha leitura de coleção.\n" + erro.Message + "\n");
            }
        }

        /// <summary>
        /// Loads every MVImpostos row for one item Seq into one MVImposto each, in the order the
        /// reader returns them. An item with no tax rows yields an empty list.
        /// </summary>
        public static List<MVImposto> LerImpostoItem(int seqItem)
        {
            try
            {
                List<MVImposto> colecao = new List<MVImposto>();

                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    cn.Open();
                    SqlCommand cmd = cn.CreateCommand();
                    cmd.Connection = cn;
                    try
                    {

                        // The CASE columns turn one-character flags into display labels. For
                        // example, DestacaNF 'S' becomes 'Sim' and FlagSomaNota '&' becomes '+
                        // Item'. An unlisted DestacaNF value passes through unchanged, while the
                        // other two label columns fall back to ''.
                        string umsql = @" select Seq,    
   SeqItem,    
   Imposto,    
   VrBase,    
   Valor,    
   Aliquota,    
   PercRedBase,    
   PercAgregado,    
   DestacaNF,    
   case    
     when DestacaNF = 'N' then 'Não'    
     when DestacaNF = 'S' then 'Sim'    
   else DestacaNF    
   end as DestacaNFNome,  
   FlagCredDeb,    
   FlagSomaNota,    
   case    
     when FlagSomaNota = 'N' then 'Não'    
     when FlagSomaNota = '+' then '+ Nota'    
     when FlagSomaNota = '-' then '- Nota'    
     when FlagSomaNota = '&' then '+ Item'    
     when FlagSomaNota = '#' then '- Item'    
   else ''    
   end as FlagSomaNotaNome,  
   FlagCredDeb,    
   case    
     when FlagCredDeb = 'N' then ''    
     when FlagCredDeb = 'C' then 'Crédito'    
     when FlagCredDeb = 'D' then 'Débito'    
   else ''    
   end as FlagCredDebNome,  
   FlagSomaRed, 
   VrRedBase, 
   VrAgregado, 
   VrRedImposto, 
   VrDesoneracao, 
   RegraFiscal,    
   PercAproveitamento,    
   Regra, 
   ModalidadeBC,    
   OrigemFiscal,    
   CST,    
   STFlagDevido,    
   FlagDifal,    
   FlagFCP,    
   CodEnquadramentoIPI,    
   MotivoDesoneraICMS,    
   VrStRetidoEntrada   
 from MVImpostos 
where MVImpostos.SeqItem  = @Seq ";


                        cmd.CommandText = umsql;

                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Seq", seqItem));

                        using (SqlDataReader dataReader = cmd.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                MVImposto obj = new MVImposto();
                                // Numbers go through ToString and then Parse, so a NULL column
                                // becomes "" and Parse throws, failing the whole read for the
                                // item.
                                obj.Seq = int.Parse(dataReader["Seq"].ToString());
                                obj.SeqItem = int.Parse(dataReader["SeqItem"].ToString());
                                // Text columns are trimmed so trailing blanks stored in the column
                                // don't reach the model; DestacaNF and DestacaNFNome are copied
                                // untrimmed.
                                obj.CodImposto = dataReader["Imposto"].ToString().Trim();
                                obj.VrBase = decimal.Parse(dataReader["VrBase"].ToString());
                                obj.Valor = decimal.Parse(dataReader["Valor"].ToString());
                                obj.Aliquota = decimal.Parse(dataReader["Aliquota"].ToString());
                                obj.PercReducao = decimal.Parse(dataReader["PercRedbase"].ToString());
                                obj.MVA = decimal.Parse(dataReader["PercAgregado"].ToString());
                                obj.DestacaNF = dataReader["DestacaNF"].ToString();
                                obj.DestacaNFNome = dataReader["DestacaNFNome"].ToString();
                                obj.FlagSomaNota = dataReader["FlagSomaNota"].ToString().Trim();
                                obj.FlagCredDeb = dataReader["FlagCredDeb"].ToString().Trim();
                                obj.FlagSomaRed = dataReader["FlagSomaRed"].ToString().Trim();
                                obj.VrRedBase = decimal.Parse(dataReader["VrRedBase"].ToString());
                                obj.VrAgregado = decimal.Parse(dataReader["VrAgregado"].ToString());
                                obj.VrRedImposto = decimal.Parse(dataReader["VrRedImposto"].ToString());
                                obj.VrDesoneracao = decimal.Parse(dataReader["VrDesoneracao"].ToString());
                                obj.CodRegraFiscal = dataReader["RegraFiscal"].ToString().Trim();
                                obj.PercAproveitamento = decimal.Parse(dataReader["PercAproveitamento"].ToString());
                                obj.CodRegra = dataReader["Regra"].ToString().Trim();
                                obj.ModalidadeBC = dataReader["ModalidadeBC"].ToString().Trim();
                                obj.OrigemFiscal = dataReader["OrigemFiscal"].ToString().Trim();
                                obj.CodCST = dataReader["CST"].ToString().Trim();
                                obj.STFlagDevido = dataReader["STFlagDevido"].ToString().Trim();
                                obj.FlagDifal = dataReader["FlagDifal"].ToString().Trim();
                                obj.FlagFCP = dataReader["FlagFCP"].ToString().Trim();
                                obj.CodEnquadramentoIPI = dataReader["CodEnquadramentoIPI"].ToString().Trim();
                                obj.MotivoDesoneracao = dataReader["MotivoDesoneraICMS"].ToString().Trim();
                                colecao.Add(obj);
                            }
                        }
                    }
                    catch (Exception erro)
                    {
                        // This inner catch adds the tax-read context, and the outer catch wraps it
                        // again, so a query error surfaces with both prefixes.
                        throw new Exception("MVDAL - Falha na leitura de imposto de nota \n" + erro.Message);
                    }
                    return colecao;
                }
            }
            catch (Exception erro)
            {
                throw new Exception("MVDAL - Falha leitura de coleção.\n" + erro.Message + "\n");
            }
        }

        /// <summary>
        /// Inserts one note: fills a missing number, validates, writes inside a transaction, then
        /// logs and optionally runs accounting classification. Returns "" on success, and every
        /// failure path throws.
        /// </summary>
        public static string Incluir(MV nota)
        {
            //Se chegou não carregado, pega o próximo número dessa filial, serie e fato
            if (nota.Numero == 0)
            {
                // A zero Numero counts as not yet assigned. GetProximoNumero is called before
                // validation, so the checks below run against the note as it will be stored.
                MVDAL.GetProximoNumero(nota);
            }

            string strRetorno = Consistir(nota);

            // Both checks append their messages, and any non-empty text aborts here, before a
            // connection is opened; one duplicate message alone is enough to throw.
            strRetorno += ConsistirDuplicidade(nota);

            if (strRetorno != "")
            {
                throw new Exception("MVDAL - Erros detectados na inclusão de nota.\n" + strRetorno);
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    cn.Open();
                    // A transaction disposed without Commit rolls back, so a throw anywhere inside
                    // leaves no partial note behind.
                    using (SqlTransaction myTrans = cn.BeginTransaction())
                    {
                        using (SqlCommand cmd = cn.CreateCommand())
                        {
                            // The command must carry the transaction, because SqlClient rejects
                            // commands on a connection with a pending local transaction otherwise.
                            // Incluir(nota, cmd) does all its writes through this one command.
                            cmd.Transaction = myTrans;
                            strRetorno = Incluir(nota, cmd);

                            //Se estiver tudo certo, confirma transação
                            if (strRetorno == "")
                            {
                                myTrans.Commit();
                            }
                            else
                            {
                                throw new Exception("MVDAL - Erros detectados na inclusão de nota.");
                            }
                        }
                    }
                }
                catch (Exception erro)
                {
                    // strRetorno is appended so that messages returned by Incluir(nota, cmd) reach
                    // the caller, even though the inner exception only says errors were found.
                    throw new Exception("MVDAL - Falha na gravação de nota.\n" + erro.Message + System.Environment.NewLine +
                                        strRetorno);
                }

                // The log entry is written after the commit, using the note's Seq as it stands
                // after the insert. It is skipped when Comum.Origem, trimmed, equals one
                // particular value. Its key text is filial, serie and number separated by spaces,
                // for example "01 1 123".
                if (Modelo.Cadastro.Comum.Origem.Trim() != "Calnelio")
                {
                    LoggDAL.Incluir("MV",
                            nota.Filial.Codigo.Trim() + " " + nota.Serie.Codigo.Trim() + " " + nota.Numero.ToString(),
                            "INCL",
                            nota.Seq.ToString());
                }

                try
                {
                    //Se está  configurado pra contabilizar... 
                    if (RegraNegocio.ContabReal == "S")
                    {
                        IList<int> seqNotas = new List<int>();
                        seqNotas.Add(nota.Seq);
                        ContRegraDAL.Classificar("I", seqNotas);
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("MVDAL - Falha na contabilização de nota.\n" + erro.Message + System.Environment.NewLine +
                                        strRetorno);
                }
            }
            return strRetorno;
        }

        /// <summary>
        /// Inserts a batch of notes in one transaction, so either all are written or none. Every
        /// note is validated before the connection opens. Logging and classification follow the
        /// commit, one note at a time.
        /// </summary>
        public static string Incluir(List<MV> notas)
        {
            string strRetorno = "";
            foreach (MV nota in notas)
            {
                // strRetorno is replaced, not appended, for each note, and the first note with
                // messages throws. So leaving this loop means every note passed and strRetorno is
                // "".
                strRetorno = Consistir(nota);

                strRetorno += ConsistirDuplicidade(nota);
                if (!strRetorno.Equals(""))
                {
                    throw new Exception("MVDAL - Erros detectados na inclusão de nota.\n" + strRetorno);
                }
            }
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    cn.Open();
                    using (SqlTransaction myTrans = cn.BeginTransaction())
                    {
                        using (SqlCommand cmd = cn.CreateCommand())
                        {
                            cmd.Transaction = myTrans;
                            foreach (MV nota in notas)
                            {
                                // Results are concatenated. If the third of five notes returns a
                                // message without throwing, the rest still run on the same
                                // transaction, but nothing is committed.
                                strRetorno += Incluir(nota, cmd);
                            }

                            //Se estiver tudo certo, confirma transação
                            if (strRetorno.Equals(""))
                            {
                                myTrans.Commit();
                            }
                            else
                            {
                                throw new Exception("MVDAL - Erros detectados na inclusão de lista de notas.");
                            }
                        }
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("MVDAL - Falha na gravação de lista de notas.\n" + erro.Message + System.Environment.NewLine + strRetorno);
                }
            }
            foreach (MV mv in notas)
            {
                // Unlike the single-note overload, the log key here is the Seq itself, and no
                // origin check applies.
                LoggDAL.Incluir("MV", mv.Seq.ToString(), "INCL", mv.Seq.ToString());
            }

            //Se está  configurado pra contablizar... 
            if (RegraNegocio.ContabReal == "S")
            {
                // Each note is classified in its own call. If one fails, the notes before it are
                // already classified and later ones are not, while all of them remain committed.
                foreach (MV mv in notas)
                {
                    try
                    {
                        IList<int> seqNotas = new List<int>();
                        seqNotas.Add(mv.Seq);
                        ContRegraDAL.Classificar("I", seqNotas);
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("MVDAL - Falha na contabilização de nota.\n" + erro.Message + System.Environment.NewLine +
                                            strRetorno);
                    }
                }
            }
            return strRetorno;
        }
    }
}
