using System;
using Microsoft.Data.SqlClient;

namespace Persistencia.CanalComercial
{
    /// <summary>
    /// Data access for the sales channels (table Canais), keyed by Id.
    /// </summary>
    public class CanalDAL
    {
        /// <summary>
        /// True when a channel has this Id.
        /// </summary>
        public static bool Existe(string id)
        {
            using (SqlConnection sConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sConexao.Open();
                SqlCommand sCommand = sConexao.CreateCommand();
                try
                {
                    sCommand.CommandText = "select count(*) from Canais where Id = @Id ";
                    sCommand.Parameters.Add(new SqlParameter("@Id", id ?? ""));
                    return Convert.ToInt32(sCommand.ExecuteScalar()) > 0;
                }
                catch (Exception objError)
                {
                    throw (new Exception("CanalDAL - Falha na existência de canal. \n" + objError.Message));
                }
            }
        }
    }
}
