/*
 * Maps rows of the SpfRegC510 SQL Server table to and from SpfRegC510 model objects, with insert,
 * read, update, delete, list and count operations. Every public method opens its own connection
 * from Modelo.Configuracao.RegraNegocio.Conexao, runs one parameterized statement and disposes the
 * connection. ParseSpfRegC510 is the shared row-to-object converter behind Ler and LerTodos.
 * Alterar and Excluir first call Ler to confirm the ID exists, so each makes two round trips and
 * returns false without writing when the row is absent. Insert, update and delete failures are
 * rethrown as a plain Exception that carries only the inner message.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Holds only static methods and no fields, so calls share no state apart from the configured
	/// connection string.
	/// </summary>
	public class SpfRegC510DAL
	{

		/// <summary>
		/// Builds a SpfRegC510 from one DataRow of the table, reading every column by name, so the
		/// row must carry all of the columns used here or the indexer throws.
		/// </summary>
		public static SpfRegC510 ParseSpfRegC510(DataRow row)
		{
			// Each nullable decimal column is parsed only when the cell is not DBNull, so a NULL
			// amount stays null instead of failing in Decimal.Parse. The text goes through
			// ToString and back through Decimal.Parse, and both use the current culture, so a
			// stored 3.5 comes back as 3.5.
			decimal? _QTD = null;
			if (!row.IsNull("QTD")) _QTD = Decimal.Parse(row["QTD"].ToString());

			decimal? _VL_ITEM = null;
			if (!row.IsNull("VL_ITEM")) _VL_ITEM = Decimal.Parse(row["VL_ITEM"].ToString());

			decimal? _VL_DESC = null;
			if (!row.IsNull("VL_DESC")) _VL_DESC = Decimal.Parse(row["VL_DESC"].ToString());

			decimal? _VL_BC_ICMS = null;
			if (!row.IsNull("VL_BC_ICMS")) _VL_BC_ICMS = Decimal.Parse(row["VL_BC_ICMS"].ToString());

			decimal? _ALIQ_ICMS = null;
			if (!row.IsNull("ALIQ_ICMS")) _ALIQ_ICMS = Decimal.Parse(row["ALIQ_ICMS"].ToString());

			decimal? _VL_ICMS = null;
			if (!row.IsNull("VL_ICMS")) _VL_ICMS = Decimal.Parse(row["VL_ICMS"].ToString());

			decimal? _VL_BC_ICMS_ST = null;
			if (!row.IsNull("VL_BC_ICMS_ST")) _VL_BC_ICMS_ST = Decimal.Parse(row["VL_BC_ICMS_ST"].ToString());

			decimal? _ALIQ_ST = null;
			if (!row.IsNull("ALIQ_ST")) _ALIQ_ST = Decimal.Parse(row["ALIQ_ST"].ToString());

			decimal? _VL_ICMS_ST = null;
			if (!row.IsNull("VL_ICMS_ST")) _VL_ICMS_ST = Decimal.Parse(row["VL_ICMS_ST"].ToString());

			decimal? _VL_PIS = null;
			if (!row.IsNull("VL_PIS")) _VL_PIS = Decimal.Parse(row["VL_PIS"].ToString());

			decimal? _VL_COFINS = null;
			if (!row.IsNull("VL_COFINS")) _VL_COFINS = Decimal.Parse(row["VL_COFINS"].ToString());


			// ID, ID_PAI, LINHA and HASH are parsed without a null check: a DBNull cell turns into
			// an empty string and Int64.Parse throws FormatException. String columns use ToString
			// directly, so a NULL text column arrives as an empty string rather than null.
			SpfRegC510 SpfRegC510 = new SpfRegC510
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				NUM_ITEM = row["NUM_ITEM"].ToString(),
				COD_ITEM = row["COD_ITEM"].ToString(),
				COD_CLASS = row["COD_CLASS"].ToString(),
				QTD = _QTD,
				UNID = row["UNID"].ToString(),
				VL_ITEM = _VL_ITEM,
				VL_DESC = _VL_DESC,
				CST_ICMS = row["CST_ICMS"].ToString(),
				CFOP = row["CFOP"].ToString(),
				VL_BC_ICMS = _VL_BC_ICMS,
				ALIQ_ICMS = _ALIQ_ICMS,
				VL_ICMS = _VL_ICMS,
				VL_BC_ICMS_ST = _VL_BC_ICMS_ST,
				ALIQ_ST = _ALIQ_ST,
				VL_ICMS_ST = _VL_ICMS_ST,
				IND_REC = row["IND_REC"].ToString(),
				COD_PART = row["COD_PART"].ToString(),
				VL_PIS = _VL_PIS,
				VL_COFINS = _VL_COFINS,
				COD_CTA = row["COD_CTA"].ToString()
			};

			// The new object is created on every call and is not cached anywhere.
			return SpfRegC510;
		}

		/// <summary>
		/// Inclui no banco de dados uma SpfRegC510
		/// </summary>
		/// <param name="_SpfRegC510">objeto da classe Modelo.SpfRegC510</param>
		/// <returns>[long] Retorna o ID gerado caso a operação tenha sucesso, caso não, lança exceção</returns>
		public static long Incluir(SpfRegC510 _SpfRegC510)
		{
			// Holds the value read back from the batch's closing SELECT.
			long newIdentityValue;
			// The using blocks dispose the command and the connection whether the method returns
			// or throws.
			using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (var command = new SqlCommand())
				{
					command.Connection = connection;
					// The connection is opened before the try, so a failure to connect reaches the
					// caller as the original SqlException and is not wrapped by the catch below.
					command.Connection.Open();
					try
					{
						// ID is left out of the column list, so its value must be generated by the
						// table. The second statement in the batch returns the identity created in
						// this scope, converted to bigint so the result unboxes straight to long.
						command.CommandText = @"INSERT INTO [dbo].[SpfRegC510]
					(
						[dbo].[SpfRegC510].[ID_PAI],
						[dbo].[SpfRegC510].[LINHA],
						[dbo].[SpfRegC510].[HASH],
						[dbo].[SpfRegC510].[REG],
						[dbo].[SpfRegC510].[NUM_ITEM],
						[dbo].[SpfRegC510].[COD_ITEM],
						[dbo].[SpfRegC510].[COD_CLASS],
						[dbo].[SpfRegC510].[QTD],
						[dbo].[SpfRegC510].[UNID],
						[dbo].[SpfRegC510].[VL_ITEM],
						[dbo].[SpfRegC510].[VL_DESC],
						[dbo].[SpfRegC510].[CST_ICMS],
						[dbo].[SpfRegC510].[CFOP],
						[dbo].[SpfRegC510].[VL_BC_ICMS],
						[dbo].[SpfRegC510].[ALIQ_ICMS],
						[dbo].[SpfRegC510].[VL_ICMS],
						[dbo].[SpfRegC510].[VL_BC_ICMS_ST],
						[dbo].[SpfRegC510].[ALIQ_ST],
						[dbo].[SpfRegC510].[VL_ICMS_ST],
						[dbo].[SpfRegC510].[IND_REC],
						[dbo].[SpfRegC510].[COD_PART],
						[dbo].[SpfRegC510].[VL_PIS],
						[dbo].[SpfRegC510].[VL_COFINS],
						[dbo].[SpfRegC510].[COD_CTA]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_ITEM,
						@p_COD_ITEM,
						@p_COD_CLASS,
						@p_QTD,
						@p_UNID,
						@p_VL_ITEM,
						@p_VL_DESC,
						@p_CST_ICMS,
						@p_CFOP,
						@p_VL_BC_ICMS,
						@p_ALIQ_ICMS,
						@p_VL_ICMS,
						@p_VL_BC_ICMS_ST,
						@p_ALIQ_ST,
						@p_VL_ICMS_ST,
						@p_IND_REC,
						@p_COD_PART,
						@p_VL_PIS,
						@p_VL_COFINS,
						@p_COD_CTA
					);
					SELECT CONVERT(bigint, scope_identity())";

						// ID_PAI, LINHA and HASH are not nullable on the model and are always sent
						// as their values, 0 included.
						command.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC510.ID_PAI;
						command.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC510.LINHA;
						command.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC510.HASH;
						// A null string becomes DBNull so the column is stored as NULL, while an
						// empty string is stored as an empty string. The size given to each
						// VarChar parameter limits how much of the value is sent, so a 5-character
						// REG would reach the server cut to 4.
						command.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegC510.REG != null) ? _SpfRegC510.REG : System.DBNull.Value;
						command.Parameters.Add("@p_NUM_ITEM", System.Data.SqlDbType.VarChar, 3).Value = (_SpfRegC510.NUM_ITEM != null) ? _SpfRegC510.NUM_ITEM : System.DBNull.Value;
						command.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.VarChar, 60).Value = (_SpfRegC510.COD_ITEM != null) ? _SpfRegC510.COD_ITEM : System.DBNull.Value;
						command.Parameters.Add("@p_COD_CLASS", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegC510.COD_CLASS != null) ? _SpfRegC510.COD_CLASS : System.DBNull.Value;

						// A nullable decimal without a value is sent as DBNull; otherwise it is
						// boxed to object so both branches of the conditional have the same type.
						command.Parameters.Add("@p_QTD", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.QTD.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.QTD);

						command.Parameters.Add("@p_UNID", System.Data.SqlDbType.VarChar, 6).Value = (_SpfRegC510.UNID != null) ? _SpfRegC510.UNID : System.DBNull.Value;


						command.Parameters.Add("@p_VL_ITEM", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_ITEM.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_ITEM);

						command.Parameters.Add("@p_VL_DESC", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_DESC.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_DESC);

						command.Parameters.Add("@p_CST_ICMS", System.Data.SqlDbType.VarChar, 3).Value = (_SpfRegC510.CST_ICMS != null) ? _SpfRegC510.CST_ICMS : System.DBNull.Value;
						command.Parameters.Add("@p_CFOP", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegC510.CFOP != null) ? _SpfRegC510.CFOP : System.DBNull.Value;

						command.Parameters.Add("@p_VL_BC_ICMS", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_BC_ICMS.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_BC_ICMS);
						command.Parameters.Add("@p_ALIQ_ICMS", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.ALIQ_ICMS.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.ALIQ_ICMS);
						command.Parameters.Add("@p_VL_ICMS", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_ICMS.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_ICMS);
						command.Parameters.Add("@p_VL_BC_ICMS_ST", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_BC_ICMS_ST.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_BC_ICMS_ST);
						command.Parameters.Add("@p_ALIQ_ST", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.ALIQ_ST.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.ALIQ_ST);
						command.Parameters.Add("@p_VL_ICMS_ST", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_ICMS_ST.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_ICMS_ST);

						command.Parameters.Add("@p_IND_REC", System.Data.SqlDbType.VarChar, 1).Value = (_SpfRegC510.IND_REC != null) ? _SpfRegC510.IND_REC : System.DBNull.Value;
						command.Parameters.Add("@p_COD_PART", System.Data.SqlDbType.VarChar, 60).Value = (_SpfRegC510.COD_PART != null) ? _SpfRegC510.COD_PART : System.DBNull.Value;


						command.Parameters.Add("@p_VL_PIS", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_PIS.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_PIS);

						command.Parameters.Add("@p_VL_COFINS", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_COFINS.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_COFINS);

						command.Parameters.Add("@p_COD_CTA", System.Data.SqlDbType.VarChar, 255).Value = (_SpfRegC510.COD_CTA != null) ? _SpfRegC510.COD_CTA : System.DBNull.Value;

						// ExecuteScalar returns the first column of the first row, here the bigint
						// identity. If no identity was produced, SCOPE_IDENTITY yields NULL, the
						// scalar is DBNull, and the long cast throws inside the try.
						newIdentityValue = (long)command.ExecuteScalar();
						return newIdentityValue;

					}
					catch (Exception ex)
					{
						// Any exception raised after the connection opened is replaced by a new
						// Exception whose message holds the table label, a newline and the inner
						// message; the original type and stack trace are not kept.
						throw new Exception("[dbo].[SpfRegC510]DAL - Falha na inclusão no banco. \n" + ex.Message);

					}
				}//fim using command
			}//fim using connection
		}//fim Incluir


		/// <summary>
		/// Lê do banco de dados o objeto dbo.SpfRegC510 de acordo com o ID informado
		/// </summary>
		/// <param name="SpfRegC510ID">Id da dbo.SpfRegC510 que se deseja Ler</param>
		/// <returns>[dbo.SpfRegC510] Retorna um objeto da classe Modelo.dbo.SpfRegC510 populado, caso não encontre retorna NULL</returns>
		public static SpfRegC510 Ler(long SpfRegC510ID)
		{
			// This instance is discarded: the method returns either null or the object produced by
			// ParseSpfRegC510.
			SpfRegC510 SpfRegC510Aux = new SpfRegC510();
			DataSet dataSet = new DataSet();
			using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (var command = new SqlCommand())
				{
					command.Connection = connection;
					command.Connection.Open();
					// TOP 1 guarantees at most one row, so only Rows[0] has to be inspected.
					command.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC510] WHERE [dbo].[SpfRegC510].[ID] = @p_ID";
					command.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC510ID;
					// Fill leaves an already open connection open, which is why it is closed
					// explicitly right afterwards.
					var adaptador = new SqlDataAdapter(command);
					adaptador.Fill(dataSet);
					command.Connection.Close();
					// The SELECT always returns a result set, so Tables[0] exists even when no row
					// matches, and an empty table means the ID was not found.
					if (dataSet.Tables[0].Rows.Count == 0)
						return null;

					SpfRegC510Aux = ParseSpfRegC510(dataSet.Tables[0].Rows[0]);
					return SpfRegC510Aux;
				}
			}
		}//Fim Ler

		/// <summary>
		/// Altera dados de uma dbo.SpfRegC510 especifica no banco
		/// </summary>
		/// <param name="_SpfRegC510">Objeto da classe Modelo.dbo.SpfRegC510 com as informações para ser alterado no banco</param>
		/// <returns>[Bool] retorna se a operação teve sucesso</returns>
		public static bool Alterar(SpfRegC510 _SpfRegC510)
		{
			// The existence check runs on a separate connection. If the row is deleted between
			// this read and the UPDATE, the UPDATE touches 0 rows and the method returns false.
			if (Ler(_SpfRegC510.ID) != null)
			{
				using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (var command = new SqlCommand())
					{
						command.Connection = connection;
						command.Connection.Open();
						try
						{
							// Every column except ID is overwritten with the object's current
							// values, so a property left null or empty replaces whatever the row
							// held before.
							command.CommandText = @"UPDATE [dbo].[SpfRegC510]
					SET
						[dbo].[SpfRegC510].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC510].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC510].[HASH] = @p_HASH,
						[dbo].[SpfRegC510].[REG] = @p_REG,
						[dbo].[SpfRegC510].[NUM_ITEM] = @p_NUM_ITEM,
						[dbo].[SpfRegC510].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegC510].[COD_CLASS] = @p_COD_CLASS,
						[dbo].[SpfRegC510].[QTD] = @p_QTD,
						[dbo].[SpfRegC510].[UNID] = @p_UNID,
						[dbo].[SpfRegC510].[VL_ITEM] = @p_VL_ITEM,
						[dbo].[SpfRegC510].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfRegC510].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC510].[CFOP] = @p_CFOP,
						[dbo].[SpfRegC510].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC510].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegC510].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC510].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegC510].[ALIQ_ST] = @p_ALIQ_ST,
						[dbo].[SpfRegC510].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfRegC510].[IND_REC] = @p_IND_REC,
						[dbo].[SpfRegC510].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegC510].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfRegC510].[VL_COFINS] = @p_VL_COFINS,
						[dbo].[SpfRegC510].[COD_CTA] = @p_COD_CTA
					WHERE [dbo].[SpfRegC510].[ID] = @p_ID";

							// The ID parameter is used only in the WHERE clause and identifies the
							// row to update.
							command.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegC510.ID;
							command.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC510.ID_PAI;
							command.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC510.LINHA;
							command.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC510.HASH;
							command.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegC510.REG != null) ? _SpfRegC510.REG : System.DBNull.Value;
							command.Parameters.Add("@p_NUM_ITEM", System.Data.SqlDbType.VarChar, 3).Value = (_SpfRegC510.NUM_ITEM != null) ? _SpfRegC510.NUM_ITEM : System.DBNull.Value;
							command.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.VarChar, 60).Value = (_SpfRegC510.COD_ITEM != null) ? _SpfRegC510.COD_ITEM : System.DBNull.Value;
							command.Parameters.Add("@p_COD_CLASS", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegC510.COD_CLASS != null) ? _SpfRegC510.COD_CLASS : System.DBNull.Value;

							command.Parameters.Add("@p_QTD", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.QTD.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.QTD);

							command.Parameters.Add("@p_UNID", System.Data.SqlDbType.VarChar, 6).Value = (_SpfRegC510.UNID != null) ? _SpfRegC510.UNID : System.DBNull.Value;


							command.Parameters.Add("@p_VL_ITEM", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_ITEM.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_ITEM);

							command.Parameters.Add("@p_VL_DESC", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_DESC.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_DESC);

							command.Parameters.Add("@p_CST_ICMS", System.Data.SqlDbType.VarChar, 3).Value = (_SpfRegC510.CST_ICMS != null) ? _SpfRegC510.CST_ICMS : System.DBNull.Value;
							command.Parameters.Add("@p_CFOP", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegC510.CFOP != null) ? _SpfRegC510.CFOP : System.DBNull.Value;

							command.Parameters.Add("@p_VL_BC_ICMS", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_BC_ICMS.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_BC_ICMS);
							command.Parameters.Add("@p_ALIQ_ICMS", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.ALIQ_ICMS.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.ALIQ_ICMS);
							command.Parameters.Add("@p_VL_ICMS", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_ICMS.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_ICMS);
							command.Parameters.Add("@p_VL_BC_ICMS_ST", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_BC_ICMS_ST.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_BC_ICMS_ST);
							command.Parameters.Add("@p_ALIQ_ST", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.ALIQ_ST.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.ALIQ_ST);
							command.Parameters.Add("@p_VL_ICMS_ST", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_ICMS_ST.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_ICMS_ST);

							command.Parameters.Add("@p_IND_REC", System.Data.SqlDbType.VarChar, 1).Value = (_SpfRegC510.IND_REC != null) ? _SpfRegC510.IND_REC : System.DBNull.Value;
							command.Parameters.Add("@p_COD_PART", System.Data.SqlDbType.VarChar, 60).Value = (_SpfRegC510.COD_PART != null) ? _SpfRegC510.COD_PART : System.DBNull.Value;


							command.Parameters.Add("@p_VL_PIS", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_PIS.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_PIS);

							command.Parameters.Add("@p_VL_COFINS", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC510.VL_COFINS.HasValue) ? System.DBNull.Value : (object)(_SpfRegC510.VL_COFINS);

							command.Parameters.Add("@p_COD_CTA", System.Data.SqlDbType.VarChar, 255).Value = (_SpfRegC510.COD_CTA != null) ? _SpfRegC510.COD_CTA : System.DBNull.Value;

							// ExecuteNonQuery returns the number of rows the UPDATE affected.
							int rows = command.ExecuteNonQuery();
							// Only exactly one affected row counts as success; 0 or more than one
							// returns false.
							return (rows == 1 ? true : false);

						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC510]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}//fim using command
				}//fim using connection
			}
			// Reached only when Ler found no row with the given ID, so nothing was sent to the
			// database.
			return false;

		}//fim Alterar

		/// <summary>
		/// Exclui do banco de dados uma SpfRegC510
		/// </summary>
		/// <param name="SpfRegC510ID">Id do objeto da classe Modelo.dbo.SpfRegC510 que se deseja excluir</param>
		/// <returns>[bool] Retorna true caso a operação tenha sucesso, caso não, lança exceção</returns>
		public static bool Excluir(long SpfRegC510ID)
		{
			// As in Alterar, the row is read first and the DELETE runs only when it exists;
			// otherwise the method returns false.
			if (Ler(SpfRegC510ID) != null)
			{
				using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (var command = new SqlCommand())
					{
						command.Connection = connection;
						command.Connection.Open();
						try
						{
							command.CommandText = @"DELETE FROM [dbo].[SpfRegC510] WHERE [dbo].[SpfRegC510].[ID] = @p_ID";

							command.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC510ID;
							// The DELETE matches on ID alone, and the result is true only when
							// exactly one row was removed.
							int rows = command.ExecuteNonQuery();
							command.Connection.Close();
							return (rows == 1 ? true : false);
						}
						catch (Exception ex)
						{
							// Failures are wrapped the same way as in Incluir and Alterar, with
							// only the inner message kept.
							throw new Exception("[dbo].[SpfRegC510]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}//fim using command
				}//fim using connection
			}
			// Returned when the ID was not found by the preceding Ler call.
			return false; //não foi possível fazer a deleção
		}//fim Excluir


		///<summary>
		///Lê do banco de dados uma lista com todos os registros da tabela dbo.SpfRegC510
		///</summary>
        /// <param name="whereOrder">Este parâmetro é opcional. Deve ser informada como ("WHERE campo = 9999")</param>
		///<returns>[List(SpfRegC510)] Lista de SpfRegC510, caso houver para retornar</returns> 
		public static System.Collections.Generic.List<SpfRegC510> LerTodos(string whereOrder=null)
		{
			// The list is created before the query runs, so a table with no matching rows yields
			// an empty list, never null.
			var lista = new System.Collections.Generic.List<SpfRegC510>();

			DataSet dataSet = new DataSet();
			using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (var command = new SqlCommand())
				{
					command.Connection = connection;
					command.Connection.Open();
					command.CommandText = @"SELECT * FROM [dbo].[SpfRegC510]";
                    // whereOrder is appended verbatim after a space, for example "WHERE ID_PAI = 7
                    // ORDER BY LINHA" gives "SELECT * FROM [dbo].[SpfRegC510] WHERE ID_PAI = 7
                    // ORDER BY LINHA". With null nothing is added, and an empty string adds only a
                    // trailing space.
                    if (whereOrder != null) command.CommandText += " " + whereOrder;
                    var adaptador = new SqlDataAdapter(command);
					adaptador.Fill(dataSet);
					command.Connection.Close();
					// Rows are converted in the order the query returned them, which is
					// unspecified unless whereOrder includes ORDER BY.
					foreach (DataRow row in dataSet.Tables[0].Rows)
					{
						// Any row that ParseSpfRegC510 cannot convert, for example one with a NULL
						// in ID_PAI, throws and stops the whole list.
						lista.Add(ParseSpfRegC510(row));
					}
					return lista;
				}
			}
		}//fim LerTodos

		/// <summary>
		/// Lê do banco de dados a quantidade de registros da tabela dbo.SpfRegC510
		/// </summary>
		/// <returns>[int] Retorna a quantidade de registros</returns>
		public static int LerCount()
		{
			using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (var command = new SqlCommand())
				{
					command.Connection = connection;
					command.Connection.Open();
					command.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC510]";
					// COUNT(*) returns int, so the scalar unboxes directly to int. If the table
					// held more rows than int can hold, the server would raise an overflow error
					// instead of returning a value.
					var result = (int)command.ExecuteScalar();
					command.Connection.Close();

					return result;
				}
			}
		}//Fim LerCount

	}//fim class
}//fim namespace
