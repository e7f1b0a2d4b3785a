/*
 * Reads, validates, inserts, updates and deletes the single company record (code '001') in the
 * Empresas table, with SqlClient and the connection string from RegraNegocio.Conexao. From version
 * 44 on, blocking data also lives in the Bloqueios table. Incluir and Alterar first call
 * Consistir, whose concatenated messages must be empty, and then Existe. Parametrizar binds the
 * shared parameter set for both writes. VerLiberacaoData uses Ler to decide whether a date may
 * still be changed. Every database failure is rethrown as a new Exception whose message starts
 * with "EmpresaDAL - " and ends with the inner message.
 */
using System;
using System.Data;

using Microsoft.Data.SqlClient;

using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;

namespace Persistencia.Cadastro
{
	/// <summary>
	/// Stateless data-access class: each method opens and disposes its own connection, so calls
	/// share no state beyond the database.
	/// </summary>
	public class EmpresaDAL
	{
		/// <summary>
		/// Fills the given Empresa in place from the Empresas row and, for versions above 43, from
		/// the first Bloqueios row; the returned string is always empty.
		/// </summary>
		public static string Ler (Empresa empresa)
		{
			
			string ret = "";
			string SQL = "";

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{

				conn.Open();
				SqlCommand cmd = conn.CreateCommand();
				cmd.Connection = conn;

				SQL += " select top 1 ";
				SQL += " Codigo, ";
				SQL += " RazaoSocial, ";
				SQL += " NomeComercial, ";
				SQL += " SenhaDistrib, ";
				SQL += " PercComissao, ";
				SQL += " Contabilizacao, ";
				SQL += " DataInicioAbertura, ";
				SQL += " DataFinalAbertura, ";
				SQL += " Contrato, ";
				SQL += " Versao ";
				SQL += "   from Empresas ";
				// The filter is the literal '001', so the @Codigo parameter added below is not
				// referenced by this statement and empresa.Codigo does not select the row.
				SQL += "  where Codigo = '001' ";

				try
				{

					cmd.CommandText = SQL;
					cmd.Parameters.Add(new SqlParameter("@Codigo",empresa.Codigo));

					bool achou = false;

					using (var reader = cmd.ExecuteReader())
					{

						// With "top 1" the loop runs at most once; achou records whether any row
						// came back.
						while (reader.Read())
						{
							achou = true;

							empresa.Codigo = reader["Codigo"].ToString().Trim();
							empresa.RazaoSocial = reader["RazaoSocial"].ToString().Trim();
							empresa.NomeComercial = reader["NomeComercial"].ToString().Trim();
							empresa.SenhaDistribuicao = reader["SenhaDistrib"].ToString().Trim();
							// Parse on the ToString text of the column, so a NULL column (empty
							// text) throws here and is reported through the catch below.
							empresa.PercComissao = decimal.Parse(reader["PercComissao"].ToString());
							empresa.Contabilizacao = reader["Contabilizacao"].ToString().Trim();
							empresa.DataInicioAbertura = DateTime.Parse(reader["DataInicioAbertura"].ToString());
							empresa.DataFinalAbertura = DateTime.Parse(reader["DataFinalAbertura"].ToString());
							empresa.Contrato = reader["Contrato"].ToString().Trim();
							empresa.Versao = int.Parse(reader["Versao"].ToString());
							
							// valores padrão dos campos de bloqueio; em versões menores que 44
							// não existe a tabela de bloqueios

							empresa.DataBloqueio = DateTime.Now.AddYears(-30);
							// Defaults for the blocking fields, left in place when Versao is 43 or
							// less or when Bloqueios is empty. After the later assignment,
							// DataBloqueio ends 20 years before now and both exception dates 30
							// years before now.
							empresa.DataExcecaoInf = DateTime.Now.AddYears(-30);
							empresa.DataExcecaoSup = DateTime.Now.AddYears(-30);
							empresa.UsuarioExcecao = "1313";
							empresa.DataBloqueio = DateTime.Now.AddYears(-20);
							
						}

						// This throw is inside the try, so the caller receives it wrapped a second
						// time as "Falha na leitura de empresa".
						if (!achou) 
						{
							throw  new Exception ("EmpresaDAL - Não existe a empresa.");
						}
					
					}

					// Uses the Versao just read, so this second query runs only after a row was
					// found.
					if (empresa.Versao > 43) 
					{
					
						// a partir de 44 estes campos ficam na tabela de bloqueios
						SQL = "";
						SQL += " select top 1 ";
						SQL += " Data, ";
						SQL += " DataExcecaoInf, ";
						SQL += " DataExcecaoSup, ";
						SQL += " UsuarioExcecao ";
						SQL += "   from Bloqueios ";

						cmd.CommandText = SQL;

						// Reuses the same command and connection; the first reader must already be
						// disposed for this ExecuteReader to run.
						using (var reader = cmd.ExecuteReader())
						{
						
							while (reader.Read())
							{
							
								empresa.DataBloqueio = DateTime.Parse(reader["Data"].ToString());
								empresa.DataExcecaoInf = DateTime.Parse(reader["DataExcecaoInf"].ToString());
								empresa.DataExcecaoSup = DateTime.Parse(reader["DataExcecaoSup"].ToString());
								empresa.UsuarioExcecao = reader["UsuarioExcecao"].ToString().Trim();
							}
						}
					}


				}
				catch (Exception e)
				{
					throw new Exception ("EmpresaDAL - Falha na leitura de empresa. \n" + e.Message);
				}

				return ret;

			} // fim do using connection


		} // fim do Ler

		/// <summary>
		/// Returns false only when the count is 0; the query counts rows with code '001', whatever
		/// codigo is passed.
		/// </summary>
		public static bool Existe (string codigo)
		{
			

			bool ret = true;

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{

				conn.Open();
				SqlCommand cmd = conn.CreateCommand();
				cmd.Connection = conn;

				try
				{

					cmd.CommandText = "select count(*) from Empresas where Codigo = '001' ";
					cmd.Parameters.Clear();
					cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
					// count(*) comes back as a boxed int, so the direct cast holds.
					int cont = (int) cmd.ExecuteScalar();
					if (cont == 0) 
					{
						ret = false;
					}

	
				}
				catch (Exception e)
				{
					throw new Exception ("EmpresaDAL - Falha em ver se existe de empresa. \n" + e.Message);
				}

				return ret;

			} // fim do using connection

			
		} // fim do Existe

		/// <summary>
		/// Order: Consistir, then Existe, then the insert, then a log entry; returns an empty
		/// string on success and throws otherwise.
		/// </summary>
		public static string Incluir (Empresa empresa)
		{
			

			// consiste
			string erro = EmpresaDAL.Consistir(empresa);
			if (!erro.Equals(""))
			{
				throw  new Exception ("EmpresaDAL - Erros detectados. \n" + erro);
			}


			// ve se já existe
			if (EmpresaDAL.Existe(empresa.Codigo))
			{
				// Since Existe looks only at '001', a second inclusion fails here once the company
				// row exists.
				throw  new Exception ("EmpresaDAL - Já existe a empresa.");
			}


			// abre a conexao
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{

				using (SqlCommand cmd = conn.CreateCommand())
				{

					String SQL = "";

					try
					{
					
					
						conn.Open();

						SQL +=	" insert into Empresas ( ";
						SQL +=  " Codigo, ";
						SQL +=  " RazaoSocial, ";
						SQL +=  " NomeComercial, ";
						SQL +=  " SenhaDistrib, ";
						SQL +=  " PercComissao, ";
						SQL +=  " Contabilizacao, ";
						SQL +=  " DataInicioAbertura, ";
						SQL +=  " DataFinalAbertura, ";
						SQL +=  " Contrato, ";
						SQL +=  " Versao ";
						SQL +=  " ) Values ( ";
						// The code column is always written as '001', not empempresa.Codigo.
						SQL +=  " '001', ";
						SQL +=  " @RazaoSocial,";
						SQL +=  " @NomeComercial,";
						SQL +=  " @SenhaDistribuicao,";
						SQL +=  " @PercComissao,";
						SQL +=  " @Contabilizacao,";
						SQL +=  " @DataInicioAbertura,";
						SQL +=  " @DataFinalAbertura,";
						SQL +=  " @Contrato,";
						SQL +=  " @Versao ";
						SQL +=	" )";

						cmd.CommandText = SQL;

						// Binds all fourteen parameters, including the Bloqueios ones that this
						// insert does not reference.
						EmpresaDAL.Parametrizar(cmd,empresa);
			
						cmd.ExecuteNonQuery();

						// Logged only after ExecuteNonQuery succeeded; a logging failure is caught
						// and reported as an inclusion failure although the row is already
						// inserted.
						LoggDAL.Incluir("Empresa", empresa.Codigo, "INCL", "");

					}
					catch (Exception e)
					{
						throw new Exception ("EmpresaDAL - Falha na inclusão de empresa. \n" + e.Message);
					}



				} // fim do using command

			} // fim do using connection



			return "";
		} // fim do Incluir

		/// <summary>
		/// Validates, requires that the row exist, then updates Empresas and, for versions above
		/// 43, Bloqueios in one transaction; returns an empty string.
		/// </summary>
		public static string Alterar (Empresa empresa)
		{

			string ret = "";

			string erro = EmpresaDAL.Consistir(empresa);
			if  (!erro.Equals("")) 
			{
				throw  new Exception ("EmpresaDAL - Erros detectados. \n" + erro);
			}

			// ve se já existe
			if (!EmpresaDAL.Existe(empresa.Codigo))
			{
				throw  new Exception ("EmpresaDAL - Não existe a filial.");
			}


			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{

				using (SqlCommand cmd = conn.CreateCommand())
				{

					try
					{
		
						conn.Open();
						
						string SQL =	"";
						
						SQL += " update Empresas set "; 
						// @Codigo is bound to "001" by Parametrizar, so the key stays '001'.
						SQL += " Codigo = @Codigo,";
						SQL += " RazaoSocial = @RazaoSocial,";
						SQL += " NomeComercial = @NomeComercial,";
						SQL += " SenhaDistrib = @SenhaDistribuicao,";
						SQL += " PercComissao = @PercComissao,";
						SQL += " Contabilizacao = @Contabilizacao,";
						SQL += " DataInicioAbertura = @DataInicioAbertura,";
						SQL += " DataFinalAbertura = @DataFinalAbertura,";
						SQL += " Contrato = @Contrato,";
						SQL += " Versao = @Versao ";
						SQL += " where Codigo = '001' ";
						
						cmd.CommandText = SQL;

						// Parameters are bound before BeginTransaction; the command is then
						// enlisted so both statements share the transaction.
						EmpresaDAL.Parametrizar(cmd,empresa);
			
						// The two updates run in one transaction. If the second fails, the
						// Empresas change made by the first is not committed.
						SqlTransaction trans = conn.BeginTransaction();
						cmd.Transaction = trans;
						cmd.ExecuteNonQuery();

						// Only version 44 and above have the Bloqueios table.
						if (empresa.Versao > 43)
						{
						SQL = "";
						SQL += " update Bloqueios set "; 
						SQL += " Data = @Data,";
						SQL += " DataExcecaoInf = @DataExcecaoInf,";
						SQL += " DataExcecaoSup = @DataExcecaoSup,";
						SQL += " UsuarioExcecao = @UsuarioExcecao ";

						cmd.CommandText = SQL;

						// Parametrizar clears first, so rebinding on the same command creates no
						// duplicate parameter names. The Bloqueios statement has no filter and
						// sets these values on every row of that table.
						EmpresaDAL.Parametrizar(cmd,empresa);
			
						cmd.ExecuteNonQuery();


						}

						// Commit comes before the log call, so a failure while logging leaves the
						// update committed.
						trans.Commit();

						LoggDAL.Incluir("Empresa", empresa.Codigo, "ALTE", "");


					}
					catch (Exception e)
					{
						throw new Exception ("EmpresaDAL - Falha na alteração de empresa. \n" + e.Message);
					}

					return ret;


				} // fim do using command

			} // fim do using connection

		} // fim do Alterar

		/// <summary>
		/// Deletes the Empresas row by empresa.Codigo after Existe confirms that row '001' is
		/// present; Bloqueios is not touched.
		/// </summary>
		public static string Excluir (Empresa empresa)
		{

			string ret = "";

			if  (!EmpresaDAL.Existe(empresa.Codigo))
			{
				throw new  Exception ("EmpresaDAL - Não existe a empresa.");
			}


			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
			
				using (SqlCommand cmd = conn.CreateCommand())
				{

					try
					{

						conn.Open();

						String SQL = "";
						SQL +=  " delete from Empresas ";
						SQL +=  " where Codigo = @Codigo ";

						cmd.CommandText = SQL;

						// Unlike the other statements, this one filters by the caller's code
						// through @Codigo.
						cmd.Parameters.Add(new SqlParameter("@Codigo", empresa.Codigo));
						
						cmd.ExecuteNonQuery();

						LoggDAL.Incluir("Empresa", empresa.Codigo, "EXCL", "");


					}
					catch (Exception e)
					{
						throw new Exception ("EmpresaDAL - Falha na exclusão de empresa. \n" + e.Message);
					}

					return ret;

				} // fim do using command

			}  // fim do using connection


		} // fim do Excluir

		/// <summary>
		/// Runs every field check and concatenates their messages, each ending in a newline. An
		/// empty result means valid: Incluir and Alterar throw with the full text otherwise.
		/// ConsistirVersao is not part of this chain.
		/// </summary>
		public static string Consistir (Empresa empresa)
		{
			string erro = "";


			try
			{
	
				// The literal "001" is checked, not empresa.Codigo, so this check always passes.
				erro += ConsistirCodigo("001");
				erro += ConsistirRazaoSocial(empresa.RazaoSocial);
				erro += ConsistirNomeComercial(empresa.NomeComercial);
				erro += ConsistirSenhaDistribuicao(empresa.SenhaDistribuicao);
				// Numbers and dates are validated through their ToString text, which follows the
				// current culture.
				erro += ConsistirPercComissao(empresa.PercComissao.ToString());
				erro += ConsistirContabilizacao(empresa.Contabilizacao);
				erro += ConsistirDataInicioAbertura(empresa.DataInicioAbertura.ToString());
				erro += ConsistirDataFinalAbertura(empresa.DataFinalAbertura.ToString());
				erro += ConsistirContrato(empresa.Contrato);
				erro += ConsistirDataBloqueio(empresa.DataBloqueio.ToString());
				erro += ConsistirDataExcecaoInf(empresa.DataExcecaoInf.ToString());
				erro += ConsistirDataExcecaoSup(empresa.DataExcecaoSup.ToString());
				erro += ConsistirUsuarioExcecao(empresa.UsuarioExcecao);

			}
			catch (Exception e)
			{	
				throw new  Exception ("EmpresaDAL - Falha na consistência de empresa. \n" + e.Message);
			}

			return erro;

		} // fim do Consistir


		/// <summary>
		/// Accepts only the exact text "001"; any other value yields a message naming it.
		/// </summary>
		public static string ConsistirCodigo (string codigo) 
		{
			string ret = "";

			if (!codigo.Equals("001"))
			{
				ret = "Código inválido. " + codigo + Environment.NewLine;
			}

			return ret;
		} // fim do ConsistirCodigo

		/// <summary>
		/// Each Util check is treated as passing when it returns an empty string; the value is
		/// cleaned with LimparCaracteres before the check and the cleaned text appears in the
		/// message.
		/// </summary>
		public static string ConsistirRazaoSocial (string razaoSocial)
		{

			string ret = "";

			razaoSocial = Util.LimparCaracteres(razaoSocial);

			if (!Util.ConsistirAlfa(razaoSocial,80).Equals(""))
				ret = "Razão social inválida. " + razaoSocial + Environment.NewLine;

			return ret;

		} //fim do ConsistirRazaoSocial

		public static string ConsistirNomeComercial (string nomeComercial)
		{

			string ret = "";

			nomeComercial = Util.LimparCaracteres(nomeComercial);

			if (!Util.ConsistirAlfa(nomeComercial,30).Equals(""))
			{
				ret = "Nome comercial inválido." + nomeComercial + Environment.NewLine;
			}

			return ret;


		} // fim do ConsistirNomeComercial


		/// <summary>
		/// Same pattern as the name checks, but uses ConsistirAlfaBranco with a length of 12.
		/// </summary>
		public static string ConsistirSenhaDistribuicao (string senha) 
		{
			string ret = "";

			senha = Util.LimparCaracteres(senha);

			if (!Util.ConsistirAlfaBranco(senha,12).Equals(""))
			{
				ret = "Senha de distribuição inválida. " + senha + Environment.NewLine;
			}

			return ret;
		} // fim do ConsistirSenhaDistribuicao

		/// <summary>
		/// Range 0 to 999 passed to ConsistirNum; the value is not cleaned first.
		/// </summary>
		public static string ConsistirPercComissao (string x)
		{

			string ret = "";

			if (!Util.ConsistirNum(x, 8, 0M, 999M).Equals(""))
				ret = "Percentual de comissão inválido. " + x + Environment.NewLine;

			return ret;
		} // fim do ConsistirPercComissao

		public static string ConsistirDataInicioAbertura (string dataInicioAbertura)
		{
			string ret = "";
			if (!Util.ConsistirData(dataInicioAbertura).Equals(""))
				ret = "Data de início de abertura inválida. " + dataInicioAbertura + Environment.NewLine;

			return ret;

		} // fm do ConsistirDataInicioAbertura

		public static string ConsistirDataFinalAbertura (string dataFinalAbertura)
		{
			string ret = "";
			if (!Util.ConsistirData(dataFinalAbertura).Equals(""))
				ret = "Data de final de abertura inválida. " + dataFinalAbertura + Environment.NewLine;

			return ret;
		} // fim do ConsistirDataFinalAbertura

		public static string ConsistirContrato (string contrato)
		{

			string ret = "";
			contrato = Util.LimparCaracteres(contrato);

			if (!Util.ConsistirAlfaBranco(contrato,30).Equals(""))
				ret = "Contrato inválido. " + contrato + Environment.NewLine;

			return ret;


		} // fim do ConsistirContrato

		/// <summary>
		/// Same numeric range as the commission check but with 0 as the second argument; called
		/// nowhere in this class.
		/// </summary>
		public static string ConsistirVersao (string x)
		{
			string ret = "";
			x = Util.LimparCaracteres(x);
			if (!Util.ConsistirNum(x, 0, 0M, 999M).Equals("")) 
				ret = "Versao inválida. " + x + Environment.NewLine;

			return ret;
		} // fim do ConsistirVersao

		/// <summary>
		/// Passes only when Util.ConsistirFaixa accepts x against Empresa.Contabilizacoes.
		/// </summary>
		public static string ConsistirContabilizacao (string x)
		{
			string ret = "";
			x = Util.LimparCaracteres(x);
			if (!Util.ConsistirFaixa(x, Empresa.Contabilizacoes).Equals(""))
				ret = "Flag de contabilização inválido. " + x + Environment.NewLine;

			return ret;
		} // fim do ConsistirContabilizacao

		public static string ConsistirDataBloqueio (string x)
		{
			string ret ="";
			if (!Util.ConsistirData(x).Equals("")) 
				ret = "Data de bloqueio inválida. " + x + Environment.NewLine;

			return ret;
		} // fim do ConsistirDataBloqueio

		public static string ConsistirDataExcecaoInf (string x)
		{
			string ret = "";
			if (!Util.ConsistirData(x).Equals(""))
				ret = "Data de início de exceção de bloqueio inválida. " + x + Environment.NewLine;

			return ret;
		} // fim do ConsistirDataExcecaoInf

		public static string ConsistirDataExcecaoSup (string x)
		{
			string ret = "";
			if (!Util.ConsistirData(x).Equals(""))
				ret = "Data de final de exceção de bloqueio inválida. " + x + Environment.NewLine;

			return ret;
		} // fim do ConsistirDataExcecaoSup

		/// <summary>
		/// Unlike the other text checks, the user value is not cleaned before ConsistirAlfa with a
		/// length of 8.
		/// </summary>
		public static string ConsistirUsuarioExcecao (string x)
		{
			string ret = "";
			if (!Util.ConsistirAlfa(x,8).Equals(""))
				ret = "Usuário de exceção de bloqueio inválido. " + x + Environment.NewLine;

			return ret;
		} // fim do ConsistirUsuarioExcecao

		/// <summary>
		/// Builds a DataSet for a selection list with columns Nome and Codigo, both right-trimmed
		/// and ordered by code; PesquisaDAL fills it.
		/// </summary>
		public static DataSet GetCombo () 
		{
			DataSet ret = new DataSet();

			String SQL = " select " +
						" rtrim(Empresas.NomeComercial) as Nome, " +
						" rtrim(Empresas.Codigo) as Codigo " +
						" from Empresas " +
						" order by Empresas.Codigo ";
			
			
			PesquisaDAL.Pesquisar(SQL, ret, null);

			return ret;

		} // fim do GetCombo


		/// <summary>
		/// Reads Versao of row '001'. If the row is missing, ExecuteScalar returns null, the cast
		/// throws, and the error is reported as "Falha na busca de versão".
		/// </summary>
		public static int GetVersao () 
		{

			int ret = 0;

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{

				conn.Open();
				SqlCommand cmd = conn.CreateCommand();
				cmd.Connection = conn;
				try
				{

					cmd.CommandText = "select Versao from Empresas where Codigo = '001' ";
					ret = (int) cmd.ExecuteScalar();

	
				}
				catch (Exception e)
				{
					throw new Exception ("EmpresaDAL - Falha na busca de versão. \n" + e.Message);
				}

				return ret;

			} // fim do using connection

		} // fim do GetVersao

		/// <summary>
		/// Decides whether a date is open for this user, reading the company fresh on each call.
		/// </summary>
		public static bool VerLiberacaoData (DateTime data, string usuario)
		{
			Empresa empresa = new Empresa();

			empresa.Codigo = "001";
			Ler(empresa);

			// Dates strictly after DataBloqueio are always open, for any user.
			if (data > empresa.DataBloqueio) 
				return true;
			else 
			{

				// On or before the block date, only UsuarioExcecao is let through, and only inside
				// the inclusive exception window. Example: block on the 10th, window from the 1st
				// to the 7th, and data on the 5th for that user gives true; the 8th gives false.
				if (usuario == empresa.UsuarioExcecao)
				{
					if (data >= empresa.DataExcecaoInf && data <= empresa.DataExcecaoSup)
					{
						return true;
					}
				}
				else
				{
					return false;
				}
			}
			// Reached when the exception user's date lies outside the window.
			return false;
		}

		/// <summary>
		/// Shared binder for Incluir and Alterar. It clears the collection and then adds all
		/// fourteen parameters, so any statement run on the command can reference any of them.
		/// </summary>
		private static void Parametrizar (SqlCommand command, Empresa empresa)
		{

			command.Parameters.Clear();

			// The code parameter is fixed to "001", whatever empresa.Codigo holds.
			command.Parameters.Add(new SqlParameter("@Codigo", "001"));
			command.Parameters.Add(new SqlParameter("@NomeComercial", empresa.NomeComercial));
			command.Parameters.Add(new SqlParameter("@RazaoSocial", empresa.RazaoSocial));
			command.Parameters.Add(new SqlParameter("@SenhaDistribuicao", empresa.SenhaDistribuicao));
			command.Parameters.Add(new SqlParameter("@PercComissao", empresa.PercComissao));
			command.Parameters.Add(new SqlParameter("@Contabilizacao", empresa.Contabilizacao));
			command.Parameters.Add(new SqlParameter("@DataInicioAbertura", empresa.DataInicioAbertura));
			command.Parameters.Add(new SqlParameter("@DataFinalAbertura", empresa.DataFinalAbertura));
			command.Parameters.Add(new SqlParameter("@Contrato", empresa.Contrato));
			command.Parameters.Add(new SqlParameter("@Versao", empresa.Versao));
			// Bloqueio
			command.Parameters.Add(new SqlParameter("@Data", empresa.DataBloqueio));			
			command.Parameters.Add(new SqlParameter("@DataExcecaoInf", empresa.DataExcecaoInf));			
			command.Parameters.Add(new SqlParameter("@DataExcecaoSup", empresa.DataExcecaoSup));			
			command.Parameters.Add(new SqlParameter("@UsuarioExcecao", empresa.UsuarioExcecao));			


		} // fim do Parametrzar
	} // fim da classe
} // fim do namespace
