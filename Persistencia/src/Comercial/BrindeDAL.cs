/*
 * Stores and reads a points-based gift scheme in SQL Server. The Brindes table maps a product code
 * to the points it costs, BrindesPremios records gifts a clifor redeems against a sales note,
 * BrindesPontosExtras holds manual point credits and debits, and BrindesConfiguracoes holds the
 * settings row. Every method opens its own connection from RegraNegocio.Conexao and rewraps
 * failures in a new Exception that keeps only the inner message text. Write methods first run the
 * Consistir checks, which return accumulated message text, and throw when any text comes back;
 * successful writes are then logged through LoggDAL.Incluir. GetPontos derives a clifor's balance
 * from note values, extra points and past redemptions, and IncluirPremiacao depends on it through
 * ConsistirPontuacao before saving a redemption.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Comercial;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;

namespace Persistencia.Comercial
{
    /// <summary>
    /// All members are static and the class has no fields, so calls share nothing but the database
    /// and the connection string.
    /// </summary>
    public class BrindeDAL
    {

        /// <summary>
        /// Looks up the Brindes row whose Produto equals brinde.Produto.Codigo and, when found,
        /// fills brinde in place: Pontos is parsed and ProdutoDAL.Ler completes the product.
        /// Returns an empty string when found and a not-found message otherwise; database and parse
        /// errors are thrown instead.
        /// </summary>
        public static string Ler(Brinde brinde)
        {
            string msg = "";

            using (SqlConnection cn = new(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string sql = @"select top 1
      Produto, 
      Pontos
 from Brindes
where Produto = @Id ";

                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Id", brinde.Produto.Codigo));

                    // The query asks for top 1, so the loop runs at most once; achou tells an
                    // absent row apart from success.
                    bool achou = false;
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {                         
                        while (dr.Read())
                        {
                            achou = true;
                            brinde.Produto.Codigo = dr["Produto"].ToString().Trim();
                            brinde.Pontos = int.Parse(dr["Pontos"].ToString());
                            // The product is loaded only after Codigo has been overwritten with
                            // the stored, trimmed value.
                            ProdutoDAL.Ler(brinde.Produto);
                        }
                    }
                    if (!achou)
                    {
                        msg = "Não existe o brinde. " + brinde.Produto.Codigo;
                    }
                }
                catch (Exception ex)
                {
                    // Only ex.Message is carried into the new exception, so callers see one
                    // combined text and not the original exception type.
                    throw new Exception("BrindeDAL - Falha na leitura de brinde.\n" + ex.Message);
                }

                return msg;
            }
        }

        /// <summary>
        /// Returns true unless the count of Brindes rows with the trimmed code is zero. The code is
        /// trimmed but its case is kept, so whether a lower-case code matches a stored upper-case
        /// one depends on the column collation.
        /// </summary>
        public static bool Existe(string produto)
        {
            bool existe = true;

            using (SqlConnection cn = new(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    cmd.CommandText = "select count(*) from Brindes where Produto = @Produto ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Produto", produto.Trim()));
                    // count(*) returns an int in SQL Server, so the unboxing cast matches the
                    // scalar's type.
                    int registros = (int)cmd.ExecuteScalar();
                    if (registros == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("BrindeDAL - Falha em ver se existe de brinde. \n" + ex.Message);
                }

                return existe;
            }
        }

        /// <summary>
        /// Validation runs before any connection is opened: Consistir's messages are joined into
        /// one exception, then a code already present is rejected through Existe. The inserted code
        /// is trimmed and upper-cased, while the log entry uses the code as passed. Returns an
        /// empty string on success.
        /// </summary>
        public static string Incluir(Brinde brinde)
        {
            string msg = Consistir(brinde);
            if (msg != "") throw new Exception("BrindeDAL - Erros detectados.\n" + msg);
            if (Existe(brinde.Produto.Codigo))
            {
                throw new Exception("BrindeDAL - Já existe o brinde.");
            }

            using (SqlConnection cn = new(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string sql = @"insert into Brindes (
  Produto, 
  Pontos
) values ( 
  @Produto, 
  @Pontos
) ";


                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Produto", brinde.Produto.Codigo.Trim().ToUpper()));
                        cmd.Parameters.Add(new SqlParameter("@Pontos", brinde.Pontos));
                        cmd.ExecuteNonQuery();
                        // The log call sits inside the try, so a logging failure is reported as an
                        // insert failure even though the row has already been written.
                        LoggDAL.Incluir("Brinde", brinde.Produto.Codigo, "INCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("BrindeDAL - Falha na inclusão de brinde. \n" + ex.Message);
                    }

                    return "";
                }
            }
        }

        /// <summary>
        /// Same validation as Incluir, except that the code must already exist. Only Pontos is
        /// updated; the product code is the key and is matched trimmed and upper-cased. The
        /// returned msg is always empty here, because any non-empty value was thrown above.
        /// </summary>
        public static string Alterar(Brinde brinde)
        {
            string msg = Consistir(brinde);
            if (msg != "") throw new Exception("BrindeDAL - Erros detectados.\n" + msg);
            if (!Existe(brinde.Produto.Codigo))
            {
                throw new Exception("BrindeDAL - Não existe o brinde.");
            }

            using (SqlConnection cn = new(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string sql = @"update Brindes set 
 Pontos = @Pontos
where Produto = @Produto ";

                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Produto", brinde.Produto.Codigo.Trim().ToUpper()));
                        cmd.Parameters.Add(new SqlParameter("@Pontos", brinde.Pontos));
                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        LoggDAL.Incluir("Brinde", brinde.Produto.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("BrindeDAL - Falha na alteração de brinde. \n" + ex.Message);
                    }

                    return msg;
                }
            }
        }

        /// <summary>
        /// Deletes the Brindes row for the code after Existe confirms it; no Consistir check runs,
        /// so the product does not need to exist in Produtos anymore. The code is trimmed but not
        /// upper-cased in the delete, and this statement leaves BrindesPremios rows for the product
        /// as they are.
        /// </summary>
        public static string Excluir(Brinde brinde)
        {
            string msg = "";

            if (!Existe(brinde.Produto.Codigo))
            {
                throw new Exception("BrindeDAL - Não existe o brinde.");
            }

            using (SqlConnection cn = new(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        // The interpolated string has no holes; the code reaches the statement
                        // only as the @Produto parameter.
                        string sql = $" delete from Brindes where Produto = @Produto ";

                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Produto", brinde.Produto.Codigo.Trim()));
                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("Brinde", brinde.Produto.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoDAL - Falha na exclusão de brinde. \n" + ex.Message);
                    }

                    return msg;
                }
            }
        }

        /// <summary>
        /// Records a clifor redeeming a gift. All four checks always run and their messages
        /// accumulate, so one exception can list several problems. ConsistirNota requires the note
        /// to be an outgoing note of that clifor that contains the product.
        /// </summary>
        public static string IncluirPremiacao(BrindePremio brinde)
        {
            string msg = "";

            msg += ConsistirClifor(brinde.CodClifor);
            msg += ConsistirProduto(brinde.CodProduto);
            msg += ConsistirNota(brinde.SeqNota.ToString(), brinde.CodClifor, brinde.CodProduto);
            // ConsistirPontuacao fills this object through GetPontos, so after it returns
            // PontosProduto and PontosSaldo hold values read from the database.
            BrindePontuacao pontuacao = new BrindePontuacao();
            pontuacao.CodClifor = brinde.CodClifor;
            pontuacao.CodProduto = brinde.CodProduto;//preenche qtde de pontos que o produto vale
            msg += ConsistirPontuacao(pontuacao);

            if (msg != "") throw new Exception("BrindeDAL - Erros detectados.\n" + msg);

            // The points charged are the gift's current price from Brindes, not a value the caller
            // supplies. Example: a saldo of 150 and a price of 100 pass the check and 100 is
            // stored; a saldo of 90 would have thrown above.
            brinde.PontosUtilizados = pontuacao.PontosProduto;
            using (SqlConnection cn = new(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string sql = @"insert into BrindesPremios (
  Clifor, 
  Produto,
  PontosUtilizados, 
  Data,
  SeqNota
) values (
  @Clifor,
  @Produto, 
  @PontosUtilizados, 
  @Data,
  @SeqNota
) ";

                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Clifor", brinde.CodClifor.Trim().ToUpper()));
                        cmd.Parameters.Add(new SqlParameter("@Produto", brinde.CodProduto.Trim().ToUpper()));
                        cmd.Parameters.Add(new SqlParameter("@PontosUtilizados", brinde.PontosUtilizados));
                        // Data comes from the caller; GetPontos only subtracts redemptions dated
                        // on or after the configured start date, so this value decides whether the
                        // redemption lowers later balances.
                        cmd.Parameters.Add(new SqlParameter("@Data", brinde.Data));
                        cmd.Parameters.Add(new SqlParameter("@SeqNota", brinde.SeqNota));
                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("Brinde", brinde.CodClifor + " " + brinde.CodProduto, "INCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("BrindeDAL - Falha na inclusão de brinde concedido a cliente. \n" + ex.Message);
                    }

                    return "";
                }
            }
        }

        /// <summary>
        /// Credits extra points to a clifor and, when CodCliforDebitado is not blank, writes a
        /// matching negative row for that second clifor. A blank debited code skips both its check
        /// and the second insert. Returns an empty string on success.
        /// </summary>
        public static string IncluirPontosExtra(BrindePontoExtra ponto)
        {
            string msg = "";

            msg += ConsistirClifor(ponto.CodClifor);
            msg += ConsistirCliforDebitado(ponto.CodCliforDebitado);
            msg += ConsistirPontosExtra(ponto.Pontos.ToString());
            msg += ConsistirObservacao(ponto.Observacao);

            if (msg != "") throw new Exception("BrindeDAL - Erros detectados na gravação de pontos extras.\n" + msg);

            using (SqlConnection cn = new(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string sql = @"insert into BrindesPontosExtras (
  Clifor, 
  Data,
  Pontos, 
  Observacao
) values (
  @Clifor,
  @Data, 
  @Pontos, 
  @Observacao
) ";

                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Clifor", ponto.CodClifor.Trim().ToUpper()));
                        cmd.Parameters.Add(new SqlParameter("@Pontos", ponto.Pontos));
                        cmd.Parameters.Add(new SqlParameter("@Data", ponto.Data));
                        cmd.Parameters.Add(new SqlParameter("@Observacao", ponto.Observacao.Trim()));
                        cmd.ExecuteNonQuery();

                        // Example: 50 points credited to A with B as the debited clifor gives a
                        // +50 row for A and a -50 row for B. ponto.Pontos is negated in place, so
                        // the caller's object holds -50 afterwards.
                        if (ponto.CodCliforDebitado.Trim() != "")
                        {
                            ponto.Pontos = (int)(ponto.Pontos * -1);
                            sql = @"insert into BrindesPontosExtras (
  Clifor, 
  Data,
  Pontos, 
  Observacao
) values (
  @Clifor,
  @Data, 
  @Pontos, 
  @Observacao
) ";

                            cmd.CommandText = sql;
                            cmd.Parameters.Clear();
                            cmd.Parameters.Add(new SqlParameter("@Clifor", ponto.CodCliforDebitado.Trim().ToUpper()));
                            cmd.Parameters.Add(new SqlParameter("@Pontos", ponto.Pontos));
                            cmd.Parameters.Add(new SqlParameter("@Data", ponto.Data));
                            cmd.Parameters.Add(new SqlParameter("@Observacao", ponto.Observacao.Trim()));
                            cmd.ExecuteNonQuery();
                        }

                        // Only the credited clifor is named in the log entry, even when a debit
                        // row was written too.
                        LoggDAL.Incluir("BrindePontosExtras", ponto.CodClifor, "INCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("BrindeDAL - Falha na inclusão de pontos extras concedido a cliente. \n" + ex.Message);
                    }

                    return "";
                }
            }
        }

        // Consistir

        public static string Consistir(Brinde brinde)
        {
            // Checks the brinde's product code against Produtos and its Pontos through
            // ConsistirPontos, concatenating the messages; an empty result means valid. Exceptions
            // thrown by the lookups are rewrapped, not turned into messages.
            string msg = "";

            try
            {
                msg += ConsistirProduto(brinde.Produto.Codigo);
                msg += ConsistirPontos(brinde.Pontos.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("BrindeDAL - Falha na consistência de brinde. \n" + ex.Message);
            }

            return msg;
        }

        /// <summary>
        /// Returns a one-line message ending in a newline when ProdutoDAL.Existe rejects the code,
        /// otherwise empty; the trailing newline lets several check results be concatenated into a
        /// readable list.
        /// </summary>
        public static string ConsistirProduto(string codigo)
        {
            string msg = "";
            if (!ProdutoDAL.Existe(codigo))
            {
                msg = "Produto inválido. " + codigo + System.Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// Delegates to Util.ConsistirNum with 8, 0 and 99999999 and replaces whatever text it
        /// returns with a single message that quotes the value.
        /// </summary>
        public static string ConsistirPontos(string x)
        {
            string msg = Modelo._Util.Util.ConsistirNum(x, 8, 0, 99999999);
            if (msg != "") msg = "Número de pontos inválido. " + x + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Works like ConsistirPontos but calls ConsistirNum with its default arguments, so the
        /// accepted values are whatever that overload allows.
        /// </summary>
        public static string ConsistirPontosExtra(string x)
        {
            string msg = Modelo._Util.Util.ConsistirNum(x);
            if (msg != "") msg = "Número de pontos extra inválido. " + x + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Runs the full GetPontos computation, which fills the passed object, and fails only when
        /// the balance is below the gift's price; equal values pass, for example a saldo of 100
        /// against a price of 100.
        /// </summary>
        public static string ConsistirPontuacao(BrindePontuacao pontuacao)
        {
            GetPontos(pontuacao);
            if (pontuacao.PontosSaldo < pontuacao.PontosProduto) return "Pontos insuficientes para aquisição do brinde. " + System.Environment.NewLine;
            else return "";

        }

        /// <summary>
        /// Returns on the first failing rule, in this order: numeric form, note found by MVDAL.Ler,
        /// the note's Agente equals clifor, Fato is 'SAI', and the product appears among the note's
        /// items. Code comparisons ignore case and surrounding spaces.
        /// </summary>
        public static string ConsistirNota(string nota, string clifor, string produto)
        {
            string msg = "";
            if (Modelo._Util.Util.ConsistirNum(nota, 0, 0, 9999999) != "")
            {
                return "Número de nota inválido. " + nota + System.Environment.NewLine;
            }
            else
            {
                // int.Parse is reached only after ConsistirNum accepted the text.
                var mv = new MV
                {
                    Seq = int.Parse(nota)
                };

                // MVDAL.Ler fills mv in place; as used here, any non-empty return is treated as
                // the note not existing.
                msg = MVDAL.Ler(mv);

                if (msg != "")
                {
                    return "Nota não existe. " + nota + System.Environment.NewLine;
                }

                if (mv.Agente.Codigo.ToUpper().Trim() != clifor.ToUpper().Trim())
                {
                    return "Nota não é deste cliente. " + nota + System.Environment.NewLine;
                }

                if (mv.Fato != "SAI")
                {
                    return "Nota não é de saída. " + nota + System.Environment.NewLine;
                }

                // The loop stops at the first matching item, so a note without items fails this
                // rule.
                bool achou = false;
                foreach (MVItem item in mv.Itens)
                {
                    if (item.Produto.Codigo.ToUpper().Trim() == produto.ToUpper().Trim())
                    {
                        achou = true;
                        break;
                    }
                }

                if (!achou)
                {
                    return "O produto brinde não consta desta nota. " + nota + System.Environment.NewLine;
                }

                // msg is empty here, as every non-empty case has already returned.
                return msg;
            }
        }

        /// <summary>
        /// A blank code is passed to CliforDAL.Existe like any other; unlike
        /// ConsistirCliforDebitado, there is no blank exemption.
        /// </summary>
        public static string ConsistirClifor(string x)
        {
            string msg = "";
            if (!CliforDAL.Existe(x))
            {
                msg = "Clifor inválido. " + x + System.Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// A blank code means no clifor is debited and is valid; a non-blank code must exist.
        /// </summary>
        public static string ConsistirCliforDebitado(string x)
        {
            string msg = "";
            if (x.Trim() != "")
            {
                if (!CliforDAL.Existe(x))
                {
                    msg = "Clifor debitado inválido. " + x + System.Environment.NewLine;
                }
            }

            return msg;
        }

        /// <summary>
        /// Delegates to Util.ConsistirAlfaBranco with 120 and replaces its text with a single
        /// message that quotes the value.
        /// </summary>
        public static string ConsistirObservacao(string x)
        {
            string msg = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 120) != "")
            {
                msg = "Observação inválida. " + x + System.Environment.NewLine;
            }

            return msg;
        }

        // Coletar

        public static IList<Brinde> GetBrindes()
        {
            // Lists every gift with its product name, ordered by product code. The inner join
            // drops any Brindes row whose code has no Produtos row, so the result can be shorter
            // than the table.
            IList<Brinde> brindes = new List<Brinde>();

            using (SqlConnection cn = new(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string sql = @"select 
      Brindes.Produto,  
      Produtos.Nome,  
      Brindes.Pontos
 from Brindes 
      inner join Produtos
        on Produtos.Codigo = Brindes.Produto
order by Brindes.Produto";
                    cmd.CommandText = sql;

                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Brinde brinde = new Brinde();
                            brinde.Produto.Codigo = dr["Produto"].ToString().Trim();
                            brinde.Produto.Nome = dr["Nome"].ToString().Trim();
                            brinde.Pontos = int.Parse(dr["Pontos"].ToString());
                            brindes.Add(brinde);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("BrindeDAL - Falha na coleta de brindes. \n" + ex.Message);
                }

                return brindes;
            }
        }

        /// <summary>
        /// Lists the clifor's redemptions dated on or after data, oldest first. Redemptions whose
        /// product is missing from Produtos are dropped by the inner join, and CodClifor is not
        /// filled on the returned items.
        /// </summary>
        public static IList<BrindePremio> GetPremiacoes(string cliente, DateTime data)
        {
            IList<BrindePremio> brindes = new List<BrindePremio>();

            using (SqlConnection cn = new(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string sql = @"select 
      BrindesPremios.Produto,  
      Produtos.Nome,  
      BrindesPremios.PontosUtilizados, 
      BrindesPremios.Data,
      BrindesPremios.SeqNota
 from BrindesPremios
      inner join Produtos
        on Produtos.Codigo = BrindesPremios.Produto
where BrindesPremios.Clifor = @Clifor
  and BrindesPremios.Data >= @Data
order by BrindesPremios.Data";
                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Clifor", cliente.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Data", data));
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            BrindePremio brinde = new BrindePremio();
                            brinde.CodProduto = dr["Produto"].ToString().Trim();
                            brinde.NomeProduto = dr["Nome"].ToString().Trim();
                            brinde.PontosUtilizados = int.Parse(dr["PontosUtilizados"].ToString());
                            brinde.Data = DateTime.Parse(dr["Data"].ToString());
                            brinde.SeqNota = int.Parse(dr["SeqNota"].ToString());
                            brindes.Add(brinde);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("BrindeDAL - Falha na coleta de premiações. \n" + ex.Message);
                }

                return brindes;
            }
        }

        /// <summary>
        /// Fills pontuacao with the clifor's balance; CodClifor and CodProduto must be set. On one
        /// connection and command it reads the configuration, sums item values of qualifying
        /// outgoing notes since DataInicial, subtracts item values of qualifying incoming notes,
        /// reads extra points and redeemed points since the same date, turns value into points,
        /// then reads the product's price. Every clifor code is trimmed and upper-cased.
        /// </summary>
        public static void GetPontos(BrindePontuacao pontuacao)
        {
            using (SqlConnection cn = new(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    BrindeConfiguracao configuracao = new BrindeConfiguracao();
                    // LerConfiguracao's return value is ignored; with no configuration row,
                    // DataInicial and ValorPonto keep whatever a new BrindeConfiguracao starts
                    // with.
                    LerConfiguracao(configuracao);

                    pontuacao.Valor = 0;
                    string sql = @"select 
      coalesce(sum(MVItens.Valor), 0) as Valor  
 from MVItens 
      inner join MV
        on MV.Seq = MVItens.SeqNota
       and MV.DataEmissao >= @DataInicial
       and MV.Fato = 'SAI'
       and MV.Status = 'N'
       and MV.TipoNota <> 'R'";

                    // Util.GetWhere builds text from MV.Operacao and the configured operations
                    // list; it is appended inside the join condition on MV and before the join on
                    // MVClifor, so its output has to fit that position.
                    sql += Modelo._Util.Util.GetWhere("MV.Operacao", configuracao.OperacoesSomadasLista?.Trim());

                    sql += "      inner join MVClifor ";
                    sql += "        on MVClifor.SeqNota = MVItens.SeqNota ";
                    // The MVClifor join keeps only items of notes linked to this clifor.
                    sql += "       and MVClifor.Clifor = @Clifor ";

                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@DataInicial", configuracao.DataInicial));
                    cmd.Parameters.Add(new SqlParameter("@Clifor", pontuacao.CodClifor.Trim().ToUpper()));
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        // coalesce makes the sum return one row even when nothing matches, so
                        // Valor is 0 in that case.
                        while (dr.Read())
                        {
                            pontuacao.Valor = decimal.Parse(dr["Valor"].ToString());
                        }
                    }

                    sql = @"select 
      coalesce(sum(MVItens.Valor), 0) as Valor  
 from MVItens 
      inner join MV
        on MV.Seq = MVItens.SeqNota
       and MV.DataEmissao >= @DataInicial
       and MV.Fato = 'ENT'
       and MV.Status = 'N'
       and MV.TipoNota <> 'R'";

                    // Incoming notes use the subtracted-operations list, and their value is taken
                    // off the sales total read above.
                    sql += Modelo._Util.Util.GetWhere("MV.Operacao", configuracao.OperacoesSubtraidasLista?.Trim());

                    sql += "      inner join MVClifor ";
                    sql += "        on MVClifor.SeqNota = MVItens.SeqNota ";
                    sql += "       and MVClifor.Clifor = @Clifor ";

                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@DataInicial", configuracao.DataInicial));
                    cmd.Parameters.Add(new SqlParameter("@Clifor", pontuacao.CodClifor.Trim().ToUpper()));
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            decimal subtrair = decimal.Parse(dr["Valor"].ToString());
                            pontuacao.Valor -= subtrair;
                        }
                    }


                    //pontos extras do cliente
                    pontuacao.PontosExtras = 0;
                    sql = @"select 
       coalesce(sum(Pontos), 0) as Pontos 
  from BrindesPontosExtras
 where Clifor = @Clifor
   and Data >= @Data";
                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Clifor", pontuacao.CodClifor.Trim().ToUpper()));
                    cmd.Parameters.Add(new SqlParameter("@Data", configuracao.DataInicial));
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Extra points include the negative debit rows written by
                            // IncluirPontosExtra, so this sum can be below zero.
                            pontuacao.PontosExtras = int.Parse(dr["Pontos"].ToString());
                        }
                    }

                    //pontos que foram trocados por produtos também precisam ser descontados
                    pontuacao.PontosUtilizados = 0;
                    sql = @"select 
       coalesce(sum(BrindesPremios.PontosUtilizados), 0) as PontosUtilizados  
  from BrindesPremios
 where BrindesPremios.Clifor = @Clifor
   and BrindesPremios.Data >= @DataInicial";
                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Clifor", pontuacao.CodClifor.Trim().ToUpper()));
                    cmd.Parameters.Add(new SqlParameter("@DataInicial", configuracao.DataInicial));
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            pontuacao.PontosUtilizados = int.Parse(dr["PontosUtilizados"].ToString());
                        }
                    }


                    // Example: a Valor of 1200 and a ValorPonto of 10 give 120 points. When Valor
                    // or ValorPonto is not positive, neither Pontos nor PontosVendas is assigned
                    // here.
                    if (pontuacao.Valor > 0)//divide - sem valor unitario não faz sentido dividir
                    {
                        if (configuracao.ValorPonto > 0)
                        {
                            pontuacao.Pontos = (int)Modelo._Util.Util.Truncar(pontuacao.Valor / configuracao.ValorPonto);
                            pontuacao.PontosVendas = (int)Modelo._Util.Util.Truncar(pontuacao.Valor / configuracao.ValorPonto);
                        }
                    }

                    //pontos extras do cliente
                    pontuacao.Pontos += pontuacao.PontosExtras;

                    //saldo de pontos
                    pontuacao.PontosSaldo = pontuacao.Pontos - pontuacao.PontosUtilizados;
                    // Example: 120 sales points plus 30 extra points with 100 already redeemed
                    // give a saldo of 50; a negative result, possible through debits, is reported
                    // as 0.
                    if (pontuacao.PontosSaldo < 0)
                    {
                        pontuacao.PontosSaldo = 0;
                    }


                    //pontos produto
                    pontuacao.PontosProduto = 0;
                    // A product with no Brindes row sums to 0, so its price comes out as 0.
                    sql = @"select 
       coalesce(sum(Brindes.Pontos), 0) as Pontos 
  from Brindes
 where Brindes.Produto = @Produto";

                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Produto", pontuacao.CodProduto.Trim().ToUpper()));
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            pontuacao.PontosProduto = int.Parse(dr["Pontos"].ToString());
                        }
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("BrindeDAL - Falha na apuração de pontos. \n" + ex.Message);
                }
            }

        }

        /// <summary>
        /// Returns the clifor's history: extra-point rows plus one row per redemption, labelled
        /// 'Prêmio: ' and the product name, newest first because column 1 is Data. No date filter
        /// applies here, unlike GetPontos, and redemption points appear positive as stored. Union,
        /// not Union All, merges rows identical in date, points and text.
        /// </summary>
        public static IList<BrindePontoExtra> GetPontosExtras(string cliente)
        {
            IList<BrindePontoExtra> pontos = new List<BrindePontoExtra>();

            using (SqlConnection cn = new(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    //dados que foram inseridos
                    //e dados de débitos que foram utilizados em prêmios
                    string sql = @"select 
      Data,  
      Pontos,  
      Observacao
 from BrindesPontosExtras
where Clifor = @Clifor

Union

select 
      Data,  
      PontosUtilizados as Pontos,  
      ('Prêmio: ' + (select rtrim(Nome) from Produtos where Codigo = BrindesPremios.Produto)) as Observacao
 from BrindesPremios
where Clifor = @Clifor

order by 1 desc";
                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Clifor", cliente.Trim()));
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            BrindePontoExtra ponto = new BrindePontoExtra();
                            ponto.Data = DateTime.Parse(dr["Data"].ToString());
                            ponto.Pontos = int.Parse(dr["Pontos"].ToString());
                            ponto.Observacao = dr["Observacao"].ToString().Trim();
                            pontos.Add(ponto);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("BrindeDAL - Falha na coleta de pontos extras. \n" + ex.Message);
                }

                return pontos;
            }
        }

        /// <summary>
        /// Fills configuracao from the first BrindesConfiguracoes row and returns 'Não existe. '
        /// when there is none, leaving the object untouched. DataInicial is not stored in the
        /// table; it is derived on each read.
        /// </summary>
        public static string LerConfiguracao(BrindeConfiguracao configuracao)
        {
            string msg = "";

            using (SqlConnection cn = new(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string sql = @"select top 1 
      DiasExpiracao,
      ValorPonto,
      OperacoesSomadasLista,
      OperacoesSubtraidasLista,
      PerfisLista
 from BrindesConfiguracoes";

                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();

                    bool achou = false;
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            achou = true;
                            configuracao.DiasExpiracao = int.Parse(dr["DiasExpiracao"].ToString());
                            // Example: a DiasExpiracao of 90 sets DataInicial to midnight 90 days
                            // before the current local date; notes, extra points and redemptions
                            // older than that stop counting in GetPontos.
                            configuracao.DataInicial = DateTime.Now.AddDays(-configuracao.DiasExpiracao).Date;
                            configuracao.ValorPonto = decimal.Parse(dr["ValorPonto"].ToString());
                            configuracao.OperacoesSomadasLista = dr["OperacoesSomadasLista"].ToString().Trim();
                            configuracao.OperacoesSubtraidasLista = dr["OperacoesSubtraidasLista"].ToString().Trim();
                            configuracao.PerfisLista = dr["PerfisLista"].ToString().Trim();
                        }
                    }
                    if (!achou)
                    {
                        msg = "Não existe. ";
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("BrindeConfiguracaoDAL - Falha na leitura de configuração de brinde.\n" + ex.Message);
                }

                return msg;
            }
        }

        /// <summary>
        /// Replaces the stored configuration with the given one; DataInicial is not written because
        /// LerConfiguracao recomputes it. The three list fields are trimmed, so a null list throws
        /// inside the try and is reported as an edit failure.
        /// </summary>
        public static string EditarConfiguracao(BrindeConfiguracao configuracao)
        {
            using (SqlConnection cn = new(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    SqlTransaction tr = cn.BeginTransaction();
                    cmd.Transaction = tr;
                    try
                    {
                        // Every existing configuration row is removed, so the insert below leaves
                        // a single row. The delete and the insert run in one transaction, so a
                        // failed insert leaves the old rows in place.
                        string sql = $" delete from BrindesConfiguracoes ";
                        cmd.CommandText = sql;
                        cmd.ExecuteNonQuery();
                        sql = @"insert into BrindesConfiguracoes (
  Filial, 
  ValorPonto,
  DiasExpiracao, 
  OperacoesSomadasLista,
  OperacoesSubtraidasLista,
  PerfisLista
) values ( 
  @Filial, 
  @ValorPonto,
  @DiasExpiracao, 
  @OperacoesSomadasLista,
  @OperacoesSubtraidasLista,
  @PerfisLista
) ";


                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();
                        // Filial is always written as an empty string.
                        cmd.Parameters.Add(new SqlParameter("@Filial", ""));
                        cmd.Parameters.Add(new SqlParameter("@ValorPonto", configuracao.ValorPonto));
                        cmd.Parameters.Add(new SqlParameter("@DiasExpiracao", configuracao.DiasExpiracao));
                        cmd.Parameters.Add(new SqlParameter("@OperacoesSomadasLista", configuracao.OperacoesSomadasLista.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@OperacoesSubtraidasLista", configuracao.OperacoesSubtraidasLista.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@PerfisLista", configuracao.PerfisLista.Trim()));

                        cmd.ExecuteNonQuery();
                        // The log call follows Commit, so a logging failure throws after the new
                        // configuration is already saved.
                        tr.Commit();
                        LoggDAL.Incluir("BrindeConfiguracao", "", "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("BrindeConfiguracaoDAL - Falha edição de configuração de brinde. \n" + ex.Message);
                    }
                }

                return "";
            }
        }
    }
}
