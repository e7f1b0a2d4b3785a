/*
 * Reads and writes rows of the [dbo].[SpfRegE310] SQL Server table as SpfRegE310 objects, with one
 * static method per operation: insert, read by ID, update, delete, list with an optional clause,
 * and count. Every method opens its own SqlConnection from RegraNegocio.Conexao and disposes it
 * before returning, so the class keeps no state between calls and the calls need no set order.
 * ParseSpfRegE310 is the only path from a fetched row to an object; Ler and LerTodos both go
 * through it. Ler also serves as the existence check that Alterar and Excluir run before they
 * write. Incluir and Alterar bind the same 25 data columns in the same way, with nullable values
 * sent as SQL NULL.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Holds only static methods and no fields, so instances are never needed and concurrent calls
	/// share nothing but the connection string.
	/// </summary>
	public class SpfRegE310DAL
	{
		/// <summary>
		/// Builds one object from a row that must contain every column of the table by name, as a
		/// SELECT * does, because a missing column name throws. The 20 decimal columns are read as
		/// nullable and the identifier and text columns are not.
		/// </summary>
		public static SpfRegE310 ParseSpfRegE310(DataRow row)
		{
			// Each nullable decimal follows the same two-step pattern: it starts as null and is
			// parsed only when the column is not DBNull, so a NULL in the database stays null in
			// the object instead of failing to parse.
			decimal? _VL_SLD_CRED_ANT_DIFAL = null;
			// The column value goes through ToString and then Decimal.Parse, and both use the
			// current culture, so the round trip keeps the number. Under a comma-decimal culture,
			// 12.50 becomes "12,50" and parses back to 12.50.
			if (!row.IsNull("VL_SLD_CRED_ANT_DIFAL")) _VL_SLD_CRED_ANT_DIFAL = Decimal.Parse(row["VL_SLD_CRED_ANT_DIFAL"].ToString());
			decimal? _VL_TOT_DEBITOS_DIFAL = null;
			if (!row.IsNull("VL_TOT_DEBITOS_DIFAL")) _VL_TOT_DEBITOS_DIFAL = Decimal.Parse(row["VL_TOT_DEBITOS_DIFAL"].ToString());
			decimal? _VL_OUT_DEB_DIFAL = null;
			if (!row.IsNull("VL_OUT_DEB_DIFAL")) _VL_OUT_DEB_DIFAL = Decimal.Parse(row["VL_OUT_DEB_DIFAL"].ToString());
			decimal? _VL_TOT_CREDITOS_DIFAL = null;
			if (!row.IsNull("VL_TOT_CREDITOS_DIFAL")) _VL_TOT_CREDITOS_DIFAL = Decimal.Parse(row["VL_TOT_CREDITOS_DIFAL"].ToString());
			decimal? _VL_OUT_CRED_DIFAL = null;
			if (!row.IsNull("VL_OUT_CRED_DIFAL")) _VL_OUT_CRED_DIFAL = Decimal.Parse(row["VL_OUT_CRED_DIFAL"].ToString());
			decimal? _VL_SLD_DEV_ANT_DIFAL = null;
			if (!row.IsNull("VL_SLD_DEV_ANT_DIFAL")) _VL_SLD_DEV_ANT_DIFAL = Decimal.Parse(row["VL_SLD_DEV_ANT_DIFAL"].ToString());
			decimal? _VL_DEDUCOES_DIFAL = null;
			if (!row.IsNull("VL_DEDUCOES_DIFAL")) _VL_DEDUCOES_DIFAL = Decimal.Parse(row["VL_DEDUCOES_DIFAL"].ToString());
			decimal? _VL_RECOL = null;
			if (!row.IsNull("VL_RECOL")) _VL_RECOL = Decimal.Parse(row["VL_RECOL"].ToString());
			decimal? _VL_SLD_CRED_TRANSPORTAR = null;
			if (!row.IsNull("VL_SLD_CRED_TRANSPORTAR")) _VL_SLD_CRED_TRANSPORTAR = Decimal.Parse(row["VL_SLD_CRED_TRANSPORTAR"].ToString());
			decimal? _DEB_ESP_DIFAL = null;
			if (!row.IsNull("DEB_ESP_DIFAL")) _DEB_ESP_DIFAL = Decimal.Parse(row["DEB_ESP_DIFAL"].ToString());
			decimal? _VL_SLD_CRED_ANT_FCP = null;
			if (!row.IsNull("VL_SLD_CRED_ANT_FCP")) _VL_SLD_CRED_ANT_FCP = Decimal.Parse(row["VL_SLD_CRED_ANT_FCP"].ToString());
			decimal? _VL_TOT_DEB_FCP = null;
			if (!row.IsNull("VL_TOT_DEB_FCP")) _VL_TOT_DEB_FCP = Decimal.Parse(row["VL_TOT_DEB_FCP"].ToString());
			decimal? _VL_OUT_DEB_FCP = null;
			if (!row.IsNull("VL_OUT_DEB_FCP")) _VL_OUT_DEB_FCP = Decimal.Parse(row["VL_OUT_DEB_FCP"].ToString());
			decimal? _VL_TOT_CRED_FCP = null;
			if (!row.IsNull("VL_TOT_CRED_FCP")) _VL_TOT_CRED_FCP = Decimal.Parse(row["VL_TOT_CRED_FCP"].ToString());
			decimal? _VL_OUT_CRED_FCP = null;
			if (!row.IsNull("VL_OUT_CRED_FCP")) _VL_OUT_CRED_FCP = Decimal.Parse(row["VL_OUT_CRED_FCP"].ToString());
			decimal? _VL_SLD_DEV_ANT_FCP = null;
			if (!row.IsNull("VL_SLD_DEV_ANT_FCP")) _VL_SLD_DEV_ANT_FCP = Decimal.Parse(row["VL_SLD_DEV_ANT_FCP"].ToString());
			decimal? _VL_DEDUCOES_FCP = null;
			if (!row.IsNull("VL_DEDUCOES_FCP")) _VL_DEDUCOES_FCP = Decimal.Parse(row["VL_DEDUCOES_FCP"].ToString());
			decimal? _VL_RECOL_FCP = null;
			if (!row.IsNull("VL_RECOL_FCP")) _VL_RECOL_FCP = Decimal.Parse(row["VL_RECOL_FCP"].ToString());
			decimal? _VL_SLD_CRED_TRANSPORTAR_FCP = null;
			if (!row.IsNull("VL_SLD_CRED_TRANSPORTAR_FCP")) _VL_SLD_CRED_TRANSPORTAR_FCP = Decimal.Parse(row["VL_SLD_CRED_TRANSPORTAR_FCP"].ToString());
			decimal? _DEB_ESP_FCP = null;
			if (!row.IsNull("DEB_ESP_FCP")) _DEB_ESP_FCP = Decimal.Parse(row["DEB_ESP_FCP"].ToString());
			// ID, ID_PAI, LINHA and HASH are parsed with Int64.Parse with no null check, so each
			// row must hold a number in all four or the parse throws. REG and IND_MOV_DIFAL are
			// not null-checked either and are read through ToString, so a NULL column does not
			// come back as a C# null.
			SpfRegE310 objSpfRegE310 = new SpfRegE310 {ID = Int64.Parse(row["ID"].ToString()), ID_PAI = Int64.Parse(row["ID_PAI"].ToString()), LINHA = Int64.Parse(row["LINHA"].ToString()), HASH = Int64.Parse(row["HASH"].ToString()), REG = row["REG"].ToString(), IND_MOV_DIFAL = row["IND_MOV_DIFAL"].ToString(), VL_SLD_CRED_ANT_DIFAL = _VL_SLD_CRED_ANT_DIFAL, VL_TOT_DEBITOS_DIFAL = _VL_TOT_DEBITOS_DIFAL, VL_OUT_DEB_DIFAL = _VL_OUT_DEB_DIFAL, VL_TOT_CREDITOS_DIFAL = _VL_TOT_CREDITOS_DIFAL, VL_OUT_CRED_DIFAL = _VL_OUT_CRED_DIFAL, VL_SLD_DEV_ANT_DIFAL = _VL_SLD_DEV_ANT_DIFAL, VL_DEDUCOES_DIFAL = _VL_DEDUCOES_DIFAL, VL_RECOL = _VL_RECOL, VL_SLD_CRED_TRANSPORTAR = _VL_SLD_CRED_TRANSPORTAR, DEB_ESP_DIFAL = _DEB_ESP_DIFAL, VL_SLD_CRED_ANT_FCP = _VL_SLD_CRED_ANT_FCP, VL_TOT_DEB_FCP = _VL_TOT_DEB_FCP, VL_OUT_DEB_FCP = _VL_OUT_DEB_FCP, VL_TOT_CRED_FCP = _VL_TOT_CRED_FCP, VL_OUT_CRED_FCP = _VL_OUT_CRED_FCP, VL_SLD_DEV_ANT_FCP = _VL_SLD_DEV_ANT_FCP, VL_DEDUCOES_FCP = _VL_DEDUCOES_FCP, VL_RECOL_FCP = _VL_RECOL_FCP, VL_SLD_CRED_TRANSPORTAR_FCP = _VL_SLD_CRED_TRANSPORTAR_FCP, DEB_ESP_FCP = _DEB_ESP_FCP};
			return objSpfRegE310;
		}

		/// <summary>
		/// Inserts every column except ID and returns the ID the database generated for the new
		/// row. The ID property of the object passed in is neither read nor updated, so callers
		/// must keep the return value to refer to the row later.
		/// </summary>
		public static Int64 Incluir(SpfRegE310 _SpfRegE310)
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					// The connection is opened before the try block, so a failure to connect
					// reaches the caller as the original SqlException and is not wrapped like the
					// command errors below.
					cmd.Connection.Open();
					try
					{
						// The trailing SELECT runs in the same batch as the INSERT. scope_identity
						// returns the identity created in this scope, so inserts made by triggers
						// are not picked up. It yields a numeric value, and the CONVERT to bigint
						// is what lets the later cast to Int64 unbox without an
						// InvalidCastException.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegE310]
					(
						[dbo].[SpfRegE310].[ID_PAI],
						[dbo].[SpfRegE310].[LINHA],
						[dbo].[SpfRegE310].[HASH],
						[dbo].[SpfRegE310].[REG],
						[dbo].[SpfRegE310].[IND_MOV_DIFAL],
						[dbo].[SpfRegE310].[VL_SLD_CRED_ANT_DIFAL],
						[dbo].[SpfRegE310].[VL_TOT_DEBITOS_DIFAL],
						[dbo].[SpfRegE310].[VL_OUT_DEB_DIFAL],
						[dbo].[SpfRegE310].[VL_TOT_CREDITOS_DIFAL],
						[dbo].[SpfRegE310].[VL_OUT_CRED_DIFAL],
						[dbo].[SpfRegE310].[VL_SLD_DEV_ANT_DIFAL],
						[dbo].[SpfRegE310].[VL_DEDUCOES_DIFAL],
						[dbo].[SpfRegE310].[VL_RECOL],
						[dbo].[SpfRegE310].[VL_SLD_CRED_TRANSPORTAR],
						[dbo].[SpfRegE310].[DEB_ESP_DIFAL],
						[dbo].[SpfRegE310].[VL_SLD_CRED_ANT_FCP],
						[dbo].[SpfRegE310].[VL_TOT_DEB_FCP],
						[dbo].[SpfRegE310].[VL_OUT_DEB_FCP],
						[dbo].[SpfRegE310].[VL_TOT_CRED_FCP],
						[dbo].[SpfRegE310].[VL_OUT_CRED_FCP],
						[dbo].[SpfRegE310].[VL_SLD_DEV_ANT_FCP],
						[dbo].[SpfRegE310].[VL_DEDUCOES_FCP],
						[dbo].[SpfRegE310].[VL_RECOL_FCP],
						[dbo].[SpfRegE310].[VL_SLD_CRED_TRANSPORTAR_FCP],
						[dbo].[SpfRegE310].[DEB_ESP_FCP]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_MOV_DIFAL,
						@p_VL_SLD_CRED_ANT_DIFAL,
						@p_VL_TOT_DEBITOS_DIFAL,
						@p_VL_OUT_DEB_DIFAL,
						@p_VL_TOT_CREDITOS_DIFAL,
						@p_VL_OUT_CRED_DIFAL,
						@p_VL_SLD_DEV_ANT_DIFAL,
						@p_VL_DEDUCOES_DIFAL,
						@p_VL_RECOL,
						@p_VL_SLD_CRED_TRANSPORTAR,
						@p_DEB_ESP_DIFAL,
						@p_VL_SLD_CRED_ANT_FCP,
						@p_VL_TOT_DEB_FCP,
						@p_VL_OUT_DEB_FCP,
						@p_VL_TOT_CRED_FCP,
						@p_VL_OUT_CRED_FCP,
						@p_VL_SLD_DEV_ANT_FCP,
						@p_VL_DEDUCOES_FCP,
						@p_VL_RECOL_FCP,
						@p_VL_SLD_CRED_TRANSPORTAR_FCP,
						@p_DEB_ESP_FCP
					);
					SELECT CONVERT(bigint, scope_identity())";
						// ID_PAI, LINHA and HASH are sent as plain values and are never NULL. The
						// remaining parameters map a null property to DBNull.Value, because a
						// parameter whose Value is null is treated as not supplied and the
						// statement fails.
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE310.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE310.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE310.HASH;
						// With an explicit size of 4, or 1 on the next line, SqlClient cuts a
						// longer string down to that size before sending it, so a longer REG or
						// IND_MOV_DIFAL is stored shortened without any error.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegE310.REG ?? (Object)DBNull.Value;
						cmd.Parameters.Add("@p_IND_MOV_DIFAL", SqlDbType.VarChar, 1).Value = _SpfRegE310.IND_MOV_DIFAL ?? (Object)DBNull.Value;
						// The cast to Object gives both branches of the conditional the same type;
						// without it, DBNull and decimal? have no common type and the line does
						// not compile. No precision or scale is set, so SqlClient takes them from
						// each value.
						cmd.Parameters.Add("@p_VL_SLD_CRED_ANT_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.VL_SLD_CRED_ANT_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.VL_SLD_CRED_ANT_DIFAL;
						cmd.Parameters.Add("@p_VL_TOT_DEBITOS_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.VL_TOT_DEBITOS_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.VL_TOT_DEBITOS_DIFAL;
						cmd.Parameters.Add("@p_VL_OUT_DEB_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.VL_OUT_DEB_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.VL_OUT_DEB_DIFAL;
						cmd.Parameters.Add("@p_VL_TOT_CREDITOS_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.VL_TOT_CREDITOS_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.VL_TOT_CREDITOS_DIFAL;
						cmd.Parameters.Add("@p_VL_OUT_CRED_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.VL_OUT_CRED_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.VL_OUT_CRED_DIFAL;
						cmd.Parameters.Add("@p_VL_SLD_DEV_ANT_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.VL_SLD_DEV_ANT_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.VL_SLD_DEV_ANT_DIFAL;
						cmd.Parameters.Add("@p_VL_DEDUCOES_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.VL_DEDUCOES_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.VL_DEDUCOES_DIFAL;
						cmd.Parameters.Add("@p_VL_RECOL", SqlDbType.Decimal).Value = _SpfRegE310.VL_RECOL == null ? DBNull.Value : (Object)_SpfRegE310.VL_RECOL;
						cmd.Parameters.Add("@p_VL_SLD_CRED_TRANSPORTAR", SqlDbType.Decimal).Value = _SpfRegE310.VL_SLD_CRED_TRANSPORTAR == null ? DBNull.Value : (Object)_SpfRegE310.VL_SLD_CRED_TRANSPORTAR;
						cmd.Parameters.Add("@p_DEB_ESP_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.DEB_ESP_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.DEB_ESP_DIFAL;
						cmd.Parameters.Add("@p_VL_SLD_CRED_ANT_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_SLD_CRED_ANT_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_SLD_CRED_ANT_FCP;
						cmd.Parameters.Add("@p_VL_TOT_DEB_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_TOT_DEB_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_TOT_DEB_FCP;
						cmd.Parameters.Add("@p_VL_OUT_DEB_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_OUT_DEB_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_OUT_DEB_FCP;
						cmd.Parameters.Add("@p_VL_TOT_CRED_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_TOT_CRED_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_TOT_CRED_FCP;
						cmd.Parameters.Add("@p_VL_OUT_CRED_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_OUT_CRED_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_OUT_CRED_FCP;
						cmd.Parameters.Add("@p_VL_SLD_DEV_ANT_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_SLD_DEV_ANT_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_SLD_DEV_ANT_FCP;
						cmd.Parameters.Add("@p_VL_DEDUCOES_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_DEDUCOES_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_DEDUCOES_FCP;
						cmd.Parameters.Add("@p_VL_RECOL_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_RECOL_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_RECOL_FCP;
						cmd.Parameters.Add("@p_VL_SLD_CRED_TRANSPORTAR_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_SLD_CRED_TRANSPORTAR_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_SLD_CRED_TRANSPORTAR_FCP;
						cmd.Parameters.Add("@p_DEB_ESP_FCP", SqlDbType.Decimal).Value = _SpfRegE310.DEB_ESP_FCP == null ? DBNull.Value : (Object)_SpfRegE310.DEB_ESP_FCP;
						// ExecuteScalar returns the first column of the first result set. The
						// INSERT produces no result set, so that value is the converted identity
						// from the SELECT.
						object retorno = cmd.ExecuteScalar();						
						return (Int64)retorno;
					}
					catch (Exception erro)
					{
						// Any failure in building or running the command is rethrown as a plain
						// Exception that carries only the original message after this prefix, so
						// callers cannot catch SqlException here or read its error number.
						throw new Exception("[dbo].[SpfRegE310]DAL - Falha na inclusão no banco. \n" + erro.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the row with the given ID as an object, or null when no row matches. Alterar and
		/// Excluir call it to decide whether to write at all.
		/// </summary>
		public static SpfRegE310 Ler(Int64 SpfRegE310ID)
		{
			SpfRegE310 objSpfRegE310 = new SpfRegE310();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					// ID is compared by equality, so at most one row is expected. TOP 1 only
					// limits the result and does not choose among duplicates.
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegE310] WHERE [dbo].[SpfRegE310].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE310ID;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					// Fill has already buffered the rows into the DataSet, so the connection can
					// close before parsing. The using block would also close it on exit.
					cmd.Connection.Close();
					// The DataSet gets a table even when the query matches nothing, so Tables[0]
					// exists and an empty result returns null. The object created at the start of
					// the method is then dropped.
					if (ds.Tables[0].Rows.Count == 0) return null;
					objSpfRegE310 = ParseSpfRegE310(ds.Tables[0].Rows[0]);
					return objSpfRegE310;
				}
			}
		}

		/// <summary>
		/// Overwrites every data column of the row whose ID matches the object's ID. Null
		/// properties become NULL, so this is a full replacement and not a partial update. It
		/// returns false when the row is missing or the update does not touch exactly one row.
		/// </summary>
		public static bool Alterar(SpfRegE310 _SpfRegE310)
		{
			// The existence check is a separate read on its own connection. If the row disappears
			// between that read and the UPDATE, the UPDATE affects 0 rows and the method returns
			// false rather than throwing.
			if (Ler(_SpfRegE310.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							// The SET list names the same 25 columns, in the same order, as the
							// INSERT in Incluir, and ID appears only in the WHERE clause, so the
							// key itself is never changed.
							cmd.CommandText = @"UPDATE [dbo].[SpfRegE310]
					SET
						[dbo].[SpfRegE310].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE310].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE310].[HASH] = @p_HASH,
						[dbo].[SpfRegE310].[REG] = @p_REG,
						[dbo].[SpfRegE310].[IND_MOV_DIFAL] = @p_IND_MOV_DIFAL,
						[dbo].[SpfRegE310].[VL_SLD_CRED_ANT_DIFAL] = @p_VL_SLD_CRED_ANT_DIFAL,
						[dbo].[SpfRegE310].[VL_TOT_DEBITOS_DIFAL] = @p_VL_TOT_DEBITOS_DIFAL,
						[dbo].[SpfRegE310].[VL_OUT_DEB_DIFAL] = @p_VL_OUT_DEB_DIFAL,
						[dbo].[SpfRegE310].[VL_TOT_CREDITOS_DIFAL] = @p_VL_TOT_CREDITOS_DIFAL,
						[dbo].[SpfRegE310].[VL_OUT_CRED_DIFAL] = @p_VL_OUT_CRED_DIFAL,
						[dbo].[SpfRegE310].[VL_SLD_DEV_ANT_DIFAL] = @p_VL_SLD_DEV_ANT_DIFAL,
						[dbo].[SpfRegE310].[VL_DEDUCOES_DIFAL] = @p_VL_DEDUCOES_DIFAL,
						[dbo].[SpfRegE310].[VL_RECOL] = @p_VL_RECOL,
						[dbo].[SpfRegE310].[VL_SLD_CRED_TRANSPORTAR] = @p_VL_SLD_CRED_TRANSPORTAR,
						[dbo].[SpfRegE310].[DEB_ESP_DIFAL] = @p_DEB_ESP_DIFAL,
						[dbo].[SpfRegE310].[VL_SLD_CRED_ANT_FCP] = @p_VL_SLD_CRED_ANT_FCP,
						[dbo].[SpfRegE310].[VL_TOT_DEB_FCP] = @p_VL_TOT_DEB_FCP,
						[dbo].[SpfRegE310].[VL_OUT_DEB_FCP] = @p_VL_OUT_DEB_FCP,
						[dbo].[SpfRegE310].[VL_TOT_CRED_FCP] = @p_VL_TOT_CRED_FCP,
						[dbo].[SpfRegE310].[VL_OUT_CRED_FCP] = @p_VL_OUT_CRED_FCP,
						[dbo].[SpfRegE310].[VL_SLD_DEV_ANT_FCP] = @p_VL_SLD_DEV_ANT_FCP,
						[dbo].[SpfRegE310].[VL_DEDUCOES_FCP] = @p_VL_DEDUCOES_FCP,
						[dbo].[SpfRegE310].[VL_RECOL_FCP] = @p_VL_RECOL_FCP,
						[dbo].[SpfRegE310].[VL_SLD_CRED_TRANSPORTAR_FCP] = @p_VL_SLD_CRED_TRANSPORTAR_FCP,
						[dbo].[SpfRegE310].[DEB_ESP_FCP] = @p_DEB_ESP_FCP
					WHERE [dbo].[SpfRegE310].[ID] = @p_ID";
							// Parameters are matched by name, so @p_ID can be added first even
							// though it appears last in the SQL text.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE310.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE310.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE310.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE310.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegE310.REG ?? (Object)DBNull.Value;
							cmd.Parameters.Add("@p_IND_MOV_DIFAL", SqlDbType.VarChar, 1).Value = _SpfRegE310.IND_MOV_DIFAL ?? (Object)DBNull.Value;
							cmd.Parameters.Add("@p_VL_SLD_CRED_ANT_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.VL_SLD_CRED_ANT_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.VL_SLD_CRED_ANT_DIFAL;
							cmd.Parameters.Add("@p_VL_TOT_DEBITOS_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.VL_TOT_DEBITOS_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.VL_TOT_DEBITOS_DIFAL;
							cmd.Parameters.Add("@p_VL_OUT_DEB_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.VL_OUT_DEB_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.VL_OUT_DEB_DIFAL;
							cmd.Parameters.Add("@p_VL_TOT_CREDITOS_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.VL_TOT_CREDITOS_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.VL_TOT_CREDITOS_DIFAL;
							cmd.Parameters.Add("@p_VL_OUT_CRED_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.VL_OUT_CRED_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.VL_OUT_CRED_DIFAL;
							cmd.Parameters.Add("@p_VL_SLD_DEV_ANT_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.VL_SLD_DEV_ANT_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.VL_SLD_DEV_ANT_DIFAL;
							cmd.Parameters.Add("@p_VL_DEDUCOES_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.VL_DEDUCOES_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.VL_DEDUCOES_DIFAL;
							cmd.Parameters.Add("@p_VL_RECOL", SqlDbType.Decimal).Value = _SpfRegE310.VL_RECOL == null ? DBNull.Value : (Object)_SpfRegE310.VL_RECOL;
							cmd.Parameters.Add("@p_VL_SLD_CRED_TRANSPORTAR", SqlDbType.Decimal).Value = _SpfRegE310.VL_SLD_CRED_TRANSPORTAR == null ? DBNull.Value : (Object)_SpfRegE310.VL_SLD_CRED_TRANSPORTAR;
							cmd.Parameters.Add("@p_DEB_ESP_DIFAL", SqlDbType.Decimal).Value = _SpfRegE310.DEB_ESP_DIFAL == null ? DBNull.Value : (Object)_SpfRegE310.DEB_ESP_DIFAL;
							cmd.Parameters.Add("@p_VL_SLD_CRED_ANT_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_SLD_CRED_ANT_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_SLD_CRED_ANT_FCP;
							cmd.Parameters.Add("@p_VL_TOT_DEB_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_TOT_DEB_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_TOT_DEB_FCP;
							cmd.Parameters.Add("@p_VL_OUT_DEB_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_OUT_DEB_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_OUT_DEB_FCP;
							cmd.Parameters.Add("@p_VL_TOT_CRED_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_TOT_CRED_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_TOT_CRED_FCP;
							cmd.Parameters.Add("@p_VL_OUT_CRED_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_OUT_CRED_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_OUT_CRED_FCP;
							cmd.Parameters.Add("@p_VL_SLD_DEV_ANT_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_SLD_DEV_ANT_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_SLD_DEV_ANT_FCP;
							cmd.Parameters.Add("@p_VL_DEDUCOES_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_DEDUCOES_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_DEDUCOES_FCP;
							cmd.Parameters.Add("@p_VL_RECOL_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_RECOL_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_RECOL_FCP;
							cmd.Parameters.Add("@p_VL_SLD_CRED_TRANSPORTAR_FCP", SqlDbType.Decimal).Value = _SpfRegE310.VL_SLD_CRED_TRANSPORTAR_FCP == null ? DBNull.Value : (Object)_SpfRegE310.VL_SLD_CRED_TRANSPORTAR_FCP;
							cmd.Parameters.Add("@p_DEB_ESP_FCP", SqlDbType.Decimal).Value = _SpfRegE310.DEB_ESP_FCP == null ? DBNull.Value : (Object)_SpfRegE310.DEB_ESP_FCP;
							int linhasAfetadas = cmd.ExecuteNonQuery();
							// Only exactly one affected row counts as success. An ID that matched
							// several rows would report false even though all of them were
							// changed.
							return (linhasAfetadas == 1) ? true : false;
						}
						catch (Exception erro)
						{
							throw new Exception("[dbo].[SpfRegE310]DAL - Falha na alteração no banco. \n" + erro.Message);
						}
					}
				}
			}
			// Reached only when Ler found no row, in which case no UPDATE is sent.
			return false;
		}

		/// <summary>
		/// Deletes the row with the given ID and returns true only when exactly one row was
		/// removed. The same message prefix as Alterar is used when wrapping errors.
		/// </summary>
		public static bool Excluir(Int64 SpfRegE310ID)
		{
			// As in Alterar, a missing ID returns false after one read and sends no DELETE.
			if (Ler(SpfRegE310ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfRegE310] WHERE [dbo].[SpfRegE310].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE310ID;
							int linhasAfetadas = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							// The connection was closed explicitly on the previous line, but the
							// affected-row count was already read, so the result is unaffected.
							return (linhasAfetadas == 1) ? true : false;
						}
						catch (Exception erro)
						{
							throw new Exception("[dbo].[SpfRegE310]DAL - Falha na alteração no banco. \n" + erro.Message);
						}
					}
				}
			}
			// Reached only when the preceding Ler returned null.
			return false;
		}

		/// <summary>
		/// Loads every row of the table, or the rows picked by whereOrder, into a list in the order
		/// the database returns them. If no row matches, the list is empty, never null.
		/// </summary>
		public static List<SpfRegE310> LerTodos(string whereOrder = null)
		{
			List<SpfRegE310> listaSpfRegE310 = new List<SpfRegE310>();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegE310]";
					// whereOrder is appended after a single space exactly as given, so it must be
					// complete SQL that can follow the FROM clause. For example, "WHERE ID_PAI = 5
					// ORDER BY LINHA" yields "SELECT * FROM [dbo].[SpfRegE310] WHERE ID_PAI = 5
					// ORDER BY LINHA". Column names in the text are not checked before the query
					// runs.
					if (whereOrder != null) cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					// Each row goes through ParseSpfRegE310, so a single row with a non-numeric
					// ID, ID_PAI, LINHA or HASH makes the whole call throw and no partial list is
					// returned.
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						listaSpfRegE310.Add(ParseSpfRegE310(row));
					}
					return listaSpfRegE310;
				}
			}
		}
		/// <summary>
		/// Returns the total number of rows in the table, with no filter. Errors are not wrapped
		/// here and reach the caller as thrown by SqlClient.
		/// </summary>
		public static Int32 LerCount()
		{
			// The -1 is replaced by the query result before any return, so the method returns
			// either a real count or throws.
			Int32 Count = -1;
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegE310]";
					// COUNT(*) returns an int, so the boxed result unboxes directly to Int32. A
					// table with more rows than an int can hold would make the query itself fail.
					Count = (Int32)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return (Int32)Count;
				}
			}
		}
	}
}
