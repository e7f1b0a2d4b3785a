/*
 * Turns a C601 register read from a SPED fiscal file into a flat row object, and inserts, reads,
 * updates, deletes and counts those rows in the SQL Server table SpfRegC601. SpfRegC601 holds one
 * row: its constructor copies the register fields along with the parent id, hash and line number
 * the caller supplies. Every SpfRegC601DAL method opens its own connection from
 * RegraNegocio.Conexao. Ler and LerTodos fill a DataSet and turn its rows into objects through
 * ParseSpfRegC601. Alterar and Excluir call Ler first, so each costs two round trips and returns
 * false when the ID is absent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal.BlocoC;
using FiscalBr.Common.Sped;

namespace Persistencia.Calnelio.SpedFiscal
{

	public class SpfRegC601
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string? REG { get; set; }
		public string? NUM_DOC_CANC { get; set; }

		public SpfRegC601() { }
		/// <summary>
		/// ID starts at 0 because the database assigns it on insert, and Incluir does not send it.
		/// </summary>
		public SpfRegC601(RegistroC601 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			NUM_DOC_CANC = Convert.ToString(spedObj.NumDocCanc);
		}

	}

	public class SpfRegC601DAL
	{

		/// <summary>
		/// Every column goes through ToString before use. A DBNull in a numeric column therefore
		/// becomes an empty string, and long.Parse throws FormatException on it. A DBNull in REG or
		/// NUM_DOC_CANC comes back as an empty string, not null.
		/// </summary>
		public static SpfRegC601 ParseSpfRegC601(DataRow row)
		{
			SpfRegC601 _SpfRegC601 = new SpfRegC601()
			{
				ID = long.Parse(row["ID"].ToString()!),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()!),
				LINHA = long.Parse(row["LINHA"].ToString()!),
				HASH = long.Parse(row["HASH"].ToString()!),
				REG = row["REG"].ToString()!,
				NUM_DOC_CANC = row["NUM_DOC_CANC"].ToString()!,
			};

			return _SpfRegC601;
		}

		public static long Incluir(SpfRegC601 _SpfRegC601)
		{
			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using SqlCommand objCommand = new SqlCommand();
				objCommand.Connection = objConexao;
				objCommand.Connection!.Open();

				try
				{
					// The insert and the SELECT run as one batch, so scope_identity returns the ID
					// generated by this insert. CONVERT to bigint is needed because scope_identity
					// yields a numeric value, which would not unbox to long.
					objCommand.CommandText = @"INSERT INTO [dbo].[SpfRegC601]
					(
						[dbo].[SpfRegC601].[ID_PAI],
						[dbo].[SpfRegC601].[LINHA],
						[dbo].[SpfRegC601].[HASH],
						[dbo].[SpfRegC601].[REG],
						[dbo].[SpfRegC601].[NUM_DOC_CANC]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_DOC_CANC
					);
					SELECT CONVERT(bigint, scope_identity())";

					objCommand.Parameters.Add(parameterName: "@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC601.ID_PAI;
					objCommand.Parameters.Add(parameterName: "@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC601.LINHA;
					objCommand.Parameters.Add(parameterName: "@p_HASH", SqlDbType.BigInt).Value = _SpfRegC601.HASH;
					// A null string is sent as DBNull, so the column is stored as NULL rather than
					// as an empty string.
					objCommand.Parameters.Add(parameterName: "@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC601.REG == null) ? DBNull.Value : _SpfRegC601.REG;
					objCommand.Parameters.Add(parameterName: "@p_NUM_DOC_CANC", SqlDbType.VarChar, 9).Value = (_SpfRegC601.NUM_DOC_CANC == null) ? DBNull.Value : _SpfRegC601.NUM_DOC_CANC;					

					// ExecuteScalar returns the first column of the first row, which here is the
					// new identity value.
					long result = (long)objCommand.ExecuteScalar()!;

					return result;
				}
				catch (Exception ex)
				{
					// Any failure is rethrown as a plain Exception that carries only the table
					// name and the original message. The caller does not get the original
					// exception type.
					throw new Exception("[dbo].[SpfRegC601]DAL - Falha na inclusão no banco. \n" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Returns null when no row has this ID. TOP 1 limits the result to at most one row, and
		/// only Rows[0] is parsed.
		/// </summary>
		public static SpfRegC601 Ler(long SpfRegC601ID)
		{
			SpfRegC601 _SpfRegC601 = new SpfRegC601();
			DataSet _dataSet = new DataSet();

			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using SqlCommand objCommand = new SqlCommand();
				objCommand.Connection = objConexao;
				objCommand.Connection.Open();

				objCommand.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC601] WHERE [dbo].[SpfRegC601].[ID] = @p_ID";
				objCommand.Parameters.Add(parameterName: "@p_ID", SqlDbType.BigInt).Value = SpfRegC601ID;

				SqlDataAdapter _dataAdapter = new SqlDataAdapter(objCommand);
				_dataAdapter.Fill(_dataSet);
				objCommand.Connection.Close();

				if (_dataSet.Tables[0].Rows.Count == 0)
					return null!;

				_SpfRegC601 = ParseSpfRegC601(_dataSet.Tables[0].Rows[0]);

				return _SpfRegC601;

			}
		}

		/// <summary>
		/// Returns false without writing when Ler finds no row with this ID. Otherwise every column
		/// except ID is overwritten from the object, and the method returns true only when exactly
		/// one row changed.
		/// </summary>
		public static bool Alterar(SpfRegC601 _SpfRegC601)
		{
			if (Ler(_SpfRegC601.ID) != null)
			{
				using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
				{
					using SqlCommand objCommand = new SqlCommand();
					objCommand.Connection = objConexao;
					objCommand.Connection.Open();

					try
					{
						objCommand.CommandText = @"UPDATE [dbo].[SpfRegC601]
					SET
						[dbo].[SpfRegC601].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC601].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC601].[HASH] = @p_HASH,
						[dbo].[SpfRegC601].[REG] = @p_REG,
						[dbo].[SpfRegC601].[NUM_DOC_CANC] = @p_NUM_DOC_CANC
					WHERE [dbo].[SpfRegC601].[ID] = @p_ID";

						objCommand.Parameters.Add(parameterName: "@p_ID", SqlDbType.BigInt).Value = _SpfRegC601.ID;
						objCommand.Parameters.Add(parameterName: "@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC601.ID_PAI;
						objCommand.Parameters.Add(parameterName: "@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC601.LINHA;
						objCommand.Parameters.Add(parameterName: "@p_HASH", SqlDbType.BigInt).Value = _SpfRegC601.HASH;
						objCommand.Parameters.Add(parameterName: "@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC601.REG == null) ? DBNull.Value : _SpfRegC601.REG;
						objCommand.Parameters.Add(parameterName: "@p_NUM_DOC_CANC", SqlDbType.VarChar, 9).Value = (_SpfRegC601.NUM_DOC_CANC == null) ? DBNull.Value : _SpfRegC601.NUM_DOC_CANC;
						
						int result = (int)objCommand.ExecuteNonQuery();

						return (result == 1);
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegC601]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;

		}

		/// <summary>
		/// Like Alterar, this checks existence through Ler first. It returns true only when the
		/// DELETE removed exactly one row.
		/// </summary>
		public static bool Excluir(long SpfRegC601ID)
		{
			if (Ler(SpfRegC601ID) != null)
			{
				using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
				{
					using SqlCommand objCommand = new SqlCommand();
					objCommand.Connection = objConexao;
					objCommand.Connection.Open();

					try
					{
						objCommand.CommandText = "DELETE FROM [dbo].[SpfRegC601] WHERE [dbo].[SpfRegC601].[ID] = @p_ID";
						objCommand.Parameters.Add(parameterName: "@p_ID", SqlDbType.BigInt).Value = SpfRegC601ID;
						
						int result = (int)objCommand.ExecuteNonQuery();
						objCommand.Connection.Close();

						return (result == 1);
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegC601]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is appended verbatim after a space. For example, "WHERE ID_PAI = 5 ORDER BY
		/// LINHA" yields "SELECT * FROM [dbo].[SpfRegC601] WHERE ID_PAI = 5 ORDER BY LINHA". A null
		/// value reads the whole table.
		/// </summary>
		public static List<SpfRegC601> LerTodos(string whereOrder = null!)
		{
			List<SpfRegC601> _SpfRegC601 = new List<SpfRegC601>();
			DataSet _dataSet = new DataSet();

			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using SqlCommand objCommand = new SqlCommand();
				objCommand.Connection = objConexao;
				objCommand.Connection.Open();

				objCommand.CommandText = "SELECT * FROM [dbo].[SpfRegC601]";

				if (whereOrder != null)
					objCommand.CommandText = objCommand.CommandText + " " + whereOrder;

				SqlDataAdapter _dataAdapter = new SqlDataAdapter(objCommand);
				_dataAdapter.Fill(_dataSet);
				objCommand.Connection.Close();

				foreach (DataRow item in _dataSet.Tables[0].Rows)
				{
					_SpfRegC601.Add(ParseSpfRegC601(item));
				}

				return _SpfRegC601;
			}
		}

		/// <summary>
		/// COUNT(*) returns an int, so the cast of the scalar holds. An empty table yields 0.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using SqlCommand objCommand = new SqlCommand();
				objCommand.Connection = objConexao;
				objCommand.Connection.Open();

				objCommand.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC601]";

				int result = (int)objCommand.ExecuteScalar()!;
				objCommand.Connection.Close();

				return result;
			}
		}

	}
}
