using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;


namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegK290DAL
	{
		public static SpfRegK290 ParseSpfRegK290(DataRow row)
		{

			DateTime? _DT_INI_OP = null;
			if (!row.IsNull("DT_INI_OP"))
				_DT_INI_OP = DateTime.Parse(row["DT_INI_OP"].ToString());

			DateTime? _DT_FIN_OP = null;
			if (!row.IsNull("DT_FIN_OP"))
				_DT_FIN_OP = DateTime.Parse(row["DT_FIN_OP"].ToString());

			SpfRegK290 objData = new SpfRegK290()
			{
				 ID = long.Parse(row["ID"].ToString()),
				 ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				 LINHA = long.Parse(row["LINHA"].ToString()),
				 HASH = long.Parse(row["HASH"].ToString()),
				 REG = row["REG"].ToString(),
				 DT_INI_OP = (DateTime?)_DT_INI_OP,
				 DT_FIN_OP = (DateTime?)_DT_FIN_OP,
				 COD_DOC_OP = row["COD_DOC_OP"].ToString(),
			};

		 	return objData;
		}



		public static long Incluir(SpfRegK290 _SpfRegK290)
		{

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = "INSERT INTO [dbo].[SpfRegK290]" +
							"\r\n\t\t\t\t\t(" +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK290].[ID_PAI]," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK290].[LINHA]," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK290].[HASH]," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK290].[REG]," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK290].[DT_INI_OP]," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK290].[DT_FIN_OP]," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK290].[COD_DOC_OP]" +
							"\r\n\t\t\t\t\t)" +
							"\r\n\t\t\t\t\tVALUES" +
							"\r\n\t\t\t\t\t(" +
							"\r\n\t\t\t\t\t\t@p_ID_PAI," +
							"\r\n\t\t\t\t\t\t@p_LINHA," +
							"\r\n\t\t\t\t\t\t@p_HASH," +
							"\r\n\t\t\t\t\t\t@p_REG," +
							"\r\n\t\t\t\t\t\t@p_DT_INI_OP," +
							"\r\n\t\t\t\t\t\t@p_DT_FIN_OP," +
							"\r\n\t\t\t\t\t\t@p_COD_DOC_OP" +
							"\r\n\t\t\t\t\t);" +
							"\r\n\t\t\t\t\tSELECT CONVERT(bigint, scope_identity())";


						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK290.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK290.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK290.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegK290.REG ?? DBNull.Value;
						cmd.Parameters.Add("@p_DT_INI_OP", SqlDbType.Date).Value = _SpfRegK290.DT_INI_OP == null ? (object) DBNull.Value : (object)_SpfRegK290.DT_INI_OP;
						cmd.Parameters.Add("@p_DT_FIN_OP", SqlDbType.Date).Value = _SpfRegK290.DT_FIN_OP == null ? (object) DBNull.Value : (object)_SpfRegK290.DT_FIN_OP;
						cmd.Parameters.Add("@p_COD_DOC_OP", SqlDbType.VarChar, 30).Value = (object)_SpfRegK290.COD_DOC_OP ?? DBNull.Value;

						object _ID = (object)cmd.ExecuteScalar();
						return (long)_ID;
					} catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegK290]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}


		public static SpfRegK290 Ler(long SpfRegK290ID)
		{
			SpfRegK290 _SpfRegK290 = new SpfRegK290();

			DataSet dsMy = new DataSet();
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegK290] WHERE [dbo].[SpfRegK290].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK290ID;

					SqlDataAdapter daMy = new SqlDataAdapter(cmd);
					daMy.Fill(dsMy);
					cmd.Connection.Close();

					if (dsMy.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegK290 = ParseSpfRegK290(dsMy.Tables[0].Rows[0]);

					return _SpfRegK290;

				}
			}
		}


		public static bool Alterar(SpfRegK290 _SpfRegK290)
		{
			if (SpfRegK290DAL.Ler(_SpfRegK290.ID) != null)
			{

				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = "UPDATE [dbo].[SpfRegK290]" +
								"\r\n\t\t\t\t\tSET" +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK290].[ID_PAI] = @p_ID_PAI," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK290].[LINHA] = @p_LINHA," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK290].[HASH] = @p_HASH," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK290].[REG] = @p_REG," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK290].[DT_INI_OP] = @p_DT_INI_OP," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK290].[DT_FIN_OP] = @p_DT_FIN_OP," +
							"\r\n\t\t\t\t\t\t[dbo].[SpfRegK290].[COD_DOC_OP] = @p_COD_DOC_OP" +

								"\r\n\t\t\t\t\tWHERE [dbo].[SpfRegK290].[ID] = @p_ID";


							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegK290.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK290.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK290.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK290.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegK290.REG ?? DBNull.Value;
							cmd.Parameters.Add("@p_DT_INI_OP", SqlDbType.Date).Value = _SpfRegK290.DT_INI_OP == null ? (object) DBNull.Value : (object)_SpfRegK290.DT_INI_OP;
							cmd.Parameters.Add("@p_DT_FIN_OP", SqlDbType.Date).Value = _SpfRegK290.DT_FIN_OP == null ? (object) DBNull.Value : (object)_SpfRegK290.DT_FIN_OP;
							cmd.Parameters.Add("@p_COD_DOC_OP", SqlDbType.VarChar, 30).Value = (object)_SpfRegK290.COD_DOC_OP ?? DBNull.Value;

							int rowsAffected = cmd.ExecuteNonQuery();
							return (rowsAffected == 1);
						} catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegK290]DAL - Falha na alteração no banco. \n" + ex.Message);
						}

					}
				}
			}
			return false;
		}



		public static bool Excluir(long SpfRegK290ID)
		{
			if (SpfRegK290DAL.Ler(SpfRegK290ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfRegK290] WHERE [dbo].[SpfRegK290].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK290ID;
							int rowsAffected = cmd.ExecuteNonQuery();
							cmd.Connection.Close();

							return (rowsAffected == 1);
						} catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegK290]DAL - Falha na alteração no banco. \n" + ex.Message);
						}

					}
				}
			}
			return false;
		}


		public static List<SpfRegK290> LerTodos(string whereOrder = null)
		{
			List<SpfRegK290> lst_SpfRegK290 = new List<SpfRegK290>();

			DataSet dsMy = new DataSet();
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegK290]";
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;

					SqlDataAdapter daMy = new SqlDataAdapter(cmd);
					daMy.Fill(dsMy);
					cmd.Connection.Close();

					foreach (DataRow row in dsMy.Tables[0].Rows)
					{
						lst_SpfRegK290.Add(ParseSpfRegK290(row));
					}

					return lst_SpfRegK290;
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
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegK290]";

                    int count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();

					return count;
				}
			}
		}

	}
}
