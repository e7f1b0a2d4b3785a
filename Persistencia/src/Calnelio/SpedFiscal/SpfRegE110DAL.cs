/*
 * Maps rows of [dbo].[SpfRegE110] to SpfRegE110 objects and back, through ADO.NET with the
 * connection string from Modelo.Configuracao.RegraNegocio.Conexao. ParseSpfRegE110 is the single
 * row-to-object converter, and both Ler and LerTodos use it. Alterar and Excluir first call Ler as
 * an existence check, so each of them opens two connections in turn. Every method opens and
 * disposes its own connection, and the class keeps no state between calls. Incluir returns the
 * identity value that SQL Server assigns to the new row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

#nullable enable
namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Classe de acesso a dados para tabela [dbo].[SpfRegE110]
	/// Gerada automaticamente pelo gerador de classes
	/// </summary>
	public class SpfRegE110DAL
	{	
		/// <summary>
		/// Método que carrega os dados da tabela filha para a classe de objeto
		/// </summary>
		public static SpfRegE110 ParseSpfRegE110(DataRow row)
		{
			// Each nullable money column follows the same pattern: a database NULL leaves the
			// local null, and any other value is turned into text and parsed as a decimal. For
			// example, a stored 1500.25 becomes 1500.25m, while NULL stays null on the object.
			decimal? _VL_TOT_DEBITOS = null;
			if (!row.IsNull("VL_TOT_DEBITOS"))
				_VL_TOT_DEBITOS = decimal.Parse(row["VL_TOT_DEBITOS"].ToString());
			decimal? _VL_AJ_DEBITOS = null;
			if (!row.IsNull("VL_AJ_DEBITOS"))
				_VL_AJ_DEBITOS = decimal.Parse(row["VL_AJ_DEBITOS"].ToString());
			decimal? _VL_TOT_AJ_DEBITOS = null;
			if (!row.IsNull("VL_TOT_AJ_DEBITOS"))
				_VL_TOT_AJ_DEBITOS = decimal.Parse(row["VL_TOT_AJ_DEBITOS"].ToString());
			decimal? _VL_ESTORNOS_CRED = null;
			if (!row.IsNull("VL_ESTORNOS_CRED"))
				_VL_ESTORNOS_CRED = decimal.Parse(row["VL_ESTORNOS_CRED"].ToString());
			decimal? _VL_TOT_CREDITOS = null;
			if (!row.IsNull("VL_TOT_CREDITOS"))
				_VL_TOT_CREDITOS = decimal.Parse(row["VL_TOT_CREDITOS"].ToString());
			decimal? _VL_AJ_CREDITOS = null;
			if (!row.IsNull("VL_AJ_CREDITOS"))
				_VL_AJ_CREDITOS = decimal.Parse(row["VL_AJ_CREDITOS"].ToString());
			decimal? _VL_TOT_AJ_CREDITOS = null;
			if (!row.IsNull("VL_TOT_AJ_CREDITOS"))
				_VL_TOT_AJ_CREDITOS = decimal.Parse(row["VL_TOT_AJ_CREDITOS"].ToString());
			decimal? _VL_ESTORNOS_DEB = null;
			if (!row.IsNull("VL_ESTORNOS_DEB"))
				_VL_ESTORNOS_DEB = decimal.Parse(row["VL_ESTORNOS_DEB"].ToString());
			decimal? _VL_SLD_CREDOR_ANT = null;
			if (!row.IsNull("VL_SLD_CREDOR_ANT"))
				_VL_SLD_CREDOR_ANT = decimal.Parse(row["VL_SLD_CREDOR_ANT"].ToString());
			decimal? _VL_SLD_APURADO = null;
			if (!row.IsNull("VL_SLD_APURADO"))
				_VL_SLD_APURADO = decimal.Parse(row["VL_SLD_APURADO"].ToString());
			decimal? _VL_TOT_DED = null;
			if (!row.IsNull("VL_TOT_DED"))
				_VL_TOT_DED = decimal.Parse(row["VL_TOT_DED"].ToString());
			decimal? _VL_ICMS_RECOLHER = null;
			if (!row.IsNull("VL_ICMS_RECOLHER"))
				_VL_ICMS_RECOLHER = decimal.Parse(row["VL_ICMS_RECOLHER"].ToString());
			decimal? _VL_SLD_CREDOR_TRANSPORTAR = null;
			if (!row.IsNull("VL_SLD_CREDOR_TRANSPORTAR"))
				_VL_SLD_CREDOR_TRANSPORTAR = decimal.Parse(row["VL_SLD_CREDOR_TRANSPORTAR"].ToString());
			decimal? _DEB_ESP = null;
			if (!row.IsNull("DEB_ESP"))
				_DEB_ESP = decimal.Parse(row["DEB_ESP"].ToString());
			
      // ID, ID_PAI, LINHA and HASH are parsed with no null check, so the row must hold a value in
      // each of them or long.Parse throws. REG is taken as its string form.
      return new SpfRegE110
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				VL_TOT_DEBITOS = _VL_TOT_DEBITOS,
				VL_AJ_DEBITOS = _VL_AJ_DEBITOS,
				VL_TOT_AJ_DEBITOS = _VL_TOT_AJ_DEBITOS,
				VL_ESTORNOS_CRED = _VL_ESTORNOS_CRED,
				VL_TOT_CREDITOS = _VL_TOT_CREDITOS,
				VL_AJ_CREDITOS = _VL_AJ_CREDITOS,
				VL_TOT_AJ_CREDITOS = _VL_TOT_AJ_CREDITOS,
				VL_ESTORNOS_DEB = _VL_ESTORNOS_DEB,
				VL_SLD_CREDOR_ANT = _VL_SLD_CREDOR_ANT,
				VL_SLD_APURADO = _VL_SLD_APURADO,
				VL_TOT_DED = _VL_TOT_DED,
				VL_ICMS_RECOLHER = _VL_ICMS_RECOLHER,
				VL_SLD_CREDOR_TRANSPORTAR = _VL_SLD_CREDOR_TRANSPORTAR,
				DEB_ESP = _DEB_ESP
			};
		}
		/// <summary>
		/// Inclui um novo(a) SpfRegE110 no banco de dados
		/// </summary>
		public static long Incluir(SpfRegE110 _SpfRegE110)
		{
			// The connection is opened here and closed when this using block ends, whether the
			// method returns or throws.
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					// Open runs before the try block, so a connection failure reaches the caller
					// as the original SqlException and is not wrapped by the catch below.
					cmd.Connection.Open();

					try
					{
						// The insert leaves out ID, which the database generates. The trailing
						// SELECT runs in the same batch, and scope_identity() returns the identity
						// produced by this INSERT only.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegE110]
					(
						[dbo].[SpfRegE110].[ID_PAI],
						[dbo].[SpfRegE110].[LINHA],
						[dbo].[SpfRegE110].[HASH],
						[dbo].[SpfRegE110].[REG],
						[dbo].[SpfRegE110].[VL_TOT_DEBITOS],
						[dbo].[SpfRegE110].[VL_AJ_DEBITOS],
						[dbo].[SpfRegE110].[VL_TOT_AJ_DEBITOS],
						[dbo].[SpfRegE110].[VL_ESTORNOS_CRED],
						[dbo].[SpfRegE110].[VL_TOT_CREDITOS],
						[dbo].[SpfRegE110].[VL_AJ_CREDITOS],
						[dbo].[SpfRegE110].[VL_TOT_AJ_CREDITOS],
						[dbo].[SpfRegE110].[VL_ESTORNOS_DEB],
						[dbo].[SpfRegE110].[VL_SLD_CREDOR_ANT],
						[dbo].[SpfRegE110].[VL_SLD_APURADO],
						[dbo].[SpfRegE110].[VL_TOT_DED],
						[dbo].[SpfRegE110].[VL_ICMS_RECOLHER],
						[dbo].[SpfRegE110].[VL_SLD_CREDOR_TRANSPORTAR],
						[dbo].[SpfRegE110].[DEB_ESP]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_TOT_DEBITOS,
						@p_VL_AJ_DEBITOS,
						@p_VL_TOT_AJ_DEBITOS,
						@p_VL_ESTORNOS_CRED,
						@p_VL_TOT_CREDITOS,
						@p_VL_AJ_CREDITOS,
						@p_VL_TOT_AJ_CREDITOS,
						@p_VL_ESTORNOS_DEB,
						@p_VL_SLD_CREDOR_ANT,
						@p_VL_SLD_APURADO,
						@p_VL_TOT_DED,
						@p_VL_ICMS_RECOLHER,
						@p_VL_SLD_CREDOR_TRANSPORTAR,
						@p_DEB_ESP
					);
					SELECT CONVERT(bigint, scope_identity())";

						// The order in which parameters are added does not matter, because they
						// are bound by name to the @p_ placeholders in the SQL text.
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE110.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE110.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE110.HASH;
						// REG is declared as fixed-length char(4). A null reference is sent as
						// DBNull so that the column stores NULL.
						cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegE110.REG == null) ? System.DBNull.Value :(object)_SpfRegE110.REG;
						// A nullable decimal with no value is sent as DBNull, and any other value
						// is boxed as a decimal. For example, VL_TOT_DEBITOS = 10.50m sends 10.50,
						// while null stores NULL.
						cmd.Parameters.Add("@p_VL_TOT_DEBITOS", SqlDbType.Decimal).Value = (_SpfRegE110.VL_TOT_DEBITOS.HasValue) ? (object)_SpfRegE110.VL_TOT_DEBITOS : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_AJ_DEBITOS", SqlDbType.Decimal).Value = (_SpfRegE110.VL_AJ_DEBITOS.HasValue) ? (object)_SpfRegE110.VL_AJ_DEBITOS : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_TOT_AJ_DEBITOS", SqlDbType.Decimal).Value = (_SpfRegE110.VL_TOT_AJ_DEBITOS.HasValue) ? (object)_SpfRegE110.VL_TOT_AJ_DEBITOS : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_ESTORNOS_CRED", SqlDbType.Decimal).Value = (_SpfRegE110.VL_ESTORNOS_CRED.HasValue) ? (object)_SpfRegE110.VL_ESTORNOS_CRED : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_TOT_CREDITOS", SqlDbType.Decimal).Value = (_SpfRegE110.VL_TOT_CREDITOS.HasValue) ? (object)_SpfRegE110.VL_TOT_CREDITOS : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_AJ_CREDITOS", SqlDbType.Decimal).Value = (_SpfRegE110.VL_AJ_CREDITOS.HasValue) ? (object)_SpfRegE110.VL_AJ_CREDITOS : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_TOT_AJ_CREDITOS", SqlDbType.Decimal).Value = (_SpfRegE110.VL_TOT_AJ_CREDITOS.HasValue) ? (object)_SpfRegE110.VL_TOT_AJ_CREDITOS : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_ESTORNOS_DEB", SqlDbType.Decimal).Value = (_SpfRegE110.VL_ESTORNOS_DEB.HasValue) ? (object)_SpfRegE110.VL_ESTORNOS_DEB : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_SLD_CREDOR_ANT", SqlDbType.Decimal).Value = (_SpfRegE110.VL_SLD_CREDOR_ANT.HasValue) ? (object)_SpfRegE110.VL_SLD_CREDOR_ANT : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_SLD_APURADO", SqlDbType.Decimal).Value = (_SpfRegE110.VL_SLD_APURADO.HasValue) ? (object)_SpfRegE110.VL_SLD_APURADO : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_TOT_DED", SqlDbType.Decimal).Value = (_SpfRegE110.VL_TOT_DED.HasValue) ? (object)_SpfRegE110.VL_TOT_DED : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_ICMS_RECOLHER", SqlDbType.Decimal).Value = (_SpfRegE110.VL_ICMS_RECOLHER.HasValue) ? (object)_SpfRegE110.VL_ICMS_RECOLHER : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_SLD_CREDOR_TRANSPORTAR", SqlDbType.Decimal).Value = (_SpfRegE110.VL_SLD_CREDOR_TRANSPORTAR.HasValue) ? (object)_SpfRegE110.VL_SLD_CREDOR_TRANSPORTAR : System.DBNull.Value;
						cmd.Parameters.Add("@p_DEB_ESP", SqlDbType.Decimal).Value = (_SpfRegE110.DEB_ESP.HasValue) ? (object)_SpfRegE110.DEB_ESP : System.DBNull.Value;
						// scope_identity() returns a numeric value, and the CONVERT to bigint
						// makes ExecuteScalar return a boxed long. That is what lets the (long)
						// unboxing succeed.
						object obj = cmd.ExecuteScalar(); return (long) obj;
					}
					catch (System.Exception ex)
					{
						// Callers get a plain Exception whose message is the table prefix followed
						// by the inner error's message. Only that message text is carried over.
						throw new Exception("[dbo].[SpfRegE110]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				} /* close cmd */
			} /* close conn */
		} 
		/// <summary>
		/// Carrega um(a) SpfRegE110 a partir do banco de dados
		/// </summary>
		public static SpfRegE110 Ler(long SpfRegE110ID)
		{
			SpfRegE110 _SpfRegE110 = new SpfRegE110();
			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					// The filter is on the primary key, so TOP 1 gives at most one row.
					cmd.CommandText ="SELECT TOP 1 * FROM [dbo].[SpfRegE110] WHERE [dbo].[SpfRegE110].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE110ID;

					// Fill leaves an already-open connection open and puts the result in the first
					// table of ds.
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);

					// The rows stay in the DataSet after the connection closes, so parsing below
					// happens without a connection.
					cn.Close();

					// Returning null for a missing ID is the signal that Alterar and Excluir test
					// before they write.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegE110 = ParseSpfRegE110(ds.Tables[0].Rows[0]);

					return _SpfRegE110;
				} /* close cmd */
			} /* close conn */
		}
		
		/// <summary>
		/// Altera um(a) SpfRegE110 no banco de dados
		/// </summary>
		public static bool Alterar(SpfRegE110 _SpfRegE110)
		{
			// This existence check uses its own connection through Ler. An unknown ID returns
			// false without running the UPDATE.
			if (Ler(_SpfRegE110.ID) == null)
				return false;

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					try
					{
						// Every column except ID is overwritten, so the caller must pass a fully
						// populated object. Any property left null sets its column to NULL.
						cmd.CommandText = @"UPDATE [dbo].[SpfRegE110]
					SET
						[dbo].[SpfRegE110].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE110].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE110].[HASH] = @p_HASH,
						[dbo].[SpfRegE110].[REG] = @p_REG,
						[dbo].[SpfRegE110].[VL_TOT_DEBITOS] = @p_VL_TOT_DEBITOS,
						[dbo].[SpfRegE110].[VL_AJ_DEBITOS] = @p_VL_AJ_DEBITOS,
						[dbo].[SpfRegE110].[VL_TOT_AJ_DEBITOS] = @p_VL_TOT_AJ_DEBITOS,
						[dbo].[SpfRegE110].[VL_ESTORNOS_CRED] = @p_VL_ESTORNOS_CRED,
						[dbo].[SpfRegE110].[VL_TOT_CREDITOS] = @p_VL_TOT_CREDITOS,
						[dbo].[SpfRegE110].[VL_AJ_CREDITOS] = @p_VL_AJ_CREDITOS,
						[dbo].[SpfRegE110].[VL_TOT_AJ_CREDITOS] = @p_VL_TOT_AJ_CREDITOS,
						[dbo].[SpfRegE110].[VL_ESTORNOS_DEB] = @p_VL_ESTORNOS_DEB,
						[dbo].[SpfRegE110].[VL_SLD_CREDOR_ANT] = @p_VL_SLD_CREDOR_ANT,
						[dbo].[SpfRegE110].[VL_SLD_APURADO] = @p_VL_SLD_APURADO,
						[dbo].[SpfRegE110].[VL_TOT_DED] = @p_VL_TOT_DED,
						[dbo].[SpfRegE110].[VL_ICMS_RECOLHER] = @p_VL_ICMS_RECOLHER,
						[dbo].[SpfRegE110].[VL_SLD_CREDOR_TRANSPORTAR] = @p_VL_SLD_CREDOR_TRANSPORTAR,
						[dbo].[SpfRegE110].[DEB_ESP] = @p_DEB_ESP
					WHERE [dbo].[SpfRegE110].[ID] = @p_ID";
						
						// @p_ID only selects the row in the WHERE clause; the UPDATE never changes
						// the key itself.
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE110.ID;
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE110.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE110.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE110.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegE110.REG == null) ? System.DBNull.Value :(object)_SpfRegE110.REG;
						cmd.Parameters.Add("@p_VL_TOT_DEBITOS", SqlDbType.Decimal).Value = (_SpfRegE110.VL_TOT_DEBITOS.HasValue) ? (object)_SpfRegE110.VL_TOT_DEBITOS : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_AJ_DEBITOS", SqlDbType.Decimal).Value = (_SpfRegE110.VL_AJ_DEBITOS.HasValue) ? (object)_SpfRegE110.VL_AJ_DEBITOS : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_TOT_AJ_DEBITOS", SqlDbType.Decimal).Value = (_SpfRegE110.VL_TOT_AJ_DEBITOS.HasValue) ? (object)_SpfRegE110.VL_TOT_AJ_DEBITOS : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_ESTORNOS_CRED", SqlDbType.Decimal).Value = (_SpfRegE110.VL_ESTORNOS_CRED.HasValue) ? (object)_SpfRegE110.VL_ESTORNOS_CRED : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_TOT_CREDITOS", SqlDbType.Decimal).Value = (_SpfRegE110.VL_TOT_CREDITOS.HasValue) ? (object)_SpfRegE110.VL_TOT_CREDITOS : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_AJ_CREDITOS", SqlDbType.Decimal).Value = (_SpfRegE110.VL_AJ_CREDITOS.HasValue) ? (object)_SpfRegE110.VL_AJ_CREDITOS : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_TOT_AJ_CREDITOS", SqlDbType.Decimal).Value = (_SpfRegE110.VL_TOT_AJ_CREDITOS.HasValue) ? (object)_SpfRegE110.VL_TOT_AJ_CREDITOS : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_ESTORNOS_DEB", SqlDbType.Decimal).Value = (_SpfRegE110.VL_ESTORNOS_DEB.HasValue) ? (object)_SpfRegE110.VL_ESTORNOS_DEB : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_SLD_CREDOR_ANT", SqlDbType.Decimal).Value = (_SpfRegE110.VL_SLD_CREDOR_ANT.HasValue) ? (object)_SpfRegE110.VL_SLD_CREDOR_ANT : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_SLD_APURADO", SqlDbType.Decimal).Value = (_SpfRegE110.VL_SLD_APURADO.HasValue) ? (object)_SpfRegE110.VL_SLD_APURADO : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_TOT_DED", SqlDbType.Decimal).Value = (_SpfRegE110.VL_TOT_DED.HasValue) ? (object)_SpfRegE110.VL_TOT_DED : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_ICMS_RECOLHER", SqlDbType.Decimal).Value = (_SpfRegE110.VL_ICMS_RECOLHER.HasValue) ? (object)_SpfRegE110.VL_ICMS_RECOLHER : System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_SLD_CREDOR_TRANSPORTAR", SqlDbType.Decimal).Value = (_SpfRegE110.VL_SLD_CREDOR_TRANSPORTAR.HasValue) ? (object)_SpfRegE110.VL_SLD_CREDOR_TRANSPORTAR : System.DBNull.Value;
						cmd.Parameters.Add("@p_DEB_ESP", SqlDbType.Decimal).Value = (_SpfRegE110.DEB_ESP.HasValue) ? (object)_SpfRegE110.DEB_ESP : System.DBNull.Value;
						// The method returns true only when exactly one row was updated. A count
						// of 0, for example when the row was deleted between the Ler check and the
						// UPDATE, returns false.
						int i = cmd.ExecuteNonQuery(); return i == 1 ? true : false;
					}
					catch (System.Exception ex)
					{
						throw new Exception("[dbo].[SpfRegE110]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				} /* close cmd */
			} /* close conn */
		} 
		/// <summary>
		/// Exclui um(a) SpfRegE110 no banco de dados
		/// </summary>
		public static bool Excluir(long SpfRegE110ID)
		{
			// As in Alterar, a missing ID returns false before the DELETE runs.
			if (Ler(SpfRegE110ID) == null)
				return false;

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					try
					{
						cmd.CommandText = "DELETE FROM [dbo].[SpfRegE110] WHERE [dbo].[SpfRegE110].[ID] = @p_ID";
						
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE110ID;
						// ExecuteNonQuery returns the number of rows deleted. The key filter means
						// this is 0 or 1.
						int i = cmd.ExecuteNonQuery();
						cn.Close();
						return i == 1 ? true : false;
					}
					catch (System.Exception ex)
					{
						// Failures in the DELETE are wrapped the same way as in the other write
						// methods.
						throw new Exception("[dbo].[SpfRegE110]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				} /* close cmd */
			} /* close conn */
		}
		/// <summary>
		/// Carrega uma lista de SpfRegE110
		/// </summary>
		public static List<SpfRegE110> LerTodos(string whereOrder = null)
		{
			// Starts empty, so a table with no rows, or a filter that matches none, gives an empty
			// list rather than null.
			List<SpfRegE110> _SpfRegE110Coll = new List<SpfRegE110>();
			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegE110]";

					// whereOrder is appended word for word after one space, so it must be a
					// complete SQL tail. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" gives
					// "SELECT * FROM [dbo].[SpfRegE110] WHERE ID_PAI = 5 ORDER BY LINHA", and null
					// reads the whole table in the server's order.
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);

					cn.Close();
					
					// Rows are converted in the order the query returned them, so any ORDER BY in
					// whereOrder is kept in the list.
					foreach (DataRow row in ds.Tables[0].Rows)
						_SpfRegE110Coll.Add(ParseSpfRegE110(row));

					return _SpfRegE110Coll;
				} /* close cmd */
			} /* close conn */
		}
		/// <summary>
		/// Retorna a quantidade de SpfRegE110
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegE110]";
					
					// COUNT(*) returns a SQL int, which arrives boxed as Int32 and matches this
					// (int) unboxing. A table with more rows than int can hold makes the query
					// fail with an overflow error.
					int count = (int)cmd.ExecuteScalar();

					cn.Close();

					return count;
				} /* close cmd */
			} /* close conn */
		}
	}
}
