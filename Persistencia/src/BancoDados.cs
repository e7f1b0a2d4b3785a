/*
 * Reads every row of tblGrupo into a list of Grupo objects over a SQL Server connection built from
 * the Conexão setting, which CargaGrupo first parses through ObterStringConnection.
 */
using Microsoft.Data.SqlClient;
using System;
using Modelo;
using System.Collections.Generic;

namespace Persistencia
{
    public class BancoDados
    {
        public BancoDados()
        {

        }

        /// <summary>
        /// Comando para definir a String Connection.
        /// </summary>
        public void ObterStringConnection()
        {
            // The builder throws ArgumentException on a malformed connection string, so a bad
            // setting fails here before any connection opens.
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(Properties.Settings.Default.Conexão);
        }

        /// <summary>
        /// Comando para fazer carga de Grupos.
        /// </summary>
        /// <returns>Retorna dados ListGrupo.</returns>
        public List<Grupo> CargaGrupo()
        {
            ObterStringConnection();

            SqlConnection sql_Conn = new SqlConnection(Properties.Settings.Default.Conexão);
            sql_Conn.Open();
            // NOLOCK reads without shared locks, so rows from uncommitted transactions can appear.
            string sql = $"SELECT IdGrupo, Nome, Observacao FROM tblGrupo (NOLOCK)";

            SqlCommand sql_Dados = new SqlCommand(sql, sql_Conn);
            SqlDataReader sql_Reader = sql_Dados.ExecuteReader();

            List<Grupo> Lista = new List<Grupo>();
            while (sql_Reader.Read())
            {
                // A NULL Nome or Observacao becomes an empty string through DBNull.ToString, while
                // a NULL IdGrupo makes Convert.ToInt32 throw.
                Grupo grupo = new Grupo()
                {
                    IdGrupo = Convert.ToInt32(sql_Reader["IdGrupo"]),
                    Nome = sql_Reader["Nome"].ToString(),
                    Observacao = sql_Reader["Observacao"].ToString()
                };
                Lista.Add(grupo);
            }

            sql_Reader.Close();
            sql_Conn.Close();

            // An empty table yields an empty list, never null.
            return Lista;
        }
    }
}
