/*
 * Reads, checks, inserts, updates, deletes and validates stock-count records in SQL Server: a
 * Contagens header row plus its ContagensItens rows, with product names joined from Produtos.
 * Every method is static and opens its own connection from RegraNegocio.Conexao, so Existe runs on
 * a separate connection from the write that follows it. Incluir and Alterar first call Consistir,
 * which joins per-field messages; any non-empty result aborts with an exception before the
 * database is touched. Each write runs its statements in one transaction and records a LoggDAL
 * entry tagged INCL, ALTE or EXCL. Database and parse failures are rethrown as plain Exceptions
 * carrying a "ContagemDAL -" prefix and only the original message.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;
using Modelo.Comercial;
using Modelo._Util;
using Persistencia.Cadastro;

namespace Persistencia.Comercial
{
    /// <summary>
    /// Stateless holder of the data-access and validation routines for a count; callers pass a
    /// Contagem object, which some methods fill or change in place.
    /// </summary>
    public class ContagemDAL
    {
        //-------------------------------------------------------------------------------------
        // ler
        public static string Ler ( Modelo.Comercial.Contagem contagem )
        {
            // Fills the caller's object in place and returns an empty string when the number
            // exists, or a message with the number when no row comes back.
            string erro = "";

            using ( var cn = new SqlConnection ( RegraNegocio.Conexao ) )
            {
                cn.Open ();
                SqlCommand cmd = cn.CreateCommand ();
                cmd.Connection = cn;

                try
                {
                    // The left joins keep the header row even when it has no items, and keep items
                    // whose product code is missing from Produtos, giving them an empty name.
                    string cmdTexto = "";
                    cmdTexto += " select ";
                    cmdTexto += " Contagens.Numero, ";
                    // Converting to date drops the time of day, so the Data placed on the object
                    // is always at midnight.
                    cmdTexto += " convert(date, Contagens.Data) as Data, ";
                    cmdTexto += " coalesce(Contagens.Observacao, '') as Observacao, ";
                    cmdTexto += " coalesce(Contagens.SeqNota, 0) as Nota, ";
                    cmdTexto += " coalesce(ContagensItens.NumContagem, 0) as NumContagem, ";
                    cmdTexto += " coalesce(ContagensItens.Produto, '') as Produto, ";
                    cmdTexto += " coalesce(Produtos.Nome, '') as NomeProduto, ";
                    cmdTexto += " coalesce(ContagensItens.Contagem, 0) as Contagem, ";
                    cmdTexto += " coalesce(ContagensItens.Recontagem, 0) as Recontagem ";
                    cmdTexto += "   from Contagens ";
                    cmdTexto += "        left join ContagensItens ";
                    cmdTexto += "               on ContagensItens.NumContagem = Contagens.Numero ";
                    cmdTexto += "        left join Produtos ";
                    cmdTexto += "               on Produtos.Codigo = ContagensItens.Produto ";
                    cmdTexto += "  where Contagens.Numero = @Numero ";

                    cmd.CommandText = cmdTexto;
                    cmd.Parameters.Add ( new SqlParameter ( "@Numero", contagem.Numero ) );

                    // Despite its name, this flag turns true as soon as any row is read, so false
                    // means the header does not exist.
                    bool naoTem = false;
                    using ( SqlDataReader rec = cmd.ExecuteReader () )
                    {
                        // Clearing first means a second Ler on the same object replaces the items
                        // instead of appending duplicates.
                        contagem.Itens.Clear ();

                        while ( rec.Read () )
                        {
                            naoTem = true;

                            // The header columns repeat on every joined row, so reassigning them
                            // per row leaves the same values.
                            contagem.Numero = int.Parse ( rec["Numero"].ToString () );
                            contagem.Data = DateTime.Parse ( rec["Data"].ToString ().Trim () );
                            contagem.Observacao = rec["Observacao"].ToString ().Trim ();

                            // A header without items still yields one row, with NumContagem
                            // coalesced to 0; for count 15 that compares "0" with "15", so no item
                            // is added and Itens stays empty.
                            if ( rec["NumContagem"].ToString ().Trim ().Equals ( rec["Numero"].ToString ().Trim () ) )
                            {
                                ContagemItem iten = new ContagemItem ();
                                iten.CodProduto = rec["Produto"].ToString ().Trim ();
                                iten.NomeProduto = rec["NomeProduto"].ToString ().Trim ();
                                // The decimal goes through its text form, so formatting and
                                // parsing both rely on the current culture matching.
                                iten.Contagem = decimal.Parse ( rec["Contagem"].ToString () );
                                iten.Recontagem = decimal.Parse ( rec["Recontagem"].ToString () );
                                contagem.Itens.Add ( iten );
                            }
                        }
                    }
                    // No rows at all means no Contagens record has this number; the object keeps
                    // the number it was given.
                    if ( !naoTem )
                    {
                        erro = "Não existe a contagem. " + contagem.Numero;
                    }
                }
                catch ( Exception ex )
                {
                    // Parse errors land here too; the new exception keeps only the message, not
                    // the original type or stack trace.
                    throw new Exception ( "ContagemDAL - Falha na leitura de contagem.\n" + ex.Message );
                }
                return erro;
            }
        }

        //-------------------------------------------------------------------------------------
        // ver se Existe
        public static bool Existe ( int contagem )
        {
            // Returns true unless the row count for this number is zero; database errors surface
            // as exceptions rather than false.
            bool retorno = true;

            using ( var cn = new SqlConnection ( RegraNegocio.Conexao ) )
            {
                cn.Open ();
                SqlCommand cmd = cn.CreateCommand ();
                cmd.Connection = cn;

                try
                {
                    cmd.CommandText = "select count(*) from Contagens where Numero = @Numero ";
                    cmd.Parameters.Clear ();
                    cmd.Parameters.Add ( new SqlParameter ( "@Numero", contagem ) );
                    // SQL Server returns count(*) as int, so unboxing straight to int works here.
                    int registros = (int)cmd.ExecuteScalar ();
                    if ( registros == 0 )
                    {
                        retorno = false;
                    }
                }
                catch ( Exception ex )
                {
                    throw new Exception ( "ContagemDAL - Falha em ver se existe de contagem. \n" + ex.Message );
                }
                return retorno;
            }
        }

        //-------------------------------------------------------------------------------------
        // incluir
        public static string Incluir ( Modelo.Comercial.Contagem contagem )
        {
            // Validation covers the header and every item, including a database lookup per product
            // code, before anything is inserted.
            var erro = Consistir ( contagem );
            if ( erro != "" )
                throw new Exception ( "ContagemDAL - Erros detectados.\n" + erro );
            // The check uses the number the caller supplied; the stored number is the identity
            // value the insert generates.
            if ( Existe ( contagem.Numero ) )
            {
                throw new Exception ( "ContagemDAL - Já existe a contagem." );
            }

            using ( var cn = new SqlConnection ( RegraNegocio.Conexao ) )
            {
                cn.Open ();
                using ( SqlTransaction tx = cn.BeginTransaction () )
                {
                    using ( SqlCommand cmd = cn.CreateCommand () )
                    {
                        cmd.Transaction = tx;

                        try
                        {
                            string cmdTexto = "";
                            cmdTexto += " insert into Contagens ( ";
                            cmdTexto += " Data, ";
                            cmdTexto += " SeqNota, ";
                            cmdTexto += " Observacao ";
                            cmdTexto += " ) Values ( ";
                            cmdTexto += " @Data, ";
                            // SeqNota always starts as null; Alterar never sets it, so an update
                            // keeps whatever it holds.
                            cmdTexto += " null, ";
                            cmdTexto += " @Observacao ";
                            // Scope_Identity returns the identity of this insert as a numeric
                            // value, which is why Convert.ToInt32 is used instead of a cast.
                            cmdTexto += " ); select Scope_Identity(); ";

                            cmd.CommandText = cmdTexto;
                            cmd.Parameters.Clear ();
                            cmd.Parameters.Add ( new SqlParameter ( "@Data", contagem.Data ) );
                            cmd.Parameters.Add ( new SqlParameter ( "@Observacao", contagem.Observacao ) );

                            // pega o numero gerado
                            // The generated number is written back into the object before the
                            // items are inserted, so every item row and the log entry use it.
                            contagem.Numero = Convert.ToInt32 ( cmd.ExecuteScalar () );

                            // One insert per item, reusing the command and clearing its parameters
                            // each time; an empty item list stores just the header.
                            foreach ( ContagemItem item in contagem.Itens )
                            {
                                cmdTexto = "";
                                cmdTexto += " insert into ContagensItens ( ";
                                cmdTexto += " NumContagem, ";
                                cmdTexto += " Produto, ";
                                cmdTexto += " Contagem, ";
                                cmdTexto += " Recontagem ";
                                cmdTexto += " ) values ( ";
                                cmdTexto += " @NumContagem, ";
                                cmdTexto += " @CodProduto, ";
                                cmdTexto += " @Contagem, ";
                                cmdTexto += " @Recontagem ";
                                cmdTexto += " ) ";

                                cmd.CommandText = cmdTexto;
                                cmd.Parameters.Clear ();
                                cmd.Parameters.Add ( new SqlParameter ( "@NumContagem", contagem.Numero ) );
                                cmd.Parameters.Add ( new SqlParameter ( "@CodProduto", item.CodProduto ) );
                                cmd.Parameters.Add ( new SqlParameter ( "@Contagem", item.Contagem ) );
                                cmd.Parameters.Add ( new SqlParameter ( "@Recontagem", item.Recontagem ) );
                                cmd.ExecuteNonQuery ();
                            }

                            // The log entry is written after the commit, so an exception from
                            // LoggDAL.Incluir is reported as an insert failure even though the
                            // rows are already saved.
                            tx.Commit ();
                            LoggDAL.Incluir ( "Contagem", contagem.Numero.ToString (), "INCL", "" );
                        }
                        catch ( Exception ex )
                        {
                            // Throwing leaves the using blocks without a commit, and disposing the
                            // uncommitted transaction rolls back the header and any items inserted
                            // so far.
                            throw new Exception ( "ContagemDAL - Falha na inclusão de contagem. \n" + ex.Message );
                        }

                        // Success is always the empty string; every failure is signalled by an
                        // exception.
                        return "";
                    }
                }
            }

        }

        //-------------------------------------------------------------------------------------
        // alterar
        public static string Alterar ( Modelo.Comercial.Contagem contagem )
        {
            // Same validation as Incluir, but here the number must already exist.
            string erro = Consistir ( contagem );
            if ( erro != "" )
                throw new Exception ( "ContagemDAL - Erros detectados.\n" + erro );
            if ( !Existe ( contagem.Numero ) )
            {
                throw new Exception ( "ContagemDAL - Não existe a contagem." );
            }

            using ( var cn = new SqlConnection ( RegraNegocio.Conexao ) )
            {
                cn.Open ();
                using ( SqlTransaction tx = cn.BeginTransaction () )
                {
                    using ( SqlCommand cmd = cn.CreateCommand () )
                    {
                        cmd.Transaction = tx;

                        try
                        {
                            string cmdTexto = "";
                            cmdTexto += " update Contagens  set ";
                            cmdTexto += " Data = @Data, ";
                            cmdTexto += " Observacao = @Observacao ";
                            cmdTexto += " where Numero = @Numero ";

                            cmd.CommandText = cmdTexto;
                            cmd.Parameters.Clear ();
                            cmd.Parameters.Add ( new SqlParameter ( "@Numero", contagem.Numero ) );
                            cmd.Parameters.Add ( new SqlParameter ( "@Data", contagem.Data ) );
                            cmd.Parameters.Add ( new SqlParameter ( "@Observacao", contagem.Observacao ) );
                            // Only Data and Observacao are updated; the header's number and
                            // SeqNota are left as stored.
                            cmd.ExecuteNonQuery ();

                            cmd.Parameters.Clear ();

                            cmdTexto = "";
                            // Items are replaced wholesale: every stored row for this number is
                            // deleted, and the current list is inserted again, so an item removed
                            // from Itens disappears from the table.
                            cmdTexto += " delete from ContagensItens ";
                            cmdTexto += " where ContagensItens.NumContagem = @Numero ";

                            cmd.CommandText = cmdTexto;
                            cmd.Parameters.Clear ();
                            cmd.Parameters.Add ( new SqlParameter ( "@Numero", contagem.Numero ) );
                            cmd.ExecuteNonQuery ();

                            cmd.Parameters.Clear ();

                            foreach ( ContagemItem item in contagem.Itens )
                            {
                                cmdTexto = "";
                                cmdTexto += " insert into ContagensItens ( ";
                                cmdTexto += " NumContagem, ";
                                cmdTexto += " Produto, ";
                                cmdTexto += " Contagem, ";
                                cmdTexto += " Recontagem ";
                                cmdTexto += " ) values ( ";
                                cmdTexto += " @NumContagem, ";
                                cmdTexto += " @CodProduto, ";
                                cmdTexto += " @Contagem, ";
                                cmdTexto += " @Recontagem ";
                                cmdTexto += " ) ";

                                cmd.CommandText = cmdTexto;
                                cmd.Parameters.Clear ();
                                cmd.Parameters.Add ( new SqlParameter ( "@NumContagem", contagem.Numero ) );
                                cmd.Parameters.Add ( new SqlParameter ( "@CodProduto", item.CodProduto ) );
                                cmd.Parameters.Add ( new SqlParameter ( "@Contagem", item.Contagem ) );
                                cmd.Parameters.Add ( new SqlParameter ( "@Recontagem", item.Recontagem ) );
                                cmd.ExecuteNonQuery ();
                            }

                            // Unlike Incluir and Excluir, the log is written before the commit, so
                            // if it throws the transaction is disposed uncommitted and the update
                            // is rolled back.
                            LoggDAL.Incluir ( "Contagem", contagem.Numero.ToString (), "ALTE", "" );

                            tx.Commit ();
                        }
                        catch ( Exception ex )
                        {
                            throw new Exception ( "ContagemDAL - Falha na alteração de contagem. \n" + ex.Message );
                        }

                        // erro can only be empty here, because a non-empty Consistir result
                        // already threw.
                        return erro;
                    }
                }
            }
        }

        //-------------------------------------------------------------------------------------
        // excluir
        public static string Excluir ( Modelo.Comercial.Contagem contagem )
        {
            // Deletion skips Consistir; the only precondition is that the number exists.
            string erro = "";

            if ( !Existe ( contagem.Numero ) )
            {
                throw new Exception ( "ContagemDAL - Não existe a contagem." );
            }

            using ( var cn = new SqlConnection ( RegraNegocio.Conexao ) )
            {
                cn.Open ();
                using ( SqlTransaction tx = cn.BeginTransaction () )
                {
                    using ( SqlCommand cmd = cn.CreateCommand () )
                    {
                        cmd.Transaction = tx;

                        try
                        {
                            // Items are deleted before the header within one transaction, so
                            // either both deletions persist or neither does.
                            cmd.CommandText = " delete from ContagensItens where NumContagem = @Numero ";
                            cmd.Parameters.Add ( new SqlParameter ( "@Numero", contagem.Numero ) );
                            cmd.ExecuteNonQuery ();

                            cmd.CommandText = " delete from Contagens where Numero = @Numero ";
                            cmd.Parameters.Clear ();
                            cmd.Parameters.Add ( new SqlParameter ( "@Numero", contagem.Numero ) );
                            cmd.ExecuteNonQuery ();

                            tx.Commit ();
                            LoggDAL.Incluir ( "Contagem", contagem.Numero.ToString (), "EXCL", "" );
                        }
                        catch ( Exception ex )
                        {
                            throw new Exception ( "ContagemDAL - Falha na exclusão de contagem. \n" + ex.Message );
                        }

                        return erro;
                    }
                }
            }
        }

        //-------------------------------------------------------------------------------------
        // consistir
        public static string Consistir ( Modelo.Comercial.Contagem contagem )
        {
            // Builds one text of messages, each ending with a newline; an empty result means every
            // field passed.
            string erro = "";
            try
            {
                // The number is validated as text; for Incluir this is the caller's value, not the
                // identity assigned later.
                erro = ConsistirNumero ( contagem.Numero.ToString () );
                // The date reaches Util.ConsistirData in the current culture's text form.
                erro += ConsistirData ( contagem.Data.ToString () );
                erro += ConsistirObservacao ( contagem.Observacao );

                // An empty item list adds no messages, so a count with no items is valid.
                foreach ( ContagemItem item in contagem.Itens )
                {
                    erro += ConsistirCodProduto ( item.CodProduto );
                    erro += ConsistirContagem ( item.Contagem.ToString () );
                    erro += ConsistirRecontagem ( item.Recontagem.ToString () );
                }

            }
            catch ( Exception ex )
            {
                throw new Exception ( "ContagemDAL - Falha na consistência de contagem. \n" + ex.Message );
            }
            return erro;
        }

        //-------------------------------------------------------------------------------------
        // consistir Numero
        public static string ConsistirNumero ( string codigo )
        {
            string erro = "";
            if ( Util.ConsistirNum ( codigo, 0 ) != "" )
            {
                // Util's own message is discarded and replaced by a fixed text that includes the
                // rejected value.
                erro = "Id inválido " + codigo + Environment.NewLine;
            }
            return erro;
        }

        //-------------------------------------------------------------------------------------
        // consistir Data
        public static string ConsistirData ( string x )
        {
            // The two 360 arguments are passed to Util.ConsistirData unchanged; any message it
            // returns is replaced by a fixed one.
            string erro = Util.ConsistirData ( x, 360, 360 );
            if ( erro != "" )
                erro = "Data inválida. " + x + Environment.NewLine;
            return erro;
        }


        //-------------------------------------------------------------------------------------
        // consistir Filial
        public static string ConsistirFilial ( string x )
        {
            // Returns a message only when FilialDAL.Existe reports the code unknown; Consistir in
            // this class does not call this check.
            string erro = "";
            erro = "";
            if ( !FilialDAL.Existe ( x ) )
                erro = "Filial inválida. " + x + Environment.NewLine;
            return erro;
        }

        //-------------------------------------------------------------------------------------
        // consistir Operacao entrada
        public static string ConsistirOperacaoEntrada ( string x )
        {
            string erro = "";
            erro = "";
            // Existence is checked first so that Ler is only called for a known operation id.
            if ( !OperacaoDAL.Existe ( x ) )
            {
                erro = "Operação de entrada inválida. " + x + Environment.NewLine;
                return erro;
            }

            Operacao operacao = new Operacao ();
            operacao.Id = x;
            // Ler fills the operation in place; its return value stays in erro, so when Transacao
            // matches, that return is what the caller gets.
            erro = OperacaoDAL.Ler ( operacao );
            // An existing operation whose Transacao is not exactly "ACERTOENTRADA" is rejected,
            // with a message that differs from the one for an unknown id.
            if ( operacao.Transacao != "ACERTOENTRADA" )
            {
                erro = "Operação de entrada não adequada. " + x + Environment.NewLine;
            }
            return erro;
        }

        //-------------------------------------------------------------------------------------
        // consistir Operacao saida
        public static string ConsistirOperacaoSaida ( string x )
        {
            string erro = "";
            erro = "";
            // Same two-step check as the entry version: unknown ids return at once, before any
            // read.
            if ( !OperacaoDAL.Existe ( x ) )
            {
                erro = "Operação de saída inválida. " + x + Environment.NewLine;
                return erro;
            }

            Operacao operacao = new Operacao ();
            operacao.Id = x;
            erro = OperacaoDAL.Ler ( operacao );
            // Only an operation whose Transacao is exactly "ACERTOSAIDA" passes; any other value
            // replaces the Ler result with the not-suitable message.
            if ( operacao.Transacao != "ACERTOSAIDA"  )
            {
                erro = "Operação de saída não adequada. " + x + Environment.NewLine;
            }
            return erro;
        }

        //-------------------------------------------------------------------------------------
        // consistir Observacao
        public static string ConsistirObservacao ( string x )
        {
            // 240 is passed to Util.ConsistirAlfaBranco as given, and any message it returns is
            // replaced by one that echoes the observation text.
            string erro = Util.ConsistirAlfaBranco ( x, 240 );
            if ( erro != "" )
                erro = "Observação inválida. " + x + Environment.NewLine;
            return erro;
        }

        //-------------------------------------------------------------------------------------
        // consistir CodProduto
        public static string ConsistirCodProduto ( string x )
        {
            string erro =  "";
            erro =  "";
            // Each call runs a ProdutoDAL.Existe lookup, so Consistir makes one lookup per item in
            // the list.
            if ( !ProdutoDAL.Existe ( x ) )
                erro = "Código de produto inválida. " + x + Environment.NewLine;
            return erro;
        }

        //-------------------------------------------------------------------------------------
        // consistir Contagem
        public static string ConsistirContagem ( string x )
        {
            // The decimal arrives as text from ToString and is checked against the 0 to 999999999
            // range passed to Util.ConsistirNum; any failure gives a fixed message.
            string erro = Util.ConsistirNum ( x, 8, 0m, 999999999m );
            if ( erro != "" )
                erro = "Contagem inválida. " + x + Environment.NewLine;
            return erro;
        }

        //-------------------------------------------------------------------------------------
        // consistir Recontagem
        public static string ConsistirRecontagem ( string x )
        {
            // Uses the same Util call and range as ConsistirContagem, so both quantities follow
            // one rule.
            string erro = Util.ConsistirNum ( x, 8, 0m, 999999999m );
            if ( erro != "" )
                erro = "Recontagem inválida. " + x + Environment.NewLine;
            return erro;
        }
    }
}
