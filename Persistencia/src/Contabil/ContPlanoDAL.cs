/*
 * Checks whether an accounting plan exists by counting ContPlanos rows with the trimmed code, on a
 * connection opened for the call. A null code is looked up as "". Any database error is rethrown
 * as a new Exception prefixed with the class name, keeping only the inner message.
 */
using System;
using Microsoft.Data.SqlClient;

namespace Persistencia.Contabil
{
    /// <summary>
    /// Data access for the accounting plans (table ContPlanos), keyed by Codigo.
    /// </summary>
    public class ContPlanoDAL
    {
        public static bool Existe(string codigo)
        {
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                try
                {
                    command.CommandText = "select count(*) from ContPlanos where Codigo = @Codigo ";
                    command.Parameters.Add(new SqlParameter("@Codigo", (codigo ?? "").Trim()));
                    return Convert.ToInt32(command.ExecuteScalar()) > 0;
                }
                catch (Exception erro)
                {
                    throw new Exception("ContPlanoDAL - Falha em ver se existe plano. \n" + erro.Message);
                }
            }
        }
    }
}
