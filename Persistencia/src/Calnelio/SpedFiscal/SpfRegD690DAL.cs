/*
 * Static data access for the [dbo].[SpfRegD690] table, mapping rows to and from SpfRegD690 objects
 * through SqlClient. Every method opens and disposes its own connection from RegraNegocio.Conexao,
 * so no connection or transaction is shared between calls. Ler, LerTodos and the existence checks
 * in Alterar and Excluir all turn rows into objects through ParseSpfRegD690. Alterar and Excluir
 * first call Ler, which costs a second connection and round trip, and they return false without
 * touching the table when the ID is not found.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;
using FiscalBr.Common;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD690DAL
    {
/// <summary>
/// Builds one SpfRegD690 from a row that must carry every column of the table, as the SELECT *
/// queries in Ler and LerTodos return; a missing column makes the indexer throw.
/// </summary>
public static SpfRegD690 ParseSpfRegD690(DataRow row)
{
// The seven decimal columns stay null when the row holds DBNull and are otherwise parsed from
// their string form, so a database null round-trips as a C# null.
decimal? _ALIQ_ICMS;
_ALIQ_ICMS = null;
if(!row.IsNull("ALIQ_ICMS"))  _ALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());
decimal? _VL_OPR;
_VL_OPR = null;
if(!row.IsNull("VL_OPR"))  _VL_OPR = decimal.Parse(row["VL_OPR"].ToString());
decimal? _VL_BC_ICMS;
_VL_BC_ICMS = null;
if(!row.IsNull("VL_BC_ICMS"))  _VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
decimal? _VL_ICMS;
_VL_ICMS = null;
if(!row.IsNull("VL_ICMS"))  _VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
decimal? _VL_BC_ICMS_ST;
_VL_BC_ICMS_ST = null;
if(!row.IsNull("VL_BC_ICMS_ST"))  _VL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());
decimal? _VL_ICMS_ST;
_VL_ICMS_ST = null;
if(!row.IsNull("VL_ICMS_ST"))  _VL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString());
decimal? _VL_RED_BC;
_VL_RED_BC = null;
if(!row.IsNull("VL_RED_BC"))  _VL_RED_BC = decimal.Parse(row["VL_RED_BC"].ToString());
// ID, ID_PAI, LINHA and HASH are parsed without a null check, so those columns must hold values;
// the string columns are read with ToString, so a database null does not come back as a C# null.
SpfRegD690 oSpfRegD690 = new SpfRegD690{ 
ID = long.Parse(row["ID"].ToString()), 
ID_PAI = long.Parse(row["ID_PAI"].ToString()), 
LINHA = long.Parse(row["LINHA"].ToString()), 
HASH = long.Parse(row["HASH"].ToString()), 
REG = row["REG"].ToString(), 
CST_ICMS = row["CST_ICMS"].ToString(), 
CFOP = row["CFOP"].ToString(), 
ALIQ_ICMS = _ALIQ_ICMS, 
VL_OPR = _VL_OPR, 
VL_BC_ICMS = _VL_BC_ICMS, 
VL_ICMS = _VL_ICMS, 
VL_BC_ICMS_ST = _VL_BC_ICMS_ST, 
VL_ICMS_ST = _VL_ICMS_ST, 
VL_RED_BC = _VL_RED_BC, 
COD_OBS = row["COD_OBS"].ToString()};
return oSpfRegD690;
}
/// <summary>
/// Inserts every column except ID and returns the ID the database assigns to the new row.
/// </summary>
public static long Incluir(SpfRegD690 _SpfRegD690)
{
using(SqlConnection oSqlConnection = new SqlConnection(RegraNegocio.Conexao))
{
using(SqlCommand oSqlCommand = new SqlCommand())
{
oSqlCommand.Connection = oSqlConnection;
oSqlCommand.Connection.Open();
try
{
// The batch ends with SELECT CONVERT(bigint, scope_identity()), so ExecuteScalar receives the
// identity created by this INSERT in this scope as a bigint.
oSqlCommand.CommandText = @"INSERT INTO [dbo].[SpfRegD690]
					(
						[dbo].[SpfRegD690].[ID_PAI],
						[dbo].[SpfRegD690].[LINHA],
						[dbo].[SpfRegD690].[HASH],
						[dbo].[SpfRegD690].[REG],
						[dbo].[SpfRegD690].[CST_ICMS],
						[dbo].[SpfRegD690].[CFOP],
						[dbo].[SpfRegD690].[ALIQ_ICMS],
						[dbo].[SpfRegD690].[VL_OPR],
						[dbo].[SpfRegD690].[VL_BC_ICMS],
						[dbo].[SpfRegD690].[VL_ICMS],
						[dbo].[SpfRegD690].[VL_BC_ICMS_ST],
						[dbo].[SpfRegD690].[VL_ICMS_ST],
						[dbo].[SpfRegD690].[VL_RED_BC],
						[dbo].[SpfRegD690].[COD_OBS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_CST_ICMS,
						@p_CFOP,
						@p_ALIQ_ICMS,
						@p_VL_OPR,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_VL_BC_ICMS_ST,
						@p_VL_ICMS_ST,
						@p_VL_RED_BC,
						@p_COD_OBS
					);
					SELECT CONVERT(bigint, scope_identity())";
oSqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD690.ID_PAI;
oSqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD690.LINHA;
oSqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD690.HASH;
// Null strings are sent as DBNull; the sizes 4, 3, 4 and 6 declare the NVarChar lengths of REG,
// CST_ICMS, CFOP and COD_OBS.
oSqlCommand.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (object)_SpfRegD690.REG ?? DBNull.Value;
oSqlCommand.Parameters.Add("@p_CST_ICMS", SqlDbType.NVarChar, 3).Value = (object)_SpfRegD690.CST_ICMS ?? DBNull.Value;
oSqlCommand.Parameters.Add("@p_CFOP", SqlDbType.NVarChar, 4).Value = (object)_SpfRegD690.CFOP ?? DBNull.Value;
// A null nullable decimal must be sent as DBNull.Value; the cast to object lets both branches of
// the conditional share one type.
oSqlCommand.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegD690.ALIQ_ICMS==null ? DBNull.Value : (object)_SpfRegD690.ALIQ_ICMS;
oSqlCommand.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = _SpfRegD690.VL_OPR==null ? DBNull.Value : (object)_SpfRegD690.VL_OPR;
oSqlCommand.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegD690.VL_BC_ICMS==null ? DBNull.Value : (object)_SpfRegD690.VL_BC_ICMS;
oSqlCommand.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegD690.VL_ICMS==null ? DBNull.Value : (object)_SpfRegD690.VL_ICMS;
oSqlCommand.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegD690.VL_BC_ICMS_ST==null ? DBNull.Value : (object)_SpfRegD690.VL_BC_ICMS_ST;
oSqlCommand.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegD690.VL_ICMS_ST==null ? DBNull.Value : (object)_SpfRegD690.VL_ICMS_ST;
oSqlCommand.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = _SpfRegD690.VL_RED_BC==null ? DBNull.Value : (object)_SpfRegD690.VL_RED_BC;
oSqlCommand.Parameters.Add("@p_COD_OBS", SqlDbType.NVarChar, 6).Value = (object)_SpfRegD690.COD_OBS ?? DBNull.Value;
var _value = oSqlCommand.ExecuteScalar();
// The bigint returned by the batch arrives boxed as a long, so a direct unboxing cast works.
return (long)_value;
}
catch(System.Exception ex)
{
// Callers receive a plain System.Exception whose message is the table prefix followed by the
// original message text.
throw new System.Exception("[dbo].[SpfRegD690]DAL - Falha na inclusão no banco. \n" + ex.Message);
}
}
}
}
/// <summary>
/// Returns the row with the given ID, or null when none exists.
/// </summary>
public static SpfRegD690 Ler(long SpfRegD690ID)
{
SpfRegD690 _SpfRegD690 = new SpfRegD690();
DataSet dsResultado = new DataSet();
using(SqlConnection oSqlConnection = new SqlConnection(RegraNegocio.Conexao))
{
using(SqlCommand oSqlCommand = new SqlCommand())
{
oSqlCommand.Connection = oSqlConnection;
oSqlCommand.Connection.Open();
// ID is matched by equality, so TOP 1 returns at most the single matching row.
oSqlCommand.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD690] WHERE [dbo].[SpfRegD690].[ID] = @p_ID";
oSqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD690ID;
SqlDataAdapter oSqlDataAdapter1 = new SqlDataAdapter(oSqlCommand);
oSqlDataAdapter1.Fill(dsResultado);
oSqlCommand.Connection.Close();
// An empty result yields null rather than the placeholder object built above, and Alterar and
// Excluir rely on that null to detect a missing row.
if (dsResultado.Tables[0].Rows.Count == 0)
{
return null;
}
_SpfRegD690 = ParseSpfRegD690(dsResultado.Tables[0].Rows[0]);
return _SpfRegD690;
}
}
}
/// <summary>
/// Overwrites every column of the row whose ID matches the object's ID and returns true only when
/// that row was updated.
/// </summary>
public static bool Alterar(SpfRegD690 _SpfRegD690)
{
// If no row has this ID, nothing is updated and the method falls through to return false.
if (Ler(_SpfRegD690.ID)!= null)
{
using(SqlConnection oSqlConnection = new SqlConnection(RegraNegocio.Conexao))
{
using(SqlCommand oSqlCommand = new SqlCommand())
{
oSqlCommand.Connection = oSqlConnection;
oSqlCommand.Connection.Open();
try
{
oSqlCommand.CommandText = @"UPDATE [dbo].[SpfRegD690]
					SET
						[dbo].[SpfRegD690].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD690].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD690].[HASH] = @p_HASH,
						[dbo].[SpfRegD690].[REG] = @p_REG,
						[dbo].[SpfRegD690].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegD690].[CFOP] = @p_CFOP,
						[dbo].[SpfRegD690].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegD690].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegD690].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD690].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegD690].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegD690].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfRegD690].[VL_RED_BC] = @p_VL_RED_BC,
						[dbo].[SpfRegD690].[COD_OBS] = @p_COD_OBS
					WHERE [dbo].[SpfRegD690].[ID] = @p_ID";
// Parameters are matched by name, so adding @p_ID first does not affect how the SET and WHERE
// placeholders are bound.
oSqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD690.ID;
oSqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD690.ID_PAI;
oSqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD690.LINHA;
oSqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD690.HASH;
oSqlCommand.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (object)_SpfRegD690.REG ?? DBNull.Value;
oSqlCommand.Parameters.Add("@p_CST_ICMS", SqlDbType.NVarChar, 3).Value = (object)_SpfRegD690.CST_ICMS ?? DBNull.Value;
oSqlCommand.Parameters.Add("@p_CFOP", SqlDbType.NVarChar, 4).Value = (object)_SpfRegD690.CFOP ?? DBNull.Value;
oSqlCommand.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegD690.ALIQ_ICMS==null ? DBNull.Value : (object)_SpfRegD690.ALIQ_ICMS;
oSqlCommand.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = _SpfRegD690.VL_OPR==null ? DBNull.Value : (object)_SpfRegD690.VL_OPR;
oSqlCommand.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegD690.VL_BC_ICMS==null ? DBNull.Value : (object)_SpfRegD690.VL_BC_ICMS;
oSqlCommand.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegD690.VL_ICMS==null ? DBNull.Value : (object)_SpfRegD690.VL_ICMS;
oSqlCommand.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegD690.VL_BC_ICMS_ST==null ? DBNull.Value : (object)_SpfRegD690.VL_BC_ICMS_ST;
oSqlCommand.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegD690.VL_ICMS_ST==null ? DBNull.Value : (object)_SpfRegD690.VL_ICMS_ST;
oSqlCommand.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = _SpfRegD690.VL_RED_BC==null ? DBNull.Value : (object)_SpfRegD690.VL_RED_BC;
oSqlCommand.Parameters.Add("@p_COD_OBS", SqlDbType.NVarChar, 6).Value = (object)_SpfRegD690.COD_OBS ?? DBNull.Value;
int intResult = oSqlCommand.ExecuteNonQuery();
// ExecuteNonQuery reports rows affected; a row deleted between the Ler check and this UPDATE gives
// 0 and therefore false.
return (intResult == 1 ? true : false);
}
catch(System.Exception ex)
{
throw new System.Exception("[dbo].[SpfRegD690]DAL - Falha na alteração no banco. \n" + ex.Message);
}
}
}
}
// Reached only when Ler found no row with this ID.
return false;
}
/// <summary>
/// Deletes the row with the given ID after confirming through Ler that it exists, returning true
/// only when exactly one row was removed.
/// </summary>
public static bool Excluir(long SpfRegD690ID)
{
if (Ler(SpfRegD690ID)!= null)
{
using(SqlConnection oSqlConnection = new SqlConnection(RegraNegocio.Conexao))
{
using(SqlCommand oSqlCommand = new SqlCommand())
{
oSqlCommand.Connection = oSqlConnection;
oSqlCommand.Connection.Open();
try
{
oSqlCommand.CommandText = "DELETE FROM [dbo].[SpfRegD690] WHERE [dbo].[SpfRegD690].[ID] = @p_ID";
oSqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD690ID;
int intResult = oSqlCommand.ExecuteNonQuery();
oSqlCommand.Connection.Close();
return (intResult == 1 ? true : false);
}
catch(System.Exception ex)
{
throw new System.Exception("[dbo].[SpfRegD690]DAL - Falha na alteração no banco. \n" + ex.Message);
}
}
}
}
return false;
}
/// <summary>
/// Returns all rows as objects, or an empty list when the table or the filter yields none.
/// </summary>
public static List<SpfRegD690> LerTodos(string whereOrder = null)
{
List<SpfRegD690> _List = new List<SpfRegD690>();
DataSet dsResultado = new DataSet();
using(SqlConnection oSqlConnection = new SqlConnection(RegraNegocio.Conexao))
{
using(SqlCommand oSqlCommand = new SqlCommand())
{
oSqlCommand.Connection = oSqlConnection;
oSqlCommand.Connection.Open();
oSqlCommand.CommandText = "SELECT * FROM [dbo].[SpfRegD690]";
// The text is appended after a single space and sent as is, so callers pass full clauses such as
// "WHERE ID_PAI = 5 ORDER BY LINHA"; null means no filter.
if (whereOrder != null) {oSqlCommand.CommandText = oSqlCommand.CommandText + " " + whereOrder;}
SqlDataAdapter oSqlDataAdapter1 = new SqlDataAdapter(oSqlCommand);
oSqlDataAdapter1.Fill(dsResultado);
oSqlCommand.Connection.Close();
foreach (DataRow row in dsResultado.Tables[0].Rows)
{
_List.Add(ParseSpfRegD690(row));
}
return _List;
}
}
}
/// <summary>
/// Returns the total row count of the table with no filter.
/// </summary>
public static int LerCount()
{
using(SqlConnection oSqlConnection = new SqlConnection(RegraNegocio.Conexao))
{
using(SqlCommand oSqlCommand = new SqlCommand())
{
oSqlCommand.Connection = oSqlConnection;
oSqlCommand.Connection.Open();
oSqlCommand.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD690]";
// COUNT(*) returns a SQL int, so the boxed result unboxes directly to int.
var _result = (int)oSqlCommand.ExecuteScalar();
oSqlCommand.Connection.Close();
return _result;
}
}
}

    }
}
