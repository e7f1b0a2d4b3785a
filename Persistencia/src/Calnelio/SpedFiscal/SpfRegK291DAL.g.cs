using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;


namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegK291DAL
	{
		public static SpfRegK291 ParseSpfRegK291(DataRow row)
		{

			decimal? _QTD = null;
			if (!row.IsNull("QTD"))
				_QTD = decimal.Parse(row["QTD"].ToString());

			SpfRegK291 objData = new SpfRegK291()
			{
				 ID = long.Parse(row["ID"].ToString()),
				 ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				 LINHA = long.Parse(row["LINHA"].ToString()),
				 HASH = long.Parse(row["HASH"].ToString()),
				 REG = row["REG"].ToString(),
				 COD_ITEM = row["COD_ITEM"].ToString(),
				 QTD = (decimal?)_QTD,
			};

		 	return objData;
		}



		public static long Incluir(SpfRegK291 _SpfRegK291)
		{

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = "INSERT INTO [dbo].[SpfRegK291]" +
							"\r\n\t\t\t\t\t(" +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK291].[ID_PAI]," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK291].[LINHA]," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK291].[HASH]," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK291].[REG]," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK291].[COD_ITEM]," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK291].[QTD]" +
							"\r\n\t\t\t\t\t)" +
							"\r\n\t\t\t\t\tVALUES" +
							"\r\n\t\t\t\t\t(" +
							"\r\n\t\t\t\t\t\t@p_ID_PAI," +
							"\r\n\t\t\t\t\t\t@p_LINHA," +
							"\r\n\t\t\t\t\t\t@p_HASH," +
							"\r\n\t\t\t\t\t\t@p_REG," +
							"\r\n\t\t\t\t\t\t@p_COD_ITEM," +
							"\r\n\t\t\t\t\t\t@p_QTD" +
							"\r\n\t\t\t\t\t);" +
							"\r\n\t\t\t\t\tSELECT CONVERT(bigint, scope_identity())";


						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK291.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK291.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK291.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegK291.REG ?? DBNull.Value;
						cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = (object)_SpfRegK291.COD_ITEM ?? DBNull.Value;
						cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = _SpfRegK291.QTD == null ? (object) DBNull.Value : (object)_SpfRegK291.QTD;

						object _ID = (object)cmd.ExecuteScalar();
						return (long)_ID;
					} catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegK291]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}


		public static SpfRegK291 Ler(long SpfRegK291ID)
		{
			SpfRegK291 _SpfRegK291 = new SpfRegK291();

			DataSet dsMy = new DataSet();
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegK291] WHERE [dbo].[SpfRegK291].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK291ID;

					SqlDataAdapter daMy = new SqlDataAdapter(cmd);
					daMy.Fill(dsMy);
					cmd.Connection.Close();

					if (dsMy.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegK291 = ParseSpfRegK291(dsMy.Tables[0].Rows[0]);

					return _SpfRegK291;

				}
			}
		}


		public static bool Alterar(SpfRegK291 _SpfRegK291)
		{
			if (SpfRegK291DAL.Ler(_SpfRegK291.ID) != null)
			{

				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = "UPDATE [dbo].[SpfRegK291]" +
								"\r\n\t\t\t\t\tSET" +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK291].[ID_PAI] = @p_ID_PAI," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK291].[LINHA] = @p_LINHA," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK291].[HASH] = @p_HASH," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK291].[REG] = @p_REG," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK291].[COD_ITEM] = @p_COD_ITEM," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK291].[QTD] = @p_QTD" +

								"\r\n\t\t\t\t\tWHERE [dbo].[SpfRegK291].[ID] = @p_ID";


							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegK291.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK291.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK291.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK291.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegK291.REG ?? DBNull.Value;
							cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = (object)_SpfRegK291.COD_ITEM ?? DBNull.Value;
							cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = _SpfRegK291.QTD == null ? (object) DBNull.Value : (object)_SpfRegK291.QTD;

							int rowsAffected = cmd.ExecuteNonQuery();
							return (rowsAffected == 1);
						} catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegK291]DAL - Falha na alteração no banco. \n" + ex.Message);
						}

					}
				}
			}
			return false;
		}



		public static bool Excluir(long SpfRegK291ID)
		{
			if (SpfRegK291DAL.Ler(SpfRegK291ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfRegK291] WHERE [dbo].[SpfRegK291].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK291ID;
							int rowsAffected = cmd.ExecuteNonQuery();
							cmd.Connection.Close();

							return (rowsAffected == 1);
						} catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegK291]DAL - Falha na alteração no banco. \n" + ex.Message);
						}

					}
				}
			}
			return false;
		}


		public static List<SpfRegK291> LerTodos(string whereOrder = null)
		{
			List<SpfRegK291> lst_SpfRegK291 = new List<SpfRegK291>();

			DataSet dsMy = new DataSet();
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegK291]";
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;

					SqlDataAdapter daMy = new SqlDataAdapter(cmd);
					daMy.Fill(dsMy);
					cmd.Connection.Close();

					foreach (DataRow row in dsMy.Tables[0].Rows)
					{
						lst_SpfRegK291.Add(ParseSpfRegK291(row));
					}

					return lst_SpfRegK291;
				}
			}
		}


		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegK291]";

                    int count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();

					return count;
				}
			}
		}

	}
}
