/*
 * Reads and writes rows of NeogridConfiguracoes, each holding a Centralizadora code with its
 * CondicaoPagamento, Transportadora and Vendedor codes and two S/N flags. Every method opens its
 * own SqlConnection from RegraNegocio.Conexao, runs one parameterized batch and disposes the
 * connection, so the methods share no state and need no call order. Flags are booleans in C# and
 * the strings "S" and "N" in the table. Any failure is rethrown as a plain Exception made of a
 * fixed prefix plus the original message, so the original type and stack trace are not kept.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Configuracao;
using Modelo.Neogrid;
using System;
using System.Collections.Generic;

namespace Persistencia.Configuracao
{
    public class NeogridDAL
    {

        /// <summary>
        /// Returns every configuration together with the names of its Centralizadora,
        /// CondicaoPagamento, Transportadora and Vendedor; an empty table gives an empty list,
        /// never null.
        /// </summary>
        public static List<ConfiguracaoNeogridCliente> ListarCentralizadoras()
        {

            List<ConfiguracaoNeogridCliente> configuracoes = new List<ConfiguracaoNeogridCliente>();
            try
            {
                // The joins are inner, so a configuration whose code has no matching row in
                // Clifor, CPG, Transportadoras or Vendedores is left out of the result entirely
                // rather than returned with a blank name.
                string sql = 
@"select 
	NeogridConfiguracoes.Id ,
	NeogridConfiguracoes.Centralizadora Centralizadora,
	Clifor.Nome CentralizadoraNome,
	NeogridConfiguracoes.CondicaoPagamento,
	CPG.Nome CondicaoPagamentoNome,
	NeogridConfiguracoes.Transportadora,
	Transportadoras.Nome TransportadoraNome,
	NeogridConfiguracoes.Vendedor,
	Vendedores.Nome VendedorNome,
	NeogridConfiguracoes.BloqueiaPedido,
	NeogridConfiguracoes.AceitaCondicaoPagamentoCliente
from NeogridConfiguracoes
inner join Clifor on Clifor.Codigo = NeogridConfiguracoes.Centralizadora
inner join CPG on CPG.Codigo = NeogridConfiguracoes.CondicaoPagamento
inner join Transportadoras on Transportadoras.Codigo = NeogridConfiguracoes.Transportadora
inner join Vendedores on Vendedores.Codigo = NeogridConfiguracoes.Vendedor";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = sql;

                        connection.Open();

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                ConfiguracaoNeogridCliente configuracao = new ConfiguracaoNeogridCliente();
                                configuracao.Id = Util.ConverteParaInteiro(reader["Id"]);
                                configuracao.CentralizadoraCodigo = Util.ConverteParaString(reader["Centralizadora"]);
                                configuracao.CentralizadoraNome = Util.ConverteParaString(reader["CentralizadoraNome"]);
                                configuracao.CondicaoPagamentoCodigo = Util.ConverteParaString(reader["CondicaoPagamento"]);
                                configuracao.CondicaoPagamentoNome = Util.ConverteParaString(reader["CondicaoPagamentoNome"]);
                                configuracao.TransportadoraCodigo = Util.ConverteParaString(reader["Transportadora"]);
                                configuracao.TransportadoraNome = Util.ConverteParaString(reader["TransportadoraNome"]);
                                configuracao.VendedorCodigo = Util.ConverteParaString(reader["Vendedor"]);
                                configuracao.VendedorNome = Util.ConverteParaString(reader["VendedorNome"]);
                                // Only the exact string "S" gives true; "N" or any other value
                                // read from the column gives false, matching how
                                // GravarCentralizadora writes the flag.
                                configuracao.BloqueiaPedido = ("S" == Util.ConverteParaString(reader["BloqueiaPedido"])) ? true : false;
                                configuracao.AceitaCondicaoPagamentoCliente = ("S" == Util.ConverteParaString(reader["AceitaCondicaoPagamentoCliente"])) ? true : false;
                                configuracoes.Add(configuracao);
                            }

                        }
                    }
                }

                return configuracoes;

            }
            catch (Exception error)
            {
                throw new Exception("NeogridDAL - Falha na leitura de configurações de clientes. \n" + error.Message);
            }
        }



        /// <summary>
        /// Counts rows whose Centralizadora equals the given code and returns true when the count
        /// is above zero, so several rows for one code still give true.
        /// </summary>
        public static bool ExisteCentralizadora(string centralizadoraCodigo)
        {

            string sql = @"select count(*) from NeogridConfiguracoes 
where
    Centralizadora = @Centralizadora";

            bool ehExiste = false;
            try
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = sql;
                        command.Parameters.Add(new SqlParameter("@Centralizadora", centralizadoraCodigo));
                        connection.Open();

                        int count = Convert.ToInt32(command.ExecuteScalar());
                        ehExiste = (count > 0);
                    }
                }
            }
            catch (Exception error)
            {
                throw new Exception("NeogridDAL - Falha na remoção da configuração de cliente " + centralizadoraCodigo + ". \n" + error.Message);
            }

            return ehExiste;
        }



        /// <summary>
        /// Saves one configuration as an upsert keyed on Id and returns true whenever no exception
        /// is raised.
        /// </summary>
        public static bool GravarCentralizadora(ConfiguracaoNeogridCliente configuracao)
        {

            // The update runs first and @@rowcount, read right after it, decides the insert: an Id
            // such as 7 with an existing row overwrites that row, while an Id matching nothing,
            // such as 0 on a new object, inserts a new row. The insert leaves Id out, so its value
            // comes from the table definition and is not written back to the caller's object.
            string sql = 
@"update NeogridConfiguracoes
set
	Centralizadora  = @Centralizadora,
	CondicaoPagamento  = @CondicaoPagamento,
	Transportadora  = @Transportadora,
	Vendedor  = @Vendedor,
	BloqueiaPedido  = @BloqueiaPedido, 
	AceitaCondicaoPagamentoCliente = @AceitaCondicaoPagamentoCliente
	where 
        NeogridConfiguracoes.Id = @Id
IF @@rowcount = 0
begin
	insert into NeogridConfiguracoes (
		Centralizadora,
		CondicaoPagamento,
		Transportadora ,
		Vendedor,
		BloqueiaPedido, 
		AceitaCondicaoPagamentoCliente
    ) values (
		@Centralizadora,
		@CondicaoPagamento,
		@Transportadora ,
		@Vendedor,
		@BloqueiaPedido, 
		@AceitaCondicaoPagamentoCliente
	)
end";

            try
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = sql;
                        command.Parameters.Add(new SqlParameter("@Id", configuracao.Id));
                        command.Parameters.Add(new SqlParameter("@Centralizadora", configuracao.CentralizadoraCodigo));
                        command.Parameters.Add(new SqlParameter("@CondicaoPagamento", configuracao.CondicaoPagamentoCodigo));
                        command.Parameters.Add(new SqlParameter("@Transportadora", configuracao.TransportadoraCodigo));
                        command.Parameters.Add(new SqlParameter("@Vendedor", configuracao.VendedorCodigo));
                        // Booleans are stored as "S" or "N"; ListarCentralizadoras reads "S" back
                        // as true and everything else as false.
                        command.Parameters.Add(new SqlParameter("@BloqueiaPedido", configuracao.BloqueiaPedido?"S":"N"));
                        command.Parameters.Add(new SqlParameter("@AceitaCondicaoPagamentoCliente", configuracao.AceitaCondicaoPagamentoCliente ? "S" : "N"));
                        connection.Open();

                        // The batch returns no result set; the call only executes it and its
                        // return value is ignored.
                        command.ExecuteScalar();
                    }
                }
            }
            catch (Exception error)
            {
                throw new Exception("NeogridDAL - Falha na gravação de cliente. \n" + error.Message);
            }

            return true;
        }

        /// <summary>
        /// Deletes every row whose Centralizadora equals the code, not one row by Id, and returns
        /// true even when no row matched.
        /// </summary>
        public static bool RemoverCentralizadora(string centralizadoraCodigo)
        {

            string sql = 
@"delete from NeogridConfiguracoes 
where
    Centralizadora = @Centralizadora";

            try
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = sql;
                        command.Parameters.Add(new SqlParameter("@Centralizadora", centralizadoraCodigo));
                        connection.Open();

                        command.ExecuteScalar();
                    }
                }
            }
            catch (Exception error)
            {
                throw new Exception("NeogridDAL - Falha na remoção da configuração de cliente " + centralizadoraCodigo + ". \n" + error.Message);
            }

            return true;
        }


    }
}
