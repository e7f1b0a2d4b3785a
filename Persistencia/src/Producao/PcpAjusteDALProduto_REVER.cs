/*
 * Reads and maintains rows of PcpAjustes, each a quantity band (QuantidadeInf to QuantidadeSup)
 * for a code, paired with a multiplicative FatorAjuste, and applies that factor to a production
 * quantity. Every method opens its own SqlConnection from
 * Modelo.Configuracao.RegraNegocio.Conexao, runs one parameterized statement and disposes the
 * connection, so calls share no state apart from the database. Reads map columns to PcpAjuste
 * through the Util converters, storing the Codigo column in the Fase property. Incluir and Alterar
 * first run Consistir and then the duplicate check Existe before writing, and each write records a
 * log entry through LoggDAL. Database failures are rewrapped as a plain Exception that carries
 * only the inner message.
 */
using Modelo;
using Modelo._Util;
using Modelo.Producao;

using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Data.SqlClient;

namespace Persistencia.Producao
{
	/// <summary>
	/// All members are static and the class has no fields, so its methods can be called in any
	/// order and from several callers without setup.
	/// </summary>
	public class PcpAjusteDALProduto_REVER
    {


        /// <summary>
        /// Returns every band in the table, grouped by code and, within a code, ordered by lower
        /// and then upper bound; an empty table gives an empty list, never null.
        /// </summary>
        public static List<PcpAjuste> Listar()
        {
            
            List<PcpAjuste> lista = new List<PcpAjuste>();

			string _cmd_txt = @$"select 
    Seq,
    Codigo,
    QuantidadeInf,
    QuantidadeSup,
    FatorAjuste
from PcpAjustes
order by Codigo,QuantidadeInf, QuantidadeSup";

			// cria uma nova conexão usando a string de conexão do configurador de conexão (com criptografia)
			using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                // CreateCommand already binds the command to this connection, so the following
                // assignment leaves it unchanged.
                SqlCommand cmd = conexao.CreateCommand();
                cmd.Connection = conexao;


                try
                {
                    cmd.CommandText = _cmd_txt;

                    // The connection is opened inside the try, so a failure to connect is also
                    // reported with the read-failure message.
                    conexao.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            PcpAjuste ajuste = new PcpAjuste();

                            ajuste.Seq = Util.ConverteParaInteiro64(reader["Seq"]);
                            ajuste.Fase = Util.ConverteParaString(reader["Codigo"]);
                            ajuste.QuantidadeInf = Util.ConverteParaDecimal(reader["QuantidadeInf"]);
                            ajuste.QuantidadeSup = Util.ConverteParaDecimal(reader["QuantidadeSup"]);
                            ajuste.FatorAjuste = Util.ConverteParaDecimal(reader["FatorAjuste"]);

                            lista.Add(ajuste);
                        }
                    };
                }
                catch (Exception ex)
                {
                    // The new exception holds only the inner message text, so callers can tell
                    // failures apart only by message, not by exception type.
                    throw new Exception($"PcpAjusteDAL - Falha na leitura de estado. \n{ex.Message}");
                }

                // Returning from inside the using disposes the reader's connection before the list
                // reaches the caller.
                return lista;
            }
        }
        
        /// <summary>
        /// Returns the bands whose Codigo equals the given engineering phase Id, but only when
        /// PcpEngenhariasFases has that Id for the given product; otherwise the inner join yields
        /// an empty list. All rows share one code, so ordering is by bounds alone. If several phase
        /// rows match both conditions, each band appears once per matching row.
        /// </summary>
        public static List<PcpAjuste> Listar(string codigoProduto, string idFaseEngenharia)
        {
            
            List<PcpAjuste> lista = new List<PcpAjuste>();

			string _cmd_txt = @$"select 
    PcpAjustes.Seq,
    PcpAjustes.Codigo,
    PcpAjustes.QuantidadeInf,
    PcpAjustes.QuantidadeSup,
    PcpAjustes.FatorAjuste
from PcpAjustes                                
inner join PcpEngenhariasFases on Produto = @CodigoProduto and PcpAjustes.Codigo = PcpEngenhariasFases.Id  and PcpEngenhariasFases.Id = @IdFaseEngenharia
order by QuantidadeInf, QuantidadeSup";

			// cria uma nova conexão usando a string de conexão do configurador de conexão (com criptografia)
			using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                SqlCommand cmd = conexao.CreateCommand();
                cmd.Connection = conexao;


                try
                {
                    cmd.CommandText = _cmd_txt;
                    cmd.Parameters.Add(new SqlParameter("@CodigoProduto", codigoProduto));
                    cmd.Parameters.Add(new SqlParameter("@IdFaseEngenharia", idFaseEngenharia));

                    conexao.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            PcpAjuste ajuste = new PcpAjuste();

                            ajuste.Seq = Util.ConverteParaInteiro64(reader["Seq"]);
                            ajuste.Fase = Util.ConverteParaString(reader["Codigo"]);
                            ajuste.QuantidadeInf = Util.ConverteParaDecimal(reader["QuantidadeInf"]);
                            ajuste.QuantidadeSup = Util.ConverteParaDecimal(reader["QuantidadeSup"]);
                            ajuste.FatorAjuste = Util.ConverteParaDecimal(reader["FatorAjuste"]);

                            lista.Add(ajuste);
                        }
                    };
                }
                catch (Exception ex)
                {
                    throw new Exception($"PcpAjusteDAL - Falha na leitura de estado. \n{ex.Message}");
                }

                return lista;
            }
        }

        /// <summary>
        /// Multiplies the quantity by the factor of the band that contains it. When no band
        /// matches, LerFatorAjuste returns 1 and the quantity comes back unchanged. Example:
        /// quantity 200 in a band 101 to 500 with factor 1.05 gives 210.
        /// </summary>
        public static decimal CalculaQuantidadeComFatorAjuste(string seqFase, decimal quantidadeProducao)
        {
            decimal fatorAjuste = LerFatorAjuste(seqFase, quantidadeProducao);

            return quantidadeProducao * fatorAjuste;
        }
        /// <summary>
        /// Same calculation as the overload above, but the factor is found through the product and
        /// phase code of a work order instead of a phase key.
        /// </summary>
        public static decimal CalculaQuantidadeComFatorAjuste(string codigoProdutoProducao, string codigoFase, decimal quantidadeProducao)
        {
            decimal fatorAjuste = LerFatorAjuste(codigoProdutoProducao, codigoFase, quantidadeProducao);

            return quantidadeProducao * fatorAjuste;
        }

        /// <summary>
        /// Starts from a factor of 1, so a quantity outside every band for this code is left
        /// unadjusted. BETWEEN includes both ends: with bands 1 to 100 and 100 to 500, a quantity
        /// of 100 matches both.
        /// </summary>
        public static decimal LerFatorAjuste(string seqFase, decimal quantidadeProducao)
        {
            decimal fatorAjuste = 1;

			string _cmd_txt = @$"select 
    FatorAjuste 
from PcpAjustes
where 
    Codigo = @SeqFase and
    (@QuantidadeProducao between QuantidadeInf and QuantidadeSup)";

			// cria uma nova conexão usando a string de conexão do configurador de conexão (com criptografia)
			using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                // Here the connection opens before the try, so a connection failure reaches the
                // caller as the original exception rather than the wrapped message.
                conexao.Open();

                SqlCommand cmd = conexao.CreateCommand();
                cmd.Connection = conexao;

                try
                {
                    cmd.CommandText = _cmd_txt;

                    cmd.Parameters.Add(new SqlParameter("@SeqFase", seqFase));
                    cmd.Parameters.Add(new SqlParameter("@QuantidadeProducao", quantidadeProducao));

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // Each row read overwrites the factor, so when several bands match, the
                        // last row returned wins; the query has no ORDER BY, so that order is not
                        // fixed by the statement.
                        while (reader.Read())
                        {
                            fatorAjuste = Util.ConverteParaDecimal(reader["FatorAjuste"]);
                        }
                    };
                }
                catch (Exception ex)
                {
                    throw new Exception($"PcpAjusteDAL - Falha na leitura de fator de ajuste de fase. \n{ex.Message}");
                }

                return fatorAjuste;
            }
        }
        /// <summary>
        /// Finds the factor by joining PcpAjustes.Codigo to PcpOSFases.Seq, keeping phases with the
        /// given code that belong to a PcpOS whose product is the given one, and then filters by
        /// quantity band. Only FatorAjuste is read from the selected columns. The default is 1 when
        /// nothing matches. When several work orders or bands match, the last row read wins, as in
        /// the overload above.
        /// </summary>
        public static decimal LerFatorAjuste(string codigoProdutoProducao, string codigoFase, decimal quantidadeProducao)
        {
            decimal fatorAjuste = 1;

			string _cmd_txt = @$"SELECT 
	PcpAjustes.Seq as SeqFase,
	PcpAjustes.Codigo as Fase,
	PcpAjustes.QuantidadeInf,
	PcpAjustes.QuantidadeSup,
	PcpAjustes.FatorAjuste
FROM PcpAjustes
INNER JOIN PcpOSFases ON PcpOSFases.Seq = PcpAjustes.Codigo AND PcpOSFases.Codigo = @CodigoFase
INNER JOIN PcpOS ON PcpOS.Numero = PcpOSFases.OS AND PcpOS.Produto = @CodigoProduto
WHERE @QuantidadeProducao BETWEEN PcpAjustes.QuantidadeInf AND PcpAjustes.QuantidadeSup";

			// cria uma nova conexão usando a string de conexão do configurador de conexão (com criptografia)
			using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();

                SqlCommand cmd = conexao.CreateCommand();
                cmd.Connection = conexao;

                try
                {
                    cmd.CommandText = _cmd_txt;

                    cmd.Parameters.Add(new SqlParameter("@CodigoFase", codigoFase));
                    cmd.Parameters.Add(new SqlParameter("@CodigoProduto", codigoProdutoProducao));
                    cmd.Parameters.Add(new SqlParameter("@QuantidadeProducao", quantidadeProducao));

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            fatorAjuste = Util.ConverteParaDecimal(reader["FatorAjuste"]);
                        }
                    };
                }
                catch (Exception ex)
                {
                    throw new Exception($"PcpAjusteDAL - Falha na leitura de fator de ajuste de fase. \n{ex.Message}");
                }

                return fatorAjuste;
            }
        }

        /// <summary>
        /// Reports whether a row with the same code and exactly the same bounds exists. This is an
        /// equality test, not an overlap test: bands 1 to 100 and 50 to 150 for one code both pass.
        /// A seqAjuste of 0 counts every row, which is how Incluir calls it; a nonzero value leaves
        /// out that row, so Alterar does not count the record being edited.
        /// </summary>
        public static bool Existe(string codigo, decimal quantidadeInf, decimal quantidadeSup, long seqAjuste = 0)
        {
            // Starts as true; only a count of exactly zero turns it false.
            bool existe = true;

            // The Seq exclusion is added to the statement only when seqAjuste is nonzero.
            string _cmd_txt = $@"select count(*) 
from PcpAjustes 
where 
    Codigo = @Codigo 
    and QuantidadeInf = @QuantidadeInf 
    and QuantidadeSup = @QuantidadeSup 
    { (seqAjuste == 0 ? "" : $" and Seq <> {seqAjuste} ") }";


			// cria uma nova conexão usando a string de conexão do configurador de conexão (com criptografia)
			using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                SqlCommand cmd = conexao.CreateCommand();
                cmd.Connection = conexao;

                try
                {
                    cmd.CommandText = _cmd_txt;
                    cmd.Parameters.Clear();

                    cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    cmd.Parameters.Add(new SqlParameter("@QuantidadeInf", quantidadeInf));
                    cmd.Parameters.Add(new SqlParameter("@QuantidadeSup", quantidadeSup));

                    conexao.Open();

                    // count(*) returns an int in SQL Server, so ExecuteScalar yields a boxed int
                    // and the cast holds.
                    int Contador = (int)cmd.ExecuteScalar();

                    if(Contador == 0)
                    {
                        existe = false;
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception($"PcpAjusteDAL - Falha em ver se existe de ajuste. \n{ex.Message}");
                }

                return existe;

            }
        }

        /// <summary>
        /// Returns the Seq of a row with the same code and bounds as ajuste, or 0 when none exists.
        /// ajuste.Seq itself is not used in the filter. top 1 without ORDER BY means the statement
        /// does not fix which Seq is returned if duplicates exist.
        /// </summary>
        public static long RetornaSeqAjusteExistente(PcpAjuste ajuste)
        {

            string _cmd_txt = $@"select top 1
    seq
from PcpAjustes 
where 
    Codigo = @Codigo 
    and QuantidadeInf = @QuantidadeInf 
    and QuantidadeSup = @QuantidadeSup ";

            long seqAjuste = 0;

            // cria uma nova conexão usando a string de conexão do configurador de conexão (com criptografia)
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                SqlCommand cmd = conexao.CreateCommand();
                cmd.Connection = conexao;

                try
                {
                    cmd.CommandText = _cmd_txt;
                    cmd.Parameters.Clear();

                    cmd.Parameters.Add(new SqlParameter("@Codigo", ajuste.Fase));
                    cmd.Parameters.Add(new SqlParameter("@QuantidadeInf", ajuste.QuantidadeInf));
                    cmd.Parameters.Add(new SqlParameter("@QuantidadeSup", ajuste.QuantidadeSup));

                    conexao.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            seqAjuste = Util.ConverteParaInteiro64(reader["Seq"]);
                        }
                    }

                    // The return is inside the try, so any read failure before it is rewrapped
                    // with the existence-check message.
                    return seqAjuste;
                }
                catch (Exception ex)
                {
                    throw new Exception($"PcpAjusteDAL - Falha em ver se existe de ajuste. \n{ex.Message}");
                }

            }
        }

        /// <summary>
        /// Checks by key only, counting rows whose Seq equals the given value. The connection opens
        /// before the try, so connection failures are not rewrapped.
        /// </summary>
        public static bool Existe(string seq)
        {
            bool existe = true;

            string _cmd_txt = $@"select count(*) from PcpAjustes where Seq = @Seq ";

			using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();

                SqlCommand cmd = conexao.CreateCommand();
                cmd.Connection = conexao;

                try
                {
                    cmd.CommandText = _cmd_txt;
                    cmd.Parameters.Clear();

                    cmd.Parameters.Add(new SqlParameter("@Seq", seq));

                    int Contador = (int)cmd.ExecuteScalar();

                    if(Contador == 0)
                    {
                        existe = false;
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception($"PcpAjusteDAL - Falha em ver se existe de ajuste. \n{ex.Message}");
                }

                return existe;

            }
        }
        /// <summary>
        /// Validates with Consistir, rejects an exact code-and-bounds duplicate, and then inserts
        /// the row. OUTPUT INSERTED.Seq returns the generated key, which is written back into
        /// ajuste.Seq so the caller holds the new key. Returns an empty string on success; every
        /// failure is thrown instead of returned.
        /// </summary>
        public static String Incluir(PcpAjuste ajuste)
        {

            string erros = Consistir(ajuste);

            // Any non-empty result from Consistir stops the insert, and the accumulated messages
            // are placed in the exception text.
            if (!erros.Equals(""))
            {
                throw new Exception($"PcpAjusteDAL - Erros detectados. \n{erros}");
            }

            if (Existe(ajuste.Fase, ajuste.QuantidadeInf, ajuste.QuantidadeSup))
            {
                throw new Exception($"PcpAjusteDAL - Já existe o ajuste.");
            }

			using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conexao.CreateCommand())
                {
                    // caso ocorra alguma excessão ele irá executar o catch

                    try
                    {
                        // vai abrir a conexão
                        conexao.Open();

                        cmd.CommandText = "insert into PcpAjustes (\r\n" +
                            "Codigo,\r\n" +
                            "QuantidadeInf,\r\n" +
                            "QuantidadeSup, \r\n" +
                            "FatorAjuste\r\n" +
                            ") output INSERTED.Seq Values (\r\n" +
                            "@Codigo, \r\n" +
                            "@QuantidadeInf, \r\n" +
                            "@QuantidadeSup,\r\n" +
                            "@FatorAjuste\r\n" +
                            ")";

                        cmd.Parameters.Clear();

                        cmd.Parameters.Add(new SqlParameter("@Codigo", ajuste.Fase));
                        cmd.Parameters.Add(new SqlParameter("@QuantidadeInf", ajuste.QuantidadeInf));
                        cmd.Parameters.Add(new SqlParameter("@QuantidadeSup", ajuste.QuantidadeSup));
                        cmd.Parameters.Add(new SqlParameter("@FatorAjuste", ajuste.FatorAjuste));

                        // Convert.ToInt64 accepts whichever integer type the Seq column produces
                        // through OUTPUT.
                        Int64 seq = Convert.ToInt64(cmd.ExecuteScalar());

                        ajuste.Seq = seq;

						// The log key joins the code and both bounds with dots; for example, code
						// 10 with bounds 1 and 100 gives 10.1.100, logged with action INCL.
						Persistencia.Cadastro.LoggDAL.Incluir("PcpAjustes", $"{ajuste.Fase}.{ajuste.QuantidadeInf}.{ajuste.QuantidadeSup}", "INCL", "");

					}
					catch (Exception ex)
                    {
                        throw new Exception($"PcpAjusteDAL - Falha na inclusão de ajuste. \n{ex.Message}");
                    }
                    return "";
                }

            }

        }

        /// <summary>
        /// Runs the same validation, but the duplicate check leaves out this Seq, so saving a
        /// record with unchanged bounds does not report a conflict. The update is keyed by Seq and
        /// writes only the bounds and factor; the Codigo column is not set, and Fase is used only
        /// for the duplicate check and the log key. Returns erros, which is empty at that point.
        /// </summary>
        public static String Alterar(PcpAjuste ajuste) {

            string erros = Consistir(ajuste);

            if (erros != "")
            {
                throw new Exception($"PcpAjusteDAL - Erros detectados. \n{erros}");
            }

            if (Existe(ajuste.Fase, ajuste.QuantidadeInf, ajuste.QuantidadeSup, ajuste.Seq))
            {
                throw new Exception($"PcpAjusteDAL - Já existe um ajuste com os parametros Inf e Sup especificados.");
            }

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conexao.CreateCommand())
                {
                    try
                    {

                        conexao.Open();
                        
                        // The WHERE on Seq makes the statement affect at most the one row whose
                        // key the caller supplies in ajuste.Seq.
                        cmd.CommandText = "   update PcpAjustes set \r\n" +
                            "       QuantidadeInf = @QuantidadeInf,\r\n" +
                            "       QuantidadeSup = @QuantidadeSup,\r\n" +
                            "       FatorAjuste = @FatorAjuste\r\n" +
                            "   where \r\n" +
                            "       Seq = @Seq ";

                        cmd.Connection = conexao;


                        cmd.Parameters.Add(new SqlParameter("@Seq", ajuste.Seq));
                        cmd.Parameters.Add(new SqlParameter("@QuantidadeInf", ajuste.QuantidadeInf));
                        cmd.Parameters.Add(new SqlParameter("@QuantidadeSup", ajuste.QuantidadeSup));
                        cmd.Parameters.Add(new SqlParameter("@FatorAjuste", ajuste.FatorAjuste));


                        // If no row has this Seq, the update affects zero rows without raising an
                        // error, and the log entry below is still written.
                        cmd.ExecuteNonQuery();

						Persistencia.Cadastro.LoggDAL.Incluir("PcpAjustes", $"{ajuste.Fase}.{ajuste.QuantidadeInf}.{ajuste.QuantidadeSup}", "ALTE", "");
					}
					catch (Exception ex)
                    {
                        throw new Exception($"PcpAjusteDAL - Falha na alteração de ajuste. \n{ex.Message}");
                    }

                    return erros;
                }

            }

        }

        /// <summary>
        /// Existence is checked by code and bounds with no Seq exclusion, and the delete then
        /// removes the row identified by ajuste.Seq, so the caller must supply both the key and the
        /// matching bounds. A missing match throws before any connection is opened for the delete.
        /// </summary>
        public static String Excluir(PcpAjuste ajuste) {

            string erros = "";
            if(!Existe(ajuste.Fase, ajuste.QuantidadeInf, ajuste.QuantidadeSup, 0))
            {
                throw new Exception($"PcpAjusteDAL - Não existe o ajuste.");
            }

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conexao.CreateCommand())
                {
                    try
                    {
                        conexao.Open();

                        cmd.CommandText = "" +
                            " delete from PcpAjustes where Seq = @Seq ";

                        cmd.Parameters.Add(new SqlParameter("@Seq", ajuste.Seq));

                        cmd.ExecuteNonQuery();

						// Logged with action EXCL, using the same dotted key as inclusion and
						// alteration, so the three entries for one band share a key.
						Persistencia.Cadastro.LoggDAL.Incluir("PcpAjustes", $"{ajuste.Fase}.{ajuste.QuantidadeInf}.{ajuste.QuantidadeSup}", "EXCL", "");
					}
					catch (Exception ex)
					{
						throw new Exception($"PcpAjusteDAL - Falha na exclusão de estado. \n{ex.Message}");
					}

                    return erros;
                }
            }



        }

        /// <summary>
        /// Concatenates the messages from each check; an empty string means the ajuste is accepted,
        /// and Incluir and Alterar require that before they write.
        /// </summary>
        public static string Consistir(PcpAjuste ajuste)
        {
            string erros = "";

            erros += ConsistirExistenciaFase(ajuste.Fase);

            return erros;
        }

        /// <summary>
        /// Returns an empty string for every input, so it adds no message to Consistir.
        /// </summary>
        public static string ConsistirExistenciaFase(string faseSeq)
        {
            return "";
        }

    }

}
