/*
 * Reads, writes, deletes and checks the one certificate row per branch that lives in the
 * Certificados table, keyed by the branch code in Filial. Every method opens its own SqlConnection
 * from Modelo.Configuracao.RegraNegocio.Conexao, so no connection or transaction is shared between
 * calls. Conteudo is stored through SQL Server COMPRESS and read back through DECOMPRESS cast to
 * nvarchar(max). The three write methods run inside a local transaction and record the action
 * through LoggDAL.Incluir with a code of INCL, ALTE or EXCL. The Consistir methods only build
 * error text, where an empty string means valid, and never touch the database.
 */
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Persistencia.Cofiguracao
{
    public class CertificadoDAL
    {
        /// <summary>
        /// Ler o Certificados
        /// </summary>
        public static string Ler(Modelo.Configuracao.Certificado certificado)
        {
            // Returned empty when a row is found; the data itself goes back by filling the fields
            // of the certificado passed in.
            string x = "";


            using (SqlConnection con = new(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                try
                {
                    con.Open();

                    using (SqlCommand cmd = con.CreateCommand())
                    {
                        cmd.Connection = con;
                        // Filiais is the driving table of the left join, so an existing branch
                        // with no certificate still returns one row, and the coalesce calls turn
                        // the missing columns into empty defaults.
                        string strSql = "select top 1 " +
                                        "        Filiais.Codigo, " +
                                        "        coalesce(cast(decompress(Certificados.Conteudo) as nvarchar(max)), '') as Conteudo," +
                                        "        coalesce(Certificados.Senha, '') as Senha," +
                                        "        coalesce(Certificados.DataValidade, '') as DataValidade," +
                                        "        coalesce(Certificados.Caminho, '') as Caminho" +
                                        " from Filiais" +
                                        "      left join Certificados" +
                                        "        on Certificados.Filial = Filiais.Codigo" +
                                        " where Filiais.Codigo = @Filial";

                        cmd.CommandText = strSql;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Filial", certificado.Filial.Codigo));
                        using (SqlDataReader rd = cmd.ExecuteReader())
                        {
                            var encontrou = false;
                            // With top 1 this loop runs once at most, and later rows for the same
                            // branch are never read.
                            while (rd.Read())
                            {
                                encontrou = true;
                                certificado.Conteudo = Util.ConverteParaString(rd["Conteudo"]);
                                certificado.Senha = Util.ConverteParaString(rd["Senha"]);
                                certificado.DataValidade = Util.ConverteParaData(rd["DataValidade"]);
                                certificado.Caminho = Util.ConverteParaString(rd["Caminho"]);
                            }
                            // Because of the left join, this message appears only when the branch
                            // code is absent from Filiais, not when the branch just lacks a
                            // certificate.
                            if (!encontrou)
                            {
                                x += "CertificadoDAL - Não existe o Certificado. ";
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Only e.Message is carried into the new exception, and the caught exception
                    // is not attached as its inner exception.
                    throw new Exception("CertificadoDAL - Falha na leitura de certificado. \n" + e.Message);
                }
                return x;
            }
        }

        public static bool Existe(string filial)
        {
            bool x = true;
            using (SqlConnection con = new(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                try
                {
                    con.Open();
                    using (SqlCommand cmd = con.CreateCommand())
                    {
                        cmd.Connection = con;
                        cmd.CommandText = "select count(*) from Certificados where Filial = @Filial ";
						
						cmd.Parameters.Clear();
						cmd.Parameters.Add(new SqlParameter("@Filial", filial));

						// count(*) comes back as an int, so the direct cast matches the scalar's
						// type.
						var numRegistros = (int)cmd.ExecuteScalar();
                        // Only the Certificados table is counted here, so a branch missing from
                        // Filiais also gives false.
                        if (numRegistros == 0)
                        {
                            x = false;
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("CertificadoDAL - Falha em ver se existe o certificado.\n" + e.Message);
                }
            }
            return x;
        }
        /// <summary>
        /// Incluir o Certificados
        /// </summary>
        public static string Incluir(Modelo.Configuracao.Certificado certificado)
        {
            string x = "";

            using (SqlConnection con = new(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                try
                {
                    con.Open();
                    using (SqlTransaction sqlTransaction = con.BeginTransaction())
                    {
                        using (SqlCommand cmd = con.CreateCommand())
                        {
                            // SqlClient requires a command on a connection with a pending local
                            // transaction to be given that transaction, or execution throws.
                            cmd.Transaction = sqlTransaction;
                            string strSql = "insert into Certificados ( " +
                                            "   Filial, " +
                                            "   Conteudo, " +
                                            "   Senha," +
                                            "   DataValidade," +
                                            "   Caminho" +
                                            ") values  ( " +
                                            "   @Filial, " +
                                            "   compress(@Conteudo)," +
                                            "   @Senha," +
                                            "   @DataValidade," +
                                            "   @Caminho" +
                                            ") ";

                            cmd.CommandText = strSql;
                            // Trim is called on each text value, so a null Filial code, Conteudo,
                            // Senha or Caminho throws before the insert and is reported as an
                            // inclusion failure.
                            cmd.Parameters.Add(new SqlParameter("@Filial", certificado.Filial.Codigo.Trim()));
                            cmd.Parameters.Add(new SqlParameter("@Conteudo", certificado.Conteudo.Trim()));
                            cmd.Parameters.Add(new SqlParameter("@Senha", certificado.Senha.Trim()));
                            cmd.Parameters.Add(new SqlParameter("@DataValidade", certificado.DataValidade));
                            cmd.Parameters.Add(new SqlParameter("@Caminho", certificado.Caminho.Trim()));
                            var resultado = Convert.ToInt32(cmd.ExecuteScalar());
 
                            sqlTransaction.Commit();

                            // Logging runs after Commit, so the inserted row stays even if this
                            // call throws, while the caller still gets the inclusion failure
                            // message.
                            LoggDAL.Incluir("Certificado", certificado.Filial.Codigo, "INCL", "");
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("CertificadoDAL - Falha na inclusão.\n" + e.Message);
                }
            }
            return x;
        }

        /// <summary>
        /// Alterar o Certificados
        /// </summary>
        public static string Alterar(Modelo.Configuracao.Certificado certificado)
        {
            string x = "";

            using (SqlConnection con = new(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                try
                {
                    con.Open();
                    using (SqlTransaction sqlTransaction = con.BeginTransaction())
                    {
                        using (SqlCommand cmd = con.CreateCommand())
                        {
                            cmd.Transaction = sqlTransaction;
    
                            // Every row whose Filial matches is updated, and when none match the
                            // statement affects zero rows without raising an error.
                            string strSql = "update Certificados set " +
                                            "   Conteudo = compress(@Conteudo)," +
                                            "   Senha = @Senha," +
                                            "   DataValidade = @DataValidade, " +
											"   Caminho = @Caminho " +
											"where Filial = @Filial ";

							cmd.CommandText = strSql;
                            cmd.Connection = con;
							
							cmd.Parameters.Add(new SqlParameter("@Filial", certificado.Filial.Codigo.Trim()));
							cmd.Parameters.Add(new SqlParameter("@Conteudo", certificado.Conteudo.Trim()));
							// Unlike Incluir, Senha is stored here without Trim, so surrounding
							// spaces are kept on update.
							cmd.Parameters.Add(new SqlParameter("@Senha", certificado.Senha));
							cmd.Parameters.Add(new SqlParameter("@DataValidade", certificado.DataValidade));
							cmd.Parameters.Add(new SqlParameter("@Caminho",certificado.Caminho.Trim()));
							cmd.ExecuteNonQuery();

                            sqlTransaction.Commit();
                            LoggDAL.Incluir("Certificado", certificado.Filial.Codigo, "ALTE", "");
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("CertificadoDAL - Falha na alteração de certificado." + "\n" + e.Message);
                }
            }
            return x;
        }
        

        /// <summary>
        /// Excluir o Certificados
        /// </summary>
        public static string Excluir(Modelo.Configuracao.Certificado certificado)
        {
            string x = "";

            using(var con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                try
                {
                    con.Open();
                    using(SqlTransaction sqlTransaction = con.BeginTransaction())
                    {
                        using(SqlCommand cmd = con.CreateCommand())
                        {
                            cmd.Transaction = sqlTransaction;

							// All rows for the branch are removed, and deleting a branch with no
							// certificate succeeds silently.
							cmd.CommandText = "    delete from Certificados where Filial = @Filial; ";

							cmd.Parameters.Clear();
							cmd.Parameters.Add(new SqlParameter("@Filial", certificado.Filial.Codigo));
							cmd.ExecuteNonQuery();

                            // Here logging runs before Commit, so if it throws, the transaction is
                            // disposed uncommitted and the delete is rolled back.
                            LoggDAL.Incluir("Certificado", certificado.Filial.Codigo, "EXCL", certificado.Filial.Codigo.ToString());
                            sqlTransaction.Commit();
                        }
                    }
                }
				catch(Exception e)
				{
					throw new Exception("CertificadoDAL - Falha na exclusão de certificado." + "\n" + e.Message);
				}
			}

			return x;
		}

		/// <summary>
		/// Consistir Certificado
		/// </summary>
		public static string Consistir(Modelo.Configuracao.Certificado certificado)
		{
			// Each check returns either an empty string or one message ending in a newline, so the
			// result lists every failed field. For example, a Filial code of "abc" with an empty
			// Conteudo gives two lines, while a fully valid object gives an empty string. A null
			// Filial throws instead.
			string x = "";
			x += ConsistirFilial(certificado.Filial.Codigo);
			x += ConsistirConteudo(certificado.Conteudo);
			x += ConsistirSenha(certificado.Senha);
			x += ConsistirCaminho(certificado.Caminho);

			return x;
		}

		/// <summary>
		/// Consistir ID da Filial
		/// </summary>
		public static string ConsistirFilial(String filial)
		{
			String x = "";
			// Any non-empty reply from Util.ConsistirNum counts as failure and is replaced by this
			// class's own message, which echoes the given value.
			if (!Util.ConsistirNum(filial, 0, decimal.Zero, 999999).Equals(""))
				x = "Id filial inválido.  " + filial + Environment.NewLine;
			return x;
		}

		/// <summary>
		/// Consistir Senha
		/// </summary>
		public static string ConsistirSenha(String senha)
		{
			String x = "";
			// The limit passed is 256, and on failure the password itself is copied into the
			// returned message text.
			if (!Util.ConsistirAlfa(senha, 256).Equals(""))
				x = "Senha inválida.  " + senha + Environment.NewLine;
			return x;
		}

		/// <summary>
		/// Consistir Conteúdo
		/// </summary>
		public static string ConsistirConteudo(String conteudo)
		{
			String x = "";
			// Only null or empty is rejected, so a value made of spaces passes here even though
			// Incluir and Alterar trim it to an empty string before saving.
			if (String.IsNullOrEmpty(conteudo))
				x = "Conteúdo inválido.  " + conteudo + Environment.NewLine;
			return x;
		}

		/// <summary>
		/// Consistir Caminho
		/// </summary>
		public static string ConsistirCaminho(String caminho)
		{
			String x = "";
			// Same rule as the password check but with a limit of 100.
			if (!Util.ConsistirAlfa(caminho, 100).Equals(""))
				x = "Caminho inválido.  " + caminho + Environment.NewLine;
			return x;
		}

		/// <summary>
		/// Returns every certificate ordered by branch code, or an empty list when the table has no
		/// rows.
		/// </summary>
		public static List<Modelo.Configuracao.Certificado> GetList()
		{
			var x = new List<Modelo.Configuracao.Certificado>();
			try
			{
				// The connection is created inside the try here, so a failure while opening it is
				// also wrapped with the GetLista message.
				using (var con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					con.Open();

					using (var cmd = con.CreateCommand())
					{
						cmd.Connection = con;
						string strSql = "";
						strSql += " select ";
						strSql += "  Filial as Filial, ";
						// Conteudo is selected with DECOMPRESS, so the list holds the same text
						// that Ler returns. DataValidade is not
						// selected and keeps the object's default.
						strSql += "  cast(decompress(Conteudo) as nvarchar(max)) as Conteudo, ";
						strSql += "  Senha as Senha, ";
						strSql += "  Caminho as Caminho ";
						strSql += " from Certificados ";
						strSql += " order by Filial ";

						cmd.CommandText = strSql;
						cmd.Parameters.Clear();
						using (var rd = cmd.ExecuteReader())
						{
							while (rd.Read())
							{
								var vt = new Modelo.Configuracao.Certificado();
								// Nothing is coalesced in this query, so a database null becomes
								// an empty string through DBNull.ToString.
								vt.Filial.Codigo = rd["Filial"].ToString();
								vt.Conteudo = rd["Conteudo"].ToString();
								vt.Senha = rd["Senha"].ToString();
								vt.Caminho = rd["Caminho"].ToString();
								x.Add(vt);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				// As in the other methods, only the caught message survives in the new exception.
				throw new Exception("CertificadoDAL - Falha na leitura da lista de certificados - GetLista. \n" + e.Message);

			}
			return x;
		}
	}
}
