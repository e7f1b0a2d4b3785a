/*
 * Reads, inserts and updates order records in SQL Server. Listar builds a filtered query that
 * returns order numbers, then loads each order through Ler. Incluir and Alterar set the order's
 * Crud mode and hand off to Editar. Editar reloads the stored order into pedidoVelho, runs
 * Consistir, writes through the command-taking Editar overload inside one transaction, and logs
 * the operation after commit.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace Persistencia.Cadastro
{
    public partial class PedidoDAL : Persistencia.Base.PersistenciaBase<Modelo.Cadastro.Pedido>
    {
        /// <summary>
        /// Only the date range is required. Each optional filter that is null or empty is left out
        /// of both the SQL text and the parameter list.
        /// </summary>
        public static List<Modelo.Cadastro.Pedido> Listar(DateTime dataInf, DateTime dataSup,
            string filial = null,
            string status = null,
            string codClifor = null,
            string codVendedor = null,
            string origemPedido = null)
        {
            List<Modelo.Cadastro.Pedido> pedidos = new List<Modelo.Cadastro.Pedido>();
            try
            {
                using (SqlConnection con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = con.CreateCommand())
                    {
                        string sql = " ";
                        sql += "Select Pedidos.Numero  ";
                        sql += " from Pedidos (ReadUncommitted) ";
                        sql += "      inner join PedidosClifor  (ReadUncommitted) on Pedidos.Numero = PedidosClifor.Pedido ";
                        sql += "      inner join Clifor  (ReadUncommitted) on Clifor.codigo = PedidosClifor.Clifor and TipoContribuinte <> '1' ";//garantindo que não pegará pedidos de PDVs
                        sql += " where Pedidos.data between @DataIni and @DataFin ";
                        // '@PDV@' sits inside quotes, so it is a literal prefix compared against
                        // the first five characters of Tic, not a bound parameter.
                        sql += " and SUBSTRING(Tic,1,5) <> '@PDV@' ";
                        if (!string.IsNullOrEmpty(status)) sql += " and pedidos.Status = @Status ";
                        if (!string.IsNullOrEmpty(codClifor)) sql += " and PedidosClifor.Clifor = @CodClifor ";
                        if (!string.IsNullOrEmpty(codVendedor)) sql += " and PedidosClifor.Vendedor = @CodVendedor ";
                        if (!string.IsNullOrEmpty(origemPedido)) sql += " and Pedidos.Origem in ( @OrigemPedido ) ";
                        // A value of 14 characters after trimming is treated as a Filiais.CPJ
                        // value and resolved to the first matching branch code. For example,
                        // "12345678000199" takes the subquery, while "01" is compared directly
                        // with Pedidos.Filial. The untrimmed value is what gets bound.
                        if (!string.IsNullOrEmpty(filial))
                            if (filial.Trim().Length == 14) sql += " and pedidos.Filial = (select top 1 codigo from Filiais where Filiais.CPJ = @Filial)";
                            else sql += " and pedidos.Filial = @Filial";
                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@DataIni", dataInf));
                        cmd.Parameters.Add(new SqlParameter("@DataFin", dataSup));
                        if (!string.IsNullOrEmpty(filial)) cmd.Parameters.Add(new SqlParameter("@Filial", filial));
                        if (!string.IsNullOrEmpty(status)) cmd.Parameters.Add(new SqlParameter("@Status", status));
                        if (!string.IsNullOrEmpty(codClifor)) cmd.Parameters.Add(new SqlParameter("@CodCliFor", codClifor));
                        if (!string.IsNullOrEmpty(codVendedor)) cmd.Parameters.Add(new SqlParameter("@CodVendedor", codVendedor));
                        if (!string.IsNullOrEmpty(origemPedido)) cmd.Parameters.Add(new SqlParameter("@OrigemPedido", origemPedido));
                        cmd.Connection.Open();
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                Modelo.Cadastro.Pedido pedido = new Modelo.Cadastro.Pedido();
                                // Only the number is selected. Ler is then called once per row to
                                // fill in the rest of the order.
                                pedido.Id = Modelo._Util.Util.ConverteParaInteiro(dr["Numero"]);
                                Ler(pedido);
                                pedidos.Add(pedido);
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Only the original message is kept; the caught exception is not attached as the
                // inner exception.
                throw new Exception("PedidoDAL - Falha na leitura de cabeçalho de pedido. " + "\n" + e.Message);
            }

            return pedidos;
        }

        public static string Incluir(Modelo.Cadastro.Pedido pedido)
        {
            string erro = "";
            pedido.Crud = "INCL";
            erro = Editar(pedido);
            return erro;
        }

        public static string Alterar(Modelo.Cadastro.Pedido pedido)
        {
            string erro = "";
            pedido.Crud = "ALTE";
            erro = Editar(pedido);

            return erro;
        }


        /// <summary>
        /// Errors are reported by throwing, so every normal return is an empty string.
        /// </summary>
        public static string Editar(Modelo.Cadastro.Pedido pedido)
        {
            string erro = "";

            // pedidoVelho takes the stored state of the same Id before validation runs.
            pedidoVelho.Id = pedido.Id;
            Ler(pedidoVelho);
            erro = Consistir(pedido);
            // Validation failure throws before any connection or transaction is opened, so nothing
            // is written.
            if (erro != "")
            {
                throw new Exception("PedidoDAL - Erros detectados. " + "\n" + erro );
            }

            using (SqlConnection con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                con.Open();
                using (SqlTransaction trans = con.BeginTransaction())
                {
                    using (SqlCommand cmd = con.CreateCommand())
                    {
                        cmd.Transaction = trans;
                        // If this call throws, Commit is skipped and disposing the transaction
                        // rolls back every write made through cmd.
                        Editar(pedido, cmd);

                        trans.Commit();
                        // Any Crud value other than "INCL" after trimming is logged as "ALTE". The
                        // log is written only after a successful commit, outside the transaction.
                        if (pedido.Crud.Trim() == "INCL")
                        {
                            LoggDAL.Incluir("Pedido", pedido.Id.ToString() , "INCL", "");
                        }
                        else
                        {
                            LoggDAL.Incluir("Pedido", pedido.Id.ToString(), "ALTE", "");
                        }
                        
                    }
                }
            }
            return "";
        }


    }
}
