/*
 * Data access for tax-adjustment codes in the LFCodAjustesApuracao table, keyed by the pair
 * TipoImposto plus Codigo, using SQL Server connections opened per call from RegraNegocio.Conexao.
 * The single-record public writers (Incluir, Alterar, Excluir) first validate with Consistir or
 * check existence with Existe, then check the user's permission, then open a connection and
 * delegate the SQL to an overload that takes a SqlCommand, and finally log the operation through
 * LoggDAL. Atualizar synchronizes the whole table with a given list inside one transaction,
 * reusing those command-taking overloads. Every failure is rethrown as a new Exception whose
 * message carries the class name and the inner message.
 */
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Text.RegularExpressions;
using Modelo.Fiscal;
using Modelo.Configuracao;
using Modelo._Util;
using Persistencia._Util;
using Persistencia.Cadastro;
using Modelo.Cadastro;

namespace Persistencia.Fiscal
{
    public class LFCodAjusteApuracaoDAL
    {
        /// <summary>
        /// Fills the passed object in place from the row matching its TipoImposto and Codigo,
        /// returning true if a row was read and false otherwise; when nothing is found the object
        /// keeps the values it came in with. Each row read overwrites the three fields, so with
        /// several matching rows the last one wins.
        /// </summary>
        public static bool Ler(LFCodAjusteApuracao lfCodAjusteApuracao)
        {
            bool retorno = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    string insert = "";
                    insert += " select ";
                    insert += " TipoImposto, ";
                    insert += " Codigo, ";
                    insert += " Descricao ";
                    insert += " from LFCodAjustesApuracao ";
                    insert += " where TipoImposto = @TipoImposto ";
                    insert += " and   Codigo = @Codigo ";
                    cmd.CommandText = insert;
                    cmd.Parameters.Add(new SqlParameter("@TipoImposto", lfCodAjusteApuracao.TipoImposto));
                    cmd.Parameters.Add(new SqlParameter("@Codigo", lfCodAjusteApuracao.Codigo));
                    // Set inside the read loop so the empty result can be told apart from a found
                    // one after the reader closes.
                    bool achou = false;
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            achou = true;
                            lfCodAjusteApuracao.TipoImposto = dr["TipoImposto"].ToString();
                            lfCodAjusteApuracao.Codigo = dr["Codigo"].ToString();
                            lfCodAjusteApuracao.Descricao = dr["Descricao"].ToString();
                        }
                    }
                    if (!achou)
                    {
                        retorno = false;
                    }
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception("LFCodAjusteApuracaoDAL - Falha na leitura de " + "lfCodAjusteApuracao" +". \n" + ex.Message);
                }
                return retorno;
            } //fim using; 
        } // fim Ler; 

        /// <summary>
        /// Returns true when count(*) for the key is non-zero, without loading the row; used as the
        /// existence guard by Incluir, Alterar and Excluir.
        /// </summary>
        public static bool Existe(string tipoImposto, string codigo)
        {
            bool retorno = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    cmd.CommandText = "select count(*) from LFCodAjustesApuracao where TipoImposto = @TipoImposto " + 
                            " and Codigo = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@TipoImposto", tipoImposto));
                    cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) comes back as an int from SQL Server, so the direct cast holds;
                    // zero means no row for this TipoImposto and Codigo pair.
                    int numero = (int)cmd.ExecuteScalar();
                    if (numero == 0)
                    {
                        retorno = false;
                    }
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception("LFCodAjusteApuracaoDAL - Falha na leitura rápida de lfCodAjusteApuracao" + ". \n" + ex.Message);
                }
                return retorno;
            } //fim using; 
        } // fim Existe 

        /// <summary>
        /// Returns every row with each column trimmed, with no ordering and no filter; unlike
        /// GetTable, the values here have padding removed.
        /// </summary>
        public static List<LFCodAjusteApuracao> Listar()
        {
            try
            {
                List<LFCodAjusteApuracao> retorno =
                    new List<LFCodAjusteApuracao>();
				string select = "";
				select += "select TipoImposto, Codigo, Descricao ";
				select += "from LFCodAjustesApuracao ";
                using (SqlConnection conn =
                    new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd =
                        conn.CreateCommand())
                    {
                        cmd.CommandText = select;
                        conn.Open();
                        using (SqlDataReader dr =
                            cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                LFCodAjusteApuracao lfCodAjusteApuracao = new LFCodAjusteApuracao();
								// A database null reads as DBNull, whose ToString gives an empty
								// string, so after Trim each field is an empty string rather than
								// null.
								lfCodAjusteApuracao.TipoImposto = dr["TipoImposto"]?.ToString().Trim() ?? "";
								lfCodAjusteApuracao.Codigo = dr["Codigo"]?.ToString().Trim() ?? "";
								lfCodAjusteApuracao.Descricao = dr["Descricao"]?.ToString().Trim() ?? "";
								retorno.Add(lfCodAjusteApuracao);
                            } // fim while dr.Read()  
                        } // fim using Datareader
                    } // fim using Command
                } // fim using Connection
                return retorno;
            } //fim try
            catch (System.Exception ex)
            {
                throw new System.Exception("LFCodAjusteApuracaoDAL - Falha na lista de " + "lfCodAjusteApuracao" + ". \n" + ex.Message);
            }
        } //fim Listar  

        // Inclui  Insert
        public static string Incluir(LFCodAjusteApuracao lfCodAjusteApuracao)
        {
            string mens = Consistir(lfCodAjusteApuracao);
            if (mens != "")
            {
                // mens holds one line per invalid field, as built by Consistir.
                throw new System.Exception("LFCodAjusteApuracaoDAL - Erros detectados.\n" + mens);
            }
            if (Existe(lfCodAjusteApuracao.TipoImposto, lfCodAjusteApuracao.Codigo))
            {
                throw new System.Exception("LFCodAjusteApuracaoDAL - Já existe o " + "lfCodAjusteApuracao" + ".");
            }
            if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "INCL"))
            {
                throw new System.Exception("LFCodAjusteApuracaoDAL - Operação negada.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand command = conn.CreateCommand())
				{
					conn.Open();
					try
					{
						Incluir(lfCodAjusteApuracao, command);
                        // The log entry is written only after the insert succeeded; a logging
                        // failure still lands in the catch below and surfaces as an insert failure
                        // even though the row was already written.
                        LoggDAL.Incluir("LFCodAjusteApuracao", lfCodAjusteApuracao.Codigo, "INCL", "");
					}
					catch (System.Exception ex)
					{
						throw new System.Exception("LFCodAjusteApuracaoDAL - Falha na inclusão de " + "lfCodAjusteApuracao" + ". \n" + ex.Message);
					}
				} // fim using     
			} //fim using 
            return "";
        } // fim Incluir 

        // Inclui  Insert interna
        public static string Incluir(LFCodAjusteApuracao lfCodAjusteApuracao, SqlCommand command)
        {
            try
            {
				string insert = "";
				insert += " insert into LFCodAjustesApuracao ( ";
				insert += " TipoImposto, ";
				insert += " Codigo, ";
				insert += " Descricao ";
				insert += " ) Values ( ";
				insert += " @TipoImposto, "; 		insert += " @Codigo, "; 		insert += " @Descricao "; 		insert += " )";
                command.CommandText = insert;
                // Parameters are cleared because the same command object may be reused for several
                // statements, as Atualizar does in its loops.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@TipoImposto", lfCodAjusteApuracao.TipoImposto));
				command.Parameters.Add(new SqlParameter("@Codigo", lfCodAjusteApuracao.Codigo));
				command.Parameters.Add(new SqlParameter("@Descricao", lfCodAjusteApuracao.Descricao));
                command.ExecuteNonQuery();
            } // fim Try
            catch (System.Exception ex)
            {
                throw new System.Exception("LFCodAjusteApuracaoDAL - Falha na inclusão interna de " + "lfCodAjusteApuracao" + ". \n" + ex.Message);
            }
            return ""; 
        }  // fim Incluir interno

        // Altera
        public static string Alterar(LFCodAjusteApuracao lfCodAjusteApuracao)
        {
            string retorno = "";
            retorno += Consistir(lfCodAjusteApuracao);
            if (retorno != "")
            {
                throw new System.Exception("LFCodAjusteApuracaoDAL - Erros detectados.\n" + retorno);
            }
            if (!Existe(lfCodAjusteApuracao.TipoImposto, lfCodAjusteApuracao.Codigo))
            {
                throw new System.Exception("LFCodAjusteApuracaoDAL - " + "LFCodAjusteApuracao" + " não existe.");
            }
            if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "ALTE"))
            {
                throw new System.Exception("LFCodAjusteApuracaoDAL - Operação negada.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				
				using (SqlCommand command = conn.CreateCommand())
				{
					conn.Open();
					try
					{
						Alterar(lfCodAjusteApuracao, command);
                        LoggDAL.Incluir("LFCodAjusteApuracao", lfCodAjusteApuracao.Codigo, "ALTE", "");
					}
					catch (System.Exception ex)
					{
						throw new System.Exception("LFCodAjusteApuracaoDAL - Falha na alteração de " + "lfCodAjusteApuracao" + ". \n" + ex.Message);
					}
				    return retorno;
				} // fim using     
			} //fim using 
        } // fim Alterar
 
        // Altera
        public static string Alterar(LFCodAjusteApuracao lfCodAjusteApuracao, SqlCommand command)
        {
            // Takes the caller's command and connection, touching only Descricao for the given
            // key; zero affected rows is not treated as an error.
            string retorno = "";  // só na interna
            try
            {
				string update = "";
				update += " update LFCodAjustesApuracao set ";
				update += " Descricao = @Descricao ";
				update += " where TipoImposto = @TipoImposto ";
				update += " and   Codigo = @Codigo ";
                command.CommandText = update;
                command.Parameters.Clear();
				command.Parameters.Add(new SqlParameter("@TipoImposto", lfCodAjusteApuracao.TipoImposto));
				command.Parameters.Add(new SqlParameter("@Codigo", lfCodAjusteApuracao.Codigo));
				command.Parameters.Add(new SqlParameter("@Descricao", lfCodAjusteApuracao.Descricao));
                command.ExecuteNonQuery();
            } // fim Try
            catch (System.Exception ex)
            {
                throw new System.Exception("LFCodAjusteApuracaoDAL - Falha na alteração interna de " + 
				        "lfCodAjusteApuracao" + ". \n" + ex.Message);
            }
            return retorno;  // só na interna
        }  // fim Alterar interna

        // exclui
        public static string Excluir(LFCodAjusteApuracao lfCodAjusteApuracao)
        {
            string retorno = "";
            if (!Existe(lfCodAjusteApuracao.TipoImposto, lfCodAjusteApuracao.Codigo))
            {
                throw new System.Exception("LFCodAjusteApuracaoDAL - Não existe o " + "lfCodAjusteApuracao" + ".");
            }
            if (!UtilPersistencia.PodeExcluir("LFCodAjusteApuracao", lfCodAjusteApuracao.Codigo, null))
            {
                throw new System.Exception("LFCodAjusteApuracaoDAL - Não pode ser excluído - Há referência em outra tabela. ");
            }
            if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "EXCL"))
            {
                throw new System.Exception("LFCodAjusteApuracaoDAL - Operação negada.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand command = conn.CreateCommand())
				{
					conn.Open();
					try
					{
						Excluir(lfCodAjusteApuracao, command);
                        LoggDAL.Incluir("LFCodAjusteApuracao", lfCodAjusteApuracao.Codigo, "EXCL", "");
					}
					catch (System.Exception ex)
					{
						// Codigo.Trim() is called while building the message, so a null Codigo
						// here would raise a different exception instead of this message.
						throw new System.Exception("LFCodAjusteApuracaoDAL - Falha na exclusão de " + 
							"lfCodAjusteApuracao" + " com código " + lfCodAjusteApuracao.Codigo.Trim() + "\n" + ex.Message);
					}
				    return retorno;
				} // fim using     
			} //fim using 
        } // fim Excluir

        // exclui
        public static string Excluir(LFCodAjusteApuracao lfCodAjusteApuracao, SqlCommand command)
        {
            string retorno = "";
            try
            {
                command.CommandText = " delete from LFCodAjustesApuracao where TipoImposto = @TipoImposto and Codigo = @Codigo " ;
                command.Parameters.Clear();
				command.Parameters.Add(new SqlParameter("@TipoImposto", lfCodAjusteApuracao.TipoImposto));
				command.Parameters.Add(new SqlParameter("@Codigo", lfCodAjusteApuracao.Codigo));
                command.ExecuteNonQuery();
            } // fim Try
            catch (System.Exception ex)
            {
                throw new System.Exception("LFCodAjusteApuracaoDAL - Falha na exclusão interna de " + 
					"lfCodAjusteApuracao" + " com código " + lfCodAjusteApuracao.Codigo.Trim() + "\n" + ex.Message);
            }
            return retorno;
        } // fim Excluir interno

        // Atualizar
        public static string Atualizar(IList<LFCodAjusteApuracao> lfCodAjusteApuracao)
        {
            string mens = "";
            // Consiste
            foreach (LFCodAjusteApuracao item in lfCodAjusteApuracao)
            {
                // The error check sits inside the loop, so the first invalid item throws at once
                // and mens holds only that item's line.
                if (Consistir(item) != "")
                {
                    mens = mens + "LFCodAjusteApuracaoDAL - Erros no " + 
							"lfCodAjusteApuracao" + " " + item.Codigo;
                }
                if (mens != "")
                {
                    throw new System.Exception("LFCodAjusteApuracaoDAL - Erros detectados na atualização.\n" + mens);
                }
            } // fim foreach

            // Le tabela do banco
            IList<LFCodAjusteApuracao> banco = LFCodAjusteApuracaoDAL.GetTable();

            // Atualiza
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                // All inserts, updates and deletes share this transaction; if any step throws, the
                // transaction is disposed without Commit and SQL Server rolls back every change
                // made so far.
                using (SqlTransaction transaction = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.Transaction = transaction;
                        bool achou = true;
                        try
                        {
                            foreach (LFCodAjusteApuracao novo in lfCodAjusteApuracao) // analisa os itens novo
                            {
                                achou = false;
                                bool diferente = false;
                                foreach (LFCodAjusteApuracao antigo in banco) // conferir com os itens do banco
                                {
                                    // Key match ignores surrounding spaces and letter case, so
                                    // "icms " and "ICMS" count as the same row; a null TipoImposto
                                    // or Codigo in either list would throw here.
                                    if ( novo.TipoImposto.Trim().ToUpper() ==  antigo.TipoImposto.Trim().ToUpper()  &&  
											novo.Codigo.Trim().ToUpper() ==  antigo.Codigo.Trim().ToUpper() ) 
                                    {
                                        achou = true;  // achou
                                        // Descricao uses the same case-insensitive comparison, so
                                        // a change only in case or padding is not written.
                                        if (novo.Descricao.Trim().ToUpper() != antigo.Descricao.Trim().ToUpper())
                                            diferente = true;
                                        break; // acabou procura
                                    }
                                } // fim foreach banco
                                if (achou)  // se achou, pode ser alteração
                                {
                                    if (diferente)  // se for diferente, alterar,
                                    {
                                        // Permission is checked per row and only when a write is
                                        // actually needed, so a list that changes nothing succeeds
                                        // even without ALTE or INCL rights.
                                        if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "ALTE"))
                                        {
                                            throw new System.Exception("LFCodAjusteApuracaoDAL - Operação negada.");
                                        }
                                        LFCodAjusteApuracaoDAL.Alterar(novo, command);
                                    }
                                }
                                if (!achou)  // se não achou, inserir
                                {
                                    if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "INCL"))
                                    {
                                        throw new System.Exception("LFCodAjusteApuracaoDAL - Operação negada.");
                                    }
                                    LFCodAjusteApuracaoDAL.Incluir(novo, command);
                                }
                            } // fim foreach novo

                            // Exclui
                            foreach (LFCodAjusteApuracao velho in banco)
                            {
                                achou = false;
                                foreach (LFCodAjusteApuracao novo in lfCodAjusteApuracao)
                                {
                                    if (novo.TipoImposto.Trim().ToUpper() == velho.TipoImposto.Trim().ToUpper()  && 
                                            novo.Codigo.Trim().ToUpper() == velho.Codigo.Trim().ToUpper()) 
                                 {
                                        achou = true;
                                        break;
                                    }
                                } // fim foreach
                                if (!achou)
                                {
                                    // PodeExcluir runs outside the transaction on its own terms,
                                    // and a referenced row aborts the whole synchronization,
                                    // rolling back the earlier inserts and updates.
                                    if (!UtilPersistencia.PodeExcluir("LFCodAjusteApuracao", velho.Codigo, null))
                                    {
                                        throw new System.Exception("LFCodAjusteApuracaoDAL - Não pode ser excluído - Há referência em outra tabela. ");
                                    }
                                    if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "EXCL"))
                                    {
                                        throw new System.Exception("LFCodAjusteApuracaoDAL - Operação negada.");
                                    }
                                    LFCodAjusteApuracaoDAL.Excluir(velho, command);
                                }
                            } // fim foreach banco
                            transaction.Commit();
                            // A single ALTE log entry with an empty code covers the whole batch;
                            // it is written after Commit, so a logging failure reports an error
                            // while the changes stay saved.
                            LoggDAL.Incluir("LFCodAjusteApuracao", "", "ALTE", "");
                        } // fim try
                        catch (System.Exception ex)
                        {
                            throw new System.Exception("LFCodAjusteApuracaoDAL - Falha na atualização de " +
								"lfCodAjusteApuracao" + ".\n" + ex.Message);
                        }
                        return mens;
                    } // fim using command
                } // fim using transaction
            } // fim using conexão
        } // fim Atualizar

        /// <summary>
        /// Concatenates the messages of the three field checks; an empty result means the record is
        /// valid, otherwise each problem appears on its own line.
        /// </summary>
        public static string Consistir(LFCodAjusteApuracao lfCodAjusteApuracao)
        {
            string retorno = "";
			retorno += ConsistirTipoImposto(lfCodAjusteApuracao.TipoImposto);
			retorno += ConsistirCodigo(lfCodAjusteApuracao.Codigo);
			retorno += ConsistirDescricao(lfCodAjusteApuracao.Descricao);
            return retorno;
        } // fim Consistir

		public static string ConsistirTipoImposto(string tipoImposto)
		{
			string retorno = "";
			// A non-empty return from Util.ConsistirFaixa, checking the trimmed value against
			// Imposto.Tipos, is treated as invalid; a null tipoImposto throws on Trim instead of
			// producing a message.
			if (Util.ConsistirFaixa(tipoImposto.Trim(),Imposto.Tipos) != "")
				retorno = "Tipo de imposto inválido.  " + tipoImposto + System.Environment.NewLine;
			return retorno;
		} // Fim ConsistirTipoImposto

		public static string ConsistirCodigo(string codigo)
		{
			string retorno = "";
			// After Trim the code must be exactly eight characters: two digits or upper-case
			// letters, then six digits. Example: "SP123456" passes; "sp123456" fails on case and
			// "SP12345" fails on length.
			if (! Regex.IsMatch(codigo.Trim(),@"^[0-9A-Z]{2}[0-9]{6}$"))
			{
				retorno = "Código inválido. " + codigo + System.Environment.NewLine;
			}
			return retorno;
		} // Fim ConsistirCodigo

		public static string ConsistirDescricao(string descricao)
		{
			string retorno = "";
			// A non-empty return from Util.ConsistirAlfa with a limit of 180 marks the description
			// invalid.
			if (Util.ConsistirAlfa(descricao,180) != "")
				retorno = "Descricao invalido. " + descricao + System.Environment.NewLine;
			return retorno;
		} // Fim ConsistirDescricao

        /// <summary>
        /// Loads all rows ordered by Codigo without trimming, so stored padding is kept; Atualizar
        /// relies on its own Trim when comparing these values.
        /// </summary>
        public static IList<LFCodAjusteApuracao> GetTable()
        {
            IList<LFCodAjusteApuracao> tabela = new List<LFCodAjusteApuracao>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    string insert = "";
                    insert += " select  ";
					insert += " TipoImposto,  ";
					insert += " Codigo,  ";
					insert += " Descricao  ";
                    insert += " from LFCodAjustesApuracao ";
					insert += " order by Codigo ";
                    cmd.CommandText = insert;
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            LFCodAjusteApuracao item = new LFCodAjusteApuracao();
                            item.TipoImposto = dr["TipoImposto"].ToString();
							item.Codigo = dr["Codigo"].ToString();
							item.Descricao = dr["Descricao"].ToString();
                            tabela.Add(item);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception("LFCodAjusteApuracaoDAL - Falha na coleta de " + "lfCodAjusteApuracao" + ". \n" + ex.Message);
                }
                return tabela;
            } //fim using; 
        }        //  fim GetTable

        /// <summary>
        /// Builds rows for a selection list limited to TipoImposto 'ICMS', with a display column
        /// Descricao made of the trimmed tax type, code and description joined by spaces, for
        /// example "ICMS SP123456 text", and Codigo as the value column.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet retorno = new DataSet();
            // The query is handed to PesquisaDAL.Pesquisar together with the DataSet that is
            // returned.
            PesquisaDAL.Pesquisar(
                " select TRIM(TipoImposto) + ' ' + TRIM(Codigo) + ' ' + TRIM(Descricao) as Descricao, " +
                " Codigo as Codigo " +
                " from LFCodAjustesApuracao " +
                " where TipoImposto = 'ICMS' " +
                " order by Codigo ",
                retorno, null);
            return retorno;
        }  // fim GetCombo
    }
}
