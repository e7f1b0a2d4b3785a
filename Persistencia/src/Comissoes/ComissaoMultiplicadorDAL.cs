/*
 * Maintains the XComissao commission factor kept on product, client/supplier, seller, team,
 * operation and branch rows, and lists the rows whose factor is not 1. EditarMultiplicadores
 * validates the whole rule list with ConsistirMultiplicadores, then in one transaction resets the
 * factor to 1 across the six tables and writes each rule's factor onto the row it names. After
 * this the listed rules are the only factors that differ from 1. A rule's Tabela text chooses both
 * the table to update and the DAL used to check that its code exists. GetAjustesMultiplicadores
 * reads the current non-default factors back as a DataSet.
 */
using FiscalBr.EFDFiscal;
using Microsoft.Data.SqlClient;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Persistencia.Comissoes
{
    public class ComissaoMultiplicadorDAL
    {

        /// <summary>
        /// Takes the complete set of rules that should differ from 1. A non-empty result never
        /// comes back: validation errors and write failures both surface as exceptions, and success
        /// returns "".
        /// </summary>
        public static string EditarMultiplicadores(List<Modelo.Comissoes.ComissaoMultiplicador> regras)
        {
            string msg = "";

            try
            {
                // Consiste
                for (int i = 0; i < regras.Count; i++)
                {
                    Modelo.Comissoes.ComissaoMultiplicador item = regras[i];
                    string txt = ConsistirMultiplicadores(item);
                    if (!txt.Equals(""))
                    {
                        msg += txt + "\n";
                    }
                }
                if (!msg.Equals(""))
                {
                    // This throw is caught by the outer catch below, so the caller gets "Falha na
                    // edição" followed by this "Erros detectados" text.
                    throw new Exception("RegraComissaoMultiplicadoresDAL - Erros detectados. \n" + msg);
                }


                // Grava
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    conn.Open();
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        using (SqlCommand command = conn.CreateCommand())
                        {
                            command.Transaction = tran;
                            string sql = "";


                            try
                            {
                                // The reset runs inside the same transaction as the updates that
                                // follow, so a failure there rolls back the reset too.
                                for (int i = 0; i < 6; i++)
                                {
                                    if (i == 0)
                                    {
                                        sql += " update Produtos set XComissao = 1 ";
                                    }
                                    if (i == 1)
                                    {
                                        sql += " update Clifor set XComissao = 1 ";
                                    }
                                    if (i == 2)
                                    {
                                        sql += " update Vendedores set XComissao = 1 ";
                                    }
                                    if (i == 3)
                                    {
                                        sql += " update Equipes set XComissao = 1 ";
                                    }
                                    if (i == 4)
                                    {
                                        sql += " update Operacoes set XComissao = 1 ";
                                    }
                                    if (i == 5)
                                    {
                                        sql += " update Filiais set XComissao = 1 ";
                                    }
                                    command.CommandText = sql;
                                    command.Connection = conn;
                                    command.ExecuteNonQuery();

                                }


                                for (int i = 0; i < regras.Count; i++)
                                {
                                    Modelo.Comissoes.ComissaoMultiplicador item = regras[i];
                                    sql = "";
                                    // Tabela is compared case-sensitively and exactly. "Cliente"
                                    // maps to the Clifor table and "Operação" needs its accent;
                                    // validation has already limited Tabela to the values in
                                    // RegraComissao.Tabelas.
                                    if (item.Tabela.Equals("Produto"))
                                    {
                                        sql += " update Produtos set XComissao = @XComissao where Codigo = @Codigo ";
                                    }
                                    if (item.Tabela.Equals("Cliente"))
                                    {
                                        sql += " update Clifor set XComissao = @XComissao where Codigo = @Codigo ";
                                    }
                                    if (item.Tabela.Equals("Vendedor"))
                                    {
                                        sql += " update Vendedores set XComissao = @XComissao where Codigo = @Codigo ";
                                    }
                                    if (item.Tabela.Equals("Equipe"))
                                    {
                                        sql += " update Equipes set XComissao = @XComissao where Codigo = @Codigo ";
                                    }
                                    if (item.Tabela.Equals("Operação"))
                                    {
                                        sql += " update Operacoes set XComissao = @XComissao where Codigo = @Codigo ";
                                    }
                                    if (item.Tabela.Equals("Filial"))
                                    {
                                        sql += " update Filiais set XComissao = @XComissao where Codigo = @Codigo ";
                                    }
                                    command.CommandText = sql;
                                    command.Connection = conn;
                                    command.Parameters.Clear();
                                    command.Parameters.Add(new SqlParameter("@Codigo", item.Codigo));
                                    command.Parameters.Add(new SqlParameter("@XComissao", item.XComissao));
                                    command.ExecuteNonQuery();
                                }
                                // The log entry is written only after Commit; a failure there is
                                // still reported as a failed change even though the data is
                                // already saved.
                                tran.Commit();
                                LoggDAL.Incluir("RegraComissao", "", "ALTE", "");
                            }
                            catch (Exception erro)
                            {
                                throw new Exception("RegraComissaoMultiplicadoresDAL - Falha na alteração de multiplicadores de comissão. \n" + erro.Message);
                            }
                            return msg;

                        }

                    }
                }

            }
            catch (Exception erro)
            {
                throw new Exception("RegraComissaoMultiplicadoresDAL - Falha na edição de multiplicadores de comissão. \n" + erro.Message);
            }

        }



        /// <summary>
        /// Concatenates the table, code and factor checks for one rule; "" means the rule is valid.
        /// </summary>
        public static string ConsistirMultiplicadores(Modelo.Comissoes.ComissaoMultiplicador regra)
        {
            string msg = "";
            msg += ConsistirTabelaMultiplicadores(regra.Tabela);
            msg += ConsistirCodigoMultiplicadores(regra.Tabela, regra.Codigo);
            msg += ConsistirXComissaoMultiplicadores(regra.XComissao.ToString());
            return msg;
        }

        /// <summary>
        /// Returns "" only when ConsistirFaixa accepts the value against the configured
        /// RegraComissao.Tabelas list.
        /// </summary>
        public static string ConsistirTabelaMultiplicadores(string x)
        {
            string en = "";
            if (!Modelo._Util.Util.ConsistirFaixa(x, Modelo.Configuracao.RegraComissao.Tabelas).Equals("")) en = "Tabela inválida. " + x + Environment.NewLine;
            return en;
        }

        /// <summary>
        /// Checks the table name first, and looks the code up in the matching DAL only when the
        /// table name is valid. The code is trimmed before the lookup, while EditarMultiplicadores
        /// later writes it untrimmed.
        /// </summary>
        public static string ConsistirCodigoMultiplicadores(string tabela, string codigo)
        {
            string en = "";
            en = ConsistirTabelaMultiplicadores(tabela);

            if (en.Equals(""))
            {
                if (tabela.Equals("Produto"))
                {
                    // The existence messages end with a space rather than a newline;
                    // EditarMultiplicadores adds its own "\n" after each rule's text.
                    if (!ProdutoDAL.Existe(codigo.Trim())) en = "Código produto " + codigo.Trim() + " não existe. ";
                }
                if (tabela.Equals("Cliente"))
                {
                    if (!CliforDAL.Existe(codigo.Trim())) en = "Código clifor " + codigo.Trim() + " não existe. ";
                }
                if (tabela.Equals("Vendedor"))
                {
                    if (!VendedorDAL.Existe(codigo.Trim())) en = "Código vendedor " + codigo.Trim() + " não existe. ";
                }
                if (tabela.Equals("Equipe"))
                {
                    if (!EquipeDAL.Existe(codigo.Trim())) en = "Código equipe " + codigo.Trim() + " não existe. ";
                }
                if (tabela.Equals("Operação"))
                {
                    if (!OperacaoDAL.Existe(codigo.Trim())) en = "Código operação " + codigo.Trim() + " não existe. ";
                }
                if (tabela.Equals("Filial"))
                {
                    if (!FilialDAL.Existe(codigo.Trim())) en = "Código filial " + codigo.Trim() + " não existe. ";
                }

            }
            return en;
        }

        public static string ConsistirXComissaoMultiplicadores(string x)
        {
            string en = "";
            // ConsistirNum is called here with 8, -1000 and 1000; any non-empty result yields this
            // one message, with the value appended right after the text.
            if (!Modelo._Util.Util.ConsistirNum(x, 8, -1000, 1000).Equals("")) en = "Fator de ajuste inválido" + x + Environment.NewLine;
            return en;
        }

        /// <summary>
        /// Builds one result set from seven tables, labelling each row with its source. It includes
        /// CPG rows labelled 'Cond Pagamento', a table that EditarMultiplicadores neither resets
        /// nor updates.
        /// </summary>
        public static DataSet GetAjustesMultiplicadores()
        {
            DataSet ds = new DataSet();

            string sql = "";
            sql += " select 'Produto', Codigo, Nome, XComissao from Produtos where XComissao <> 1";
            // A plain union removes duplicate rows, so two identical label, code, name and factor
            // rows would appear once.
            sql += " union  ";
            sql += " select 'Cliente', Codigo, Nome, XComissao from Clifor where XComissao <> 1";
            sql += " union  ";
            sql += " select 'Vendedor', Codigo, Nome, XComissao from Vendedores where XComissao <> 1";
            sql += " union  ";
            sql += " select 'Equipe', Codigo, Nome, XComissao from Equipes where XComissao <> 1";
            sql += " union  ";
            sql += " select 'Cond Pagamento', Codigo, Nome, XComissao from CPG where XComissao <> 1";
            sql += " union  ";
            sql += " select 'Operação', Codigo, Nome, XComissao from Operacoes where XComissao <> 1";
            sql += " union  ";
            sql += " select 'Filial', Codigo, Nome, XComissao from Filiais where XComissao <> 1";

            PesquisaDAL.Pesquisar(sql, ds, null);
            return ds;
        }

    }

}
