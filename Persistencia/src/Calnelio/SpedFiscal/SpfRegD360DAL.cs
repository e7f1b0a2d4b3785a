/*
 * Reads and writes SpfRegD360 objects in [dbo].[SpfRegD360] through static methods, each opening
 * its own SqlConnection from RegraNegocio.Conexao, so calls share no connection or transaction.
 * Ler and LerTodos turn every fetched row into an object through ParseSpfRegD360. Incluir lets the
 * database assign ID and returns it. Alterar and Excluir first call Ler, so each costs two round
 * trips and returns false when the ID is absent. Write failures are rethrown as a plain Exception
 * built from the inner message alone, without the original exception attached.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal;

public class SpfRegD360DAL
{
	/// <summary>
	/// Every column is converted through its string form. ID, ID_PAI, LINHA and HASH must be
	/// non-null, because long.Parse fails on a DBNull value. A NULL REG comes back as DBNull's
	/// string form, not as null.
	/// </summary>
	public static SpfRegD360 ParseSpfRegD360(DataRow row)
	{
		// IsNull is checked first so that a NULL money column stays null instead of reaching
		// Decimal.Parse.
		decimal? _VL_PIS = null;
		if (!row.IsNull("VL_PIS")) _VL_PIS = Decimal.Parse(row["VL_PIS"].ToString());

		decimal? _VL_COFINS = null;
		if (!row.IsNull("VL_COFINS")) _VL_COFINS = Decimal.Parse(row["VL_COFINS"].ToString());

		SpfRegD360 _ret = new SpfRegD360
		{
			ID        = long.Parse(row["ID"].ToString()),
			ID_PAI    = long.Parse(row["ID_PAI"].ToString()),
			LINHA     = long.Parse(row["LINHA"].ToString()),
			HASH      = long.Parse(row["HASH"].ToString()),
			REG       = row["REG"].ToString(),
			VL_PIS    = _VL_PIS,
			VL_COFINS = _VL_COFINS
		};

		return _ret;
	}

	public static long Incluir(SpfRegD360 _SpfRegD360)
	{
		// The using blocks close and dispose the connection even when ExecuteScalar throws.
		using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
		using (SqlCommand cmd = new SqlCommand())
		{
			cmd.Connection = conn;
			cmd.Connection.Open();

			// The SELECT after the INSERT makes ExecuteScalar return the new identity.
			// scope_identity alone yields a decimal, and the CONVERT to bigint is what lets the
			// later (long) unbox succeed.
			cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD360]
					(
						[dbo].[SpfRegD360].[ID_PAI],
						[dbo].[SpfRegD360].[LINHA],
						[dbo].[SpfRegD360].[HASH],
						[dbo].[SpfRegD360].[REG],
						[dbo].[SpfRegD360].[VL_PIS],
						[dbo].[SpfRegD360].[VL_COFINS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_PIS,
						@p_VL_COFINS
					);
					SELECT CONVERT(bigint, scope_identity())";
			cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD360.ID_PAI;
			cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD360.LINHA;
			cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD360.HASH;
			// A null string is sent as DBNull so that the column stores NULL. The parameter is
			// declared as nvarchar with size 4.
			cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD360.REG ?? (object)DBNull.Value;
			// An empty nullable is mapped to DBNull explicitly, because a plain null Value would
			// leave the parameter unsupplied.
			cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = _SpfRegD360.VL_PIS.HasValue ? _SpfRegD360.VL_PIS : (object)DBNull.Value;
			cmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = _SpfRegD360.VL_COFINS.HasValue ? _SpfRegD360.VL_COFINS : (object)DBNull.Value;

			try
			{
				Object id = cmd.ExecuteScalar();
				return (long)id;
			}
			catch (Exception ex)
			{
				throw new Exception("[dbo].[SpfRegD360]DAL - Falha na inclusão no banco. \n" + ex.Message);
			}
		}
	}

	/// <summary>
	/// Returns null when no row has the ID. Otherwise it returns the parsed first row, and the
	/// object created up front is replaced.
	/// </summary>
	public static SpfRegD360 Ler(long SpfRegD360ID)
	{
		SpfRegD360 _ret = new SpfRegD360();

		DataSet ds = new DataSet();
		using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
		using (SqlCommand cmd = new SqlCommand())
		{
			cmd.Connection = conn;
			cmd.Connection.Open();

			cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD360] WHERE [dbo].[SpfRegD360].[ID] = @p_ID";
			cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD360ID;

			SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
			dataAdapter.Fill(ds);
			cmd.Connection.Close();

			if (ds.Tables[0].Rows.Count == 0) return null;

			_ret = ParseSpfRegD360(ds.Tables[0].Rows[0]);

			return _ret;
		}
	}

	/// <summary>
	/// Every column except ID is overwritten, so the caller must pass a fully populated object. The
	/// result is false both when Ler finds nothing and when the UPDATE affects any count other than
	/// one.
	/// </summary>
	public static bool Alterar(SpfRegD360 _SpfRegD360)
	{
		if (Ler(_SpfRegD360.ID) == null) return false; // Não é possível alterar se não existir

		using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
		using (SqlCommand cmd = new SqlCommand())
		{
			cmd.Connection = conn;
			cmd.Connection.Open();

			cmd.CommandText = @"UPDATE [dbo].[SpfRegD360]
					SET
						[dbo].[SpfRegD360].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD360].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD360].[HASH] = @p_HASH,
						[dbo].[SpfRegD360].[REG] = @p_REG,
						[dbo].[SpfRegD360].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfRegD360].[VL_COFINS] = @p_VL_COFINS
					WHERE [dbo].[SpfRegD360].[ID] = @p_ID";

			cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD360.ID;
			cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD360.ID_PAI;
			cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD360.LINHA;
			cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD360.HASH;
			cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD360.REG ?? (object)DBNull.Value;
			cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = _SpfRegD360.VL_PIS.HasValue ? _SpfRegD360.VL_PIS : (object)DBNull.Value;
			cmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = _SpfRegD360.VL_COFINS.HasValue ? _SpfRegD360.VL_COFINS : (object)DBNull.Value;

			try
			{
				int iResult = cmd.ExecuteNonQuery();
				return (iResult == 1);
			}
			catch (Exception ex)
			{
				throw new Exception("[dbo].[SpfRegD360]DAL - Falha na alteração no banco. \n" + ex.Message);
			}
		}
	}

	/// <summary>
	/// A missing ID returns false without running the DELETE. A row removed between the check and
	/// the DELETE also gives false, through the affected count.
	/// </summary>
	public static bool Excluir(long SpfRegD360ID)
	{
		if (Ler(SpfRegD360ID) == null) return false;

		using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
		using (SqlCommand cmd = new SqlCommand())
		{
			cmd.Connection = conn;
			cmd.Connection.Open();

			cmd.CommandText = "DELETE FROM [dbo].[SpfRegD360] WHERE [dbo].[SpfRegD360].[ID] = @p_ID";
			cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD360ID;

			try
			{
				int iResult = cmd.ExecuteNonQuery();
				cmd.Connection.Close();
				return (iResult == 1);
			}
			catch (Exception ex)
			{
				throw new Exception("[dbo].[SpfRegD360]DAL - Falha na alteração no banco. \n" + ex.Message);
			}
		}
	}

	/// <summary>
	/// whereOrder is appended verbatim after a single space, so it must carry its own WHERE or
	/// ORDER BY keywords. A null value returns every row.
	/// </summary>
	public static List<SpfRegD360> LerTodos(string whereOrder = null)
	{
		List<SpfRegD360> _ret = new List<SpfRegD360>();

		DataSet ds = new DataSet();
		using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
		using (SqlCommand cmd = new SqlCommand())
		{
			cmd.Connection = conn;
			cmd.Connection.Open();

			cmd.CommandText = "SELECT * FROM [dbo].[SpfRegD360]";
			if (whereOrder != null) cmd.CommandText += " " + whereOrder;

			SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
			dataAdapter.Fill(ds);
			cmd.Connection.Close();

			// An empty table yields an empty list, never null.
			foreach (DataRow dataRow in ds.Tables[0].Rows)
			{
				_ret.Add(ParseSpfRegD360(dataRow));
			}

			return _ret;
		}
	}

	public static int LerCount()
	{
		using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
		using (SqlCommand cmd = new SqlCommand())
		{
			cmd.Connection = conn;
			cmd.Connection.Open();

			cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD360]";
			// COUNT(*) comes back as an int, which matches the unboxing cast.
			int iResult = (int)cmd.ExecuteScalar();
			cmd.Connection.Close();

			return iResult;
		}
	}
}
