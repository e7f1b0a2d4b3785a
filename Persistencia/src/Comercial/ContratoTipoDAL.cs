/*
 * Looks up contract types in ContratosTipos. Existe opens its own connection and counts the rows
 * with the trimmed code; a null code is looked up as "". GetCombo builds label and code rows
 * through the shared PesquisaDAL.Pesquisar helper, which fills the DataSet it is given.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Comercial
{
    /// <summary>
    /// Data access for the contract types (table ContratosTipos: Codigo, Denominacao).
    /// </summary>
    public class ContratoTipoDAL
    {
        public static bool Existe(string codigo)
        {
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                try
                {
                    command.CommandText = "select count(*) from ContratosTipos where Codigo = @Codigo ";
                    command.Parameters.Add(new SqlParameter("@Codigo", (codigo ?? "").Trim()));
                    return Convert.ToInt32(command.ExecuteScalar()) > 0;
                }
                catch (Exception erro)
                {
                    // Only the inner message survives: the rethrown exception carries no inner
                    // exception and no original stack trace.
                    throw new Exception("ContratoTipoDAL - Falha em ver se existe tipo de contrato. \n" + erro.Message);
                }
            }
        }

        /// <summary>
        /// Every type, labelled "Denominacao [Codigo]", for drop-downs bound to Nome and Codigo.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet retorno = new DataSet();
            // RTRIM strips trailing blanks from both columns, so a label reads like "Venda [01]"
            // without gaps. Rows come sorted by code.
            string sql = " select (RTRIM(Denominacao) + ' [' + RTRIM(Codigo) + ']') as Nome, RTRIM(Codigo) as Codigo from ContratosTipos order by Codigo ";
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(sql, retorno, null);
            return retorno;
        }
    }
}
