/*
 * Reads, validates and saves quality-control reports (PcpCQLaudos) and their exam rows
 * (PcpCQLaudosExames) in SQL Server, and each public method opens its own connection from
 * RegraNegocio.Conexao. Ler loads a report header by number or by product and lot, then loads its
 * exams. Editar runs Consistir, derives the header result from the exams, and writes the header,
 * the exam rows and a lot event inside one transaction. The Consistir* methods return an empty
 * string when a value passes and a one-line message otherwise, so callers join the messages and
 * treat any non-empty text as failure. GetExames fills a report from the product's exam template,
 * and GerarLaudo passes that report to Editar to create one automatically.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Producao;
using Modelo._Util;
using Persistencia.Cadastro;
using Persistencia.Cofiguracao;


namespace Persistencia.Producao
{

    /// <summary>
    /// Every member is static and no fields are shared, so the only state passed between calls is
    /// the PcpCQLaudo object, which Ler, Editar and GetExames fill or change in place.
    /// </summary>
    public class PcpCQLaudoDAL
    {
        // Ler os dados do laudo
        // Parâmetro de entrada
        // Pode ser informado o Id(número) ou o lote, dependendo de qual for diferente de zero
        public static string Ler(PcpCQLaudo laudo)
        {
            // m stays empty on success, and callers such as ConsistirDuplicidadeLote read an empty
            // return as "report found".
            string m = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                // The same command runs the header query and then the exam query, and its
                // parameters are cleared between the two.
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;

                try
                {
                    // Criar a instrução para ler o laudo
                    string cm = "";
                    // top 1 limits the read to one header even if several reports share a product
                    // and lot; with no order by, which of them comes back is not fixed.
                    cm += " select top 1  ";
                    cm += " PcpCQLaudos.Numero, ";
                    cm += " PcpCQLaudos.Numeracao, ";
                    cm += " PcpCQLaudos.Produto, ";
                    cm += " Produtos.Nome, ";
                    cm += " PcpCQLaudos.Lote, ";
                    cm += " PcpCQLaudos.Responsavel, ";
                    cm += " PcpCQLaudos.Analista, ";
                    cm += " PcpCQLaudos.Revisor, ";
                    cm += " PcpCQLaudos.Resultado, ";
                    cm += " PcpCQLaudos.Data, ";
                    cm += " PcpCQLaudos.DataLiberacao, ";
                    cm += " PcpCQLaudos.DataAnalise, ";
                    cm += " PcpCQLaudos.Descricao, ";
                    cm += " PcpCQLaudos.Modelo ";
                    // This is a comma join, and each branch below adds the link to Produtos in its
                    // where clause, so a report whose product code has no Produtos row is not
                    // found.
                    cm += " from PcpCQLaudos, Produtos ";
                    // Se o id for igual a zero é para ler pelo lote
                    if (laudo.Id == 0)
                    {
                        // With Id 0 the lookup uses the caller's CodProduto and Lote.CodLote, as
                        // ConsistirDuplicidadeLote does.
                        cm += "  where Produtos.Codigo = @Codigo";
                        cm += "    and PcpCQLaudos.Produto = Produtos.Codigo";
                        cm += "    and PcpCQLaudos.Lote = @Lote ";
                    }
                    else
                    {
                        // Se for maior que zero é o id
                        cm += "  where PcpCQLaudos.Numero = @Numero";
                        cm += "    and Produtos.Codigo = PcpCQLaudos.Produto ";
                    }
                    cmd.CommandText = cm;
                    cmd.Parameters.Clear();
                    // All three parameters are added in both branches, and SQL Server ignores the
                    // ones the chosen where clause does not use.
                    cmd.Parameters.Add(new SqlParameter("@Codigo", laudo.CodProduto));
                    cmd.Parameters.Add(new SqlParameter("@Lote", laudo.Lote.CodLote));
                    cmd.Parameters.Add(new SqlParameter("@Numero", laudo.Id));
                    // This flag is set inside the read loop and tells "no row" apart from a row
                    // that was read.
                    bool achouLaudo = false;
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            achouLaudo = true;
                            // This overwrites the caller's Id with the stored number, so after a
                            // lookup by lot the object carries the real report number that the
                            // exam query below needs.
                            laudo.Id = int.Parse( dr["Numero"].ToString());
                            laudo.Numeracao = dr["Numeracao"].ToString();
                            laudo.CodProduto = dr["Produto"].ToString();
                            laudo.ProdutoNome = dr["Nome"].ToString();
                            laudo.Descricao = dr["Descricao"].ToString();
                            laudo.Lote.CodProduto = dr["Produto"].ToString();
                            laudo.Lote.CodLote = dr["Lote"].ToString();
                            laudo.Responsavel = dr["Responsavel"].ToString();
                            laudo.Analista = dr["Analista"].ToString();
                            laudo.Revisor = dr["Revisor"].ToString();
                            laudo.Resultado = dr["Resultado"].ToString();
                            // A NULL date column becomes an empty string and DateTime.Parse
                            // throws, which reaches the caller as the wrapped exception below;
                            // both the ToString and the Parse use the current culture.
                            laudo.Data = DateTime.Parse(dr["Data"].ToString());
                            laudo.DataLiberacao = DateTime.Parse(dr["DataLiberacao"].ToString());
                            laudo.DataAnalise = DateTime.Parse(dr["DataAnalise"].ToString());
                            // Descricao is set a second time here, trimmed, and this trimmed value
                            // is the one that remains.
                            laudo.Descricao = dr["Descricao"].ToString().Trim();
                            laudo.Modelo.Codigo = dr["Modelo"].ToString().Trim();

                            // The lot and the model are filled through their own DAL classes while
                            // this reader is still open.
                            ProdutoLoteDAL.Ler(laudo.Lote);
                            // Leitura do modelo
                            Cofiguracao.ModelumDAL.Ler(laudo.Modelo); 
                        }
                    }
                    if (!achouLaudo)
                    {
                        // The return happens inside try and using, so the connection is still
                        // disposed; a missing report raises no exception, and laudo.Exames is left
                        // as it was.
                        return "Não existe o laudo. ";
                    }
                    // Criando uma lista dos exames
                    cm = "select\r\n    PcpCQLaudosExames.Exame,\r\n    PcpCQExames.Nome,\r\n    PcpCQExames.Metodologia,\r\n    PcpCQLaudosExames.Descricao,\r\n    PcpCQLaudosExames.Resultado,\r\n    PcpCQLaudosExames.Especificacao,\r\n    PcpCQLaudosExames.ResultadoNumerico, \r\n    PcpCQLaudosExames.ResultadoDescritivo\r\nfrom PcpCQLaudosExames\r\n    inner join PcpCQExames on PcpCQExames.Codigo = PcpCQLaudosExames.Exame\r\nwhere PcpCQLaudosExames.Laudo = @Numero";
                    // The exam query uses laudo.Id as read from the header row, which also covers
                    // the lookup by lot; the inner join drops exam rows whose code has no match in
                    // PcpCQExames.
                    cmd.CommandText = cm;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Numero", laudo.Id));
                    // Clearing first means a second Ler on the same object replaces the exam list
                    // instead of adding to it.
                    laudo.Exames.Clear();
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            PcpCQLaudoExame exame = new PcpCQLaudoExame();
                            exame.NumLaudo = laudo.Id;
                            // These columns go through the Util conversion helpers instead of the
                            // ToString and DateTime.Parse used for the header fields above.
                            exame.CodExame = Util.ConverteParaString(dr["Exame"]);
                            exame.NomeExame = Util.ConverteParaString(dr["Nome"]);
                            exame.Metodologia = Util.ConverteParaString(dr["Metodologia"]);
                            exame.Descricao = Util.ConverteParaString(dr["Descricao"]);
                            exame.Resultado = Util.ConverteParaString(dr["Resultado"]);
                            exame.Especificacao = Util.ConverteParaString(dr["Especificacao"]);
                            exame.ResultadoNumerico = Util.ConverteParaDecimal(dr["ResultadoNumerico"]);
                            exame.ResultadoDescritivo = Util.ConverteParaString(dr["ResultadoDescritivo"]);
                            laudo.Exames.Add(exame);
                        }
                    }
                }
                catch (Exception erro)
                {
                    // Any failure, parse errors included, is rethrown as a plain Exception that
                    // carries this prefix and the message text only, with no inner exception
                    // attached.
                    throw new Exception("PcpCQLaudoDAL - Falha na leitura de laudo de qualidade. \n" + erro.Message);
                }
                return m;
            }
        }

        // Ver se existe o laudo
        public static bool Existe(decimal numero)
        {
            // ret starts true and becomes false only when the count is zero; errors never reach
            // the return because they are rethrown.
            bool ret = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;

                try
                {
                    string cm = "";
                    cm += "select count(*) ";
                    cm += "from PcpCQLaudos ";
                    cm += " where PcpCQLaudos.Numero = @Numero ";
                    cmd.CommandText = cm;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Numero", numero));
                    // count(*) comes back as an int, so the direct cast holds; two rows with the
                    // same Numero would give a count above 1 and still count as existing.
                    int c = (int)cmd.ExecuteScalar();
                    if (c == 0)
                    {
                        ret = false;
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("PcpCQLaudoDAL - Falha em ver se existe de laudo de qualidade. \n" + erro.Message);
                }
                return ret;
            }
        }

        // Gravar o laudo para incluir ou alterar
        public static string Editar(PcpCQLaudo laudo)
        {
            // This marks the first pass of the exam loop, the only pass that deletes old exam
            // rows, writes the header and records the lot event.
            bool primeira = true;
            // ProdutoDAL.Ler fills this on the first pass, and its Codigo, not laudo.CodProduto,
            // is what gets written to the header and the lot event.
            Produto produto = new Modelo.Cadastro.Produto();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                // Every write through cmd belongs to this transaction; leaving the using block
                // without Commit, as when an exception is thrown, rolls the writes back on
                // dispose.
                using (SqlTransaction t = conn.BeginTransaction())
                {
                    using (SqlCommand cmd = conn.CreateCommand())
                    {
                        cmd.Transaction = t;
                        try
                        {

                            // Validation runs before any write, and the DAL lookups it calls open
                            // connections of their own outside this transaction.
                            string mErros = Consistir(laudo);
                            if (mErros != "")
                            {
                                throw new Exception("PcpCQLaudoDAL - Erros detectados.\n" + mErros);
                            }

                            // determinar a conclusão do laudo
                            // determinar a situação do laudo
                            string situaLaudo = "APROVADO";
                            // The header result comes from the exam results compared in upper
                            // case: any REPROVADO wins and stops the scan, otherwise any A FAZER
                            // gives A FAZER, otherwise it is APROVADO. For example, APROVADO, A
                            // FAZER, REPROVADO gives REPROVADO; A FAZER, APROVADO gives A FAZER;
                            // an empty list stays APROVADO.
                            foreach (PcpCQLaudoExame exame in laudo.Exames)
                            {
                                if (exame.Resultado.ToUpper().Equals("REPROVADO"))
                                {
                                    situaLaudo = "REPROVADO";
                                    break;
                                }
                                if (exame.Resultado.ToUpper().Equals("A FAZER"))
                                {
                                    situaLaudo = "A FAZER";
                                }
                            }

                            // The header and exam rows are written inside this loop, so with an
                            // empty Exames list nothing is deleted, inserted or updated and no lot
                            // event is recorded, yet the commit and the log below still run.
                            foreach (PcpCQLaudoExame exame in laudo.Exames)
                            {
                                // Criar instrução para editar
                                string mSql = "";
                                if (primeira)
                                {
                                    primeira = false;
                                    produto.Codigo = laudo.CodProduto;
                                    ProdutoDAL.Ler(produto);
                                    // Old exam rows are removed before the new ones go in, so a
                                    // save replaces the whole exam list; for a new report Id is
                                    // still 0 at this point, so the delete targets rows with Laudo
                                    // 0.
                                    mSql += " delete from pcpCQLaudosExames ";
                                    mSql += " where Laudo = @Numero ";
                                    cmd.CommandText = mSql;
                                    cmd.Connection = conn;
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.Add(new SqlParameter("@Numero", laudo.Id));
                                    cmd.ExecuteNonQuery();

                                    // Id 0 means a new report, which is inserted and its identity
                                    // read back; otherwise the row with this Numero is updated,
                                    // and that update does not touch Numeracao.
                                    if (laudo.Id == 0)
                                    {
                                        mSql = "";
                                        mSql += " insert into PcpCQLaudos ( ";
                                        mSql += " Numeracao, ";
                                        mSql += " Produto, ";
                                        mSql += " Lote, ";
                                        mSql += " Responsavel, ";
                                        mSql += " Analista, ";
                                        mSql += " Revisor, ";
                                        mSql += " Resultado, ";
                                        mSql += " Data, ";
                                        mSql += " DataLiberacao, ";
                                        mSql += " DataAnalise, ";
                                        mSql += " Descricao, ";
                                        mSql += " Modelo ";
                                        mSql += " ) values ( ";
                                        mSql += " @Numeracao, ";
                                        mSql += " @CodProduto, ";
                                        mSql += " @Lote, ";
                                        mSql += " @Responsavel, ";
                                        mSql += " @Analista, ";
                                        mSql += " @Revisor, ";
                                        mSql += " @Resultado, ";
                                        mSql += " @Data, ";
                                        mSql += " @DataLiberacao, ";
                                        mSql += " @DataAnalise, ";
                                        mSql += " @Descricao, ";
                                        mSql += " @Modelo ";
                                        mSql += " ); select Scope_Identity(); ";
                                    }
                                    else
                                    {
                                        mSql = "";
                                        mSql += " update PcpCQLaudos set ";
                                        mSql += " Produto = @CodProduto, ";
                                        mSql += " Lote = @Lote, ";
                                        mSql += " Responsavel = @Responsavel, ";
                                        mSql += " Analista =  @Analista, ";
                                        mSql += " Revisor =  @Revisor, ";
                                        mSql += " Resultado = @Resultado, ";
                                        mSql += " Data = @Data, ";
                                        mSql += " DataLiberacao = @DataLiberacao, ";
                                        mSql += " DataAnalise = @DataAnalise, ";
                                        mSql += " Descricao = @Descricao, ";
                                        mSql += " Modelo = @Modelo ";
                                        mSql += " where Numero = @Numero ";
                                    }
                                    cmd.CommandText = mSql;
                                    cmd.Parameters.Clear();
                                    // @Numero is also sent with the insert, which does not use it.
                                    cmd.Parameters.Add(new SqlParameter("@Numero", laudo.Id));
                                    cmd.Parameters.Add(new SqlParameter("@Numeracao", laudo.Numeracao.Trim()));
                                    cmd.Parameters.Add(new SqlParameter("@CodProduto", produto.Codigo.Trim()));
                                    cmd.Parameters.Add(new SqlParameter("@Lote", laudo.Lote.CodLote.Trim()));
                                    cmd.Parameters.Add(new SqlParameter("@Responsavel", laudo.Responsavel.Trim()));
                                    cmd.Parameters.Add(new SqlParameter("@Analista", laudo.Analista));
                                    cmd.Parameters.Add(new SqlParameter("@Revisor", laudo.Revisor.Trim()));
                                    // The stored header result is situaLaudo as derived above, not
                                    // laudo.Resultado as passed in.
                                    cmd.Parameters.Add(new SqlParameter("@Resultado", situaLaudo));
                                    // .Date drops the time of day from all three dates before they
                                    // are stored.
                                    cmd.Parameters.Add(new SqlParameter("@Data", laudo.Data.Date));
                                    cmd.Parameters.Add(new SqlParameter("@DataLiberacao", laudo.DataLiberacao.Date));
                                    cmd.Parameters.Add(new SqlParameter("@DataAnalise", laudo.DataAnalise.Date));
                                    cmd.Parameters.Add(new SqlParameter("@Descricao", laudo.Descricao));
                                    cmd.Parameters.Add(new SqlParameter("@Modelo", laudo.Modelo.Codigo.Trim()));
                                    if (laudo.Id == 0)
                                    {
                                        // The insert returns its own identity (Scope_Identity),
                                        // and the exam rows below need this number.
                                        laudo.Id = Convert.ToInt32(cmd.ExecuteScalar());
                                    }
                                    else
                                    {
                                        cmd.ExecuteNonQuery();
                                    }
                                    // Incluir apontamento no lote
                                    ProdutoLoteApontamento ape = new ProdutoLoteApontamento();
                                    // The lot event gets the product code read from Produtos and
                                    // is handed to ProdutoLoteDAL.Apontamentos with the same
                                    // command, which carries this transaction.
                                    ape.CodProduto = produto.Codigo.Trim();
                                    ape.CodLote = laudo.Lote.CodLote.Trim();
                                    // The event time is the current clock time, not the report
                                    // date, and Quantidade is 0 for this event.
                                    ape.Data = DateTime.Now;
                                    ape.Evento = "LD";
                                    // This is built after the insert, so a new report shows its
                                    // generated number: "Laudo 15 de " followed by the report date
                                    // in dd/MM/yyyy and laudo.Resultado as passed in, not the
                                    // derived situaLaudo.
                                    ape.Descricao = "Laudo " + laudo.Id.ToString() + " de " + laudo.Data.ToString("dd/MM/yyyy") + " " + laudo.Resultado;
                                    ape.Quantidade = 0;
                                    ProdutoLoteDAL.Apontamentos(ape, cmd);
                                }


                                // One insert runs per exam with laudo.Id, which already holds the
                                // generated number on a new report because the first pass ran
                                // before this.
                                mSql = "";
                                mSql += " insert into PcpCQLaudosExames ( ";
                                mSql += " Laudo, ";
                                mSql += " Exame, ";
                                mSql += " Descricao, ";
                                mSql += " Resultado, ";
                                mSql += " Especificacao, ";
                                mSql += " ResultadoNumerico, ";
                                mSql += " ResultadoDescritivo ";
                                mSql += " ) values ( ";
                                mSql += " @Laudo, ";
                                mSql += " @CodExame, ";
                                mSql += " @Descricao, ";
                                mSql += " @Resultado, ";
                                mSql += " @Especificacao, ";
                                mSql += " @ResultadoNumerico, ";
                                mSql += " @ResultadoDescritivo ";
                                mSql += " ) ";
                                cmd.CommandText = mSql;
                                cmd.Parameters.Clear();
                                cmd.Parameters.Add(new SqlParameter("@Laudo", laudo.Id));
                                cmd.Parameters.Add(new SqlParameter("@CodExame", exame.CodExame.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@Descricao", exame.Descricao.Trim()));
                                // The exam's own Resultado is stored as given, not trimmed and not
                                // upper-cased as in the header derivation.
                                cmd.Parameters.Add(new SqlParameter("@Resultado", exame.Resultado));
                                cmd.Parameters.Add(new SqlParameter("@Especificacao", exame.Especificacao.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@ResultadoNumerico", exame.ResultadoNumerico));
                                cmd.Parameters.Add(new SqlParameter("@ResultadoDescritivo", exame.ResultadoDescritivo));
                                cmd.ExecuteNonQuery();
                            }

                            // Commit comes only after every exam row is inserted, and any earlier
                            // failure skips it; the log is written after the commit, so a log
                            // failure is reported as an edit failure even though the report is
                            // already saved.
                            t.Commit();

                            // Gravar o log
                            LoggDAL.Incluir("PcpCQLaudo", laudo.Id.ToString(), "INCL", "");

                        }
                        catch (Exception erro)
                        {
                            // This also wraps the validation exception above, so the caller sees
                            // both prefixes followed by the Consistir messages.
                            throw new Exception("PcpCQLaudoDAL - Falha na edição de laudo de qualidade. \n" + erro.Message);
                        }
                        // The empty string is the only value ever returned, and every problem
                        // comes back as an exception.
                        return "";
                    }
                }
            }
        }


        // Consistir o laudo
        public static string Consistir(PcpCQLaudo laudo)
        {
            // Messages are added in field order and each ends with a newline, so the result lists
            // every failed field at once; an empty result means the report passed.
            string m = "";
            m += ConsistirId(laudo.Id.ToString());
            m += ConsistirNumeracao(laudo.Numeracao);
            m += ConsistirProduto(laudo.CodProduto);
            m += ConsistirLote(laudo.CodProduto, laudo.Lote.CodLote);
            // The duplicate-lot check runs only for a new report and only when every check above
            // passed, because it finds the report through Ler by product and lot.
            if (m.Equals("")) if (laudo.Id == 0) m += ConsistirDuplicidadeLote(laudo.CodProduto, laudo.Lote.CodLote);
            m += ConsistirResponsavel(laudo.Responsavel);
            m += ConsistirAnalista(laudo.Analista);
            m += ConsistirRevisor(laudo.Revisor);
            m += ConsistirResultadoLaudo(laudo.Resultado);
            // Dates are checked as text in the current culture's ToString format.
            m += ConsistirData(laudo.Data.ToString());
            m += ConsistirDataLiberacao(laudo.DataLiberacao.ToString());
            m += ConsistirDataAnalise(laudo.DataAnalise.ToString());
            m += ConsistirDescricao(laudo.Descricao);
            m += ConsistirModelo(laudo.Modelo.Codigo);
            // Each exam is checked field by field and then counted against the whole list.
            foreach (PcpCQLaudoExame de in laudo.Exames)
            {
                m += ConsistirExame(de.CodExame);
                m += ConsistirDescricao(de.Descricao);
                m += ConsistirResultado(de.Resultado);
                m += ConsistirEspecificacao(de.Especificacao);
                m += ConsistirResultadoNumerico(de.ResultadoNumerico.ToString());
                m += ConsistirResultadoDescritivo(de.ResultadoDescritivo);

                // Exam codes are compared case-sensitively and untrimmed, and each entry also
                // matches itself; for example, codes A, B, A give a count of 2 for both A entries.
                int qtd = 0;
                foreach (PcpCQLaudoExame de1 in laudo.Exames)
                {
                    if (de.CodExame.Equals(de1.CodExame)) qtd++;
                }
                if (qtd > 1)
                {
                    // This assignment replaces every message gathered so far with the duplicate
                    // message, so what remains is the last duplicate found plus any messages from
                    // exams checked after it.
                    m = "Exame em duplicidade - Inativo.  " + de.CodExame + Environment.NewLine;
                }
            }
            return m;
        }

        
        // Consistir número
        public static string ConsistirId(string x)
        {
            string ret = "";
            // The Util helpers return an empty string when the value passes; any other text is
            // discarded and this method returns its own message instead.
            if (!Util.ConsistirNum(x,0 ,0, 99999999).Equals("")) ret = "Id de laudo inválido.  " + x + Environment.NewLine;
            return ret;
        }


         // Consistir numeração
         public static string ConsistirNumeracao(string x)
         {
            string ret = "";
            // The same empty-means-valid pattern applies, with ConsistirAlfaBranco and a limit
            // argument of 36.
            if (!Util.ConsistirAlfaBranco(x, 36).Equals("")) ret = "Numeração inválida.  " + x + Environment.NewLine;
            return ret;
         }


        // Consistir o produto
        public static string ConsistirProduto(string x)
        {
            string ret = "";
            // Existence is checked first, so ProdutoDAL.Ler only runs for a known code.
            if (!ProdutoDAL.Existe(x)) ret = "Código produto inválido.  " + x + Environment.NewLine;
            if (ret.Equals(""))
            {
                Produto p = new Produto();
                p.Codigo = x;
                ProdutoDAL.Ler(p);
                // Both checks can fail, and because the status check runs second its message
                // replaces the lot-control one.
                if (!p.Lote.Equals("S")) ret = "Produto inválido - Sem controle de lote.  " + x + Environment.NewLine;
                if (!p.Status.Equals("A")) ret = "Produto inválido - Inativo.  " + x + Environment.NewLine;
            }
            return ret;
        }

        // Consistir o lote
        public static string ConsistirLote(string codProduto, string codLote)
        {
            string ret = "";
            // The lot is looked up together with its product code, not by lot code alone.
            if (!ProdutoLoteDAL.Existe(codProduto, codLote)) ret = "Lote inválido.  " + codLote + Environment.NewLine;
            return ret;
        }


        // Consistir duplicidade de laudo para o produto e lote - só vai ser valido para a inclusão em laudo de id = 0
        public static string ConsistirDuplicidadeLote(string codProduto, string codLote)
        {
            // A throwaway PcpCQLaudo is used, so Ler does not change the caller's object.
            string ret = "";
            PcpCQLaudo laudo = new PcpCQLaudo();
            laudo.CodProduto = codProduto;
            laudo.Lote.CodLote = codLote;
            laudo.Id = 0;     // tem que ser 0 para poder ler pelo Codigo de produto e Lote
            // se ler é que existe já um laudo com o mesmo produto e lote é inconsistente
            if (PcpCQLaudoDAL.Ler(laudo).Equals("")) ret = "Já existe laudo para este produto com este lote.  ";
            return ret;
        }

        // Consistir o responsável
        public static string ConsistirResponsavel(string x)
        {
            string ret = "";
            // Responsavel, Analista and Revisor share this rule, ConsistirAlfa with a limit
            // argument of 60.
            if (!Util.ConsistirAlfa(x, 60).Equals("")) ret = "Responsável inválido.  " + x + Environment.NewLine;
            return ret;
        }

        // Consistir o analista
        public static string ConsistirAnalista(string x)
        {
            string ret = "";
            if (!Util.ConsistirAlfa(x, 60).Equals("")) ret = "Analista inválido.  " + x + Environment.NewLine;
            return ret;
        }

        // Consistir o revisor
        public static string ConsistirRevisor(string x)
        {
            string ret = "";
            if (!Util.ConsistirAlfa(x, 60).Equals("")) ret = "Revisor inválido.  " + x + Environment.NewLine;
            return ret;
        }

        // Consistir o resultado do laudo
        public static string ConsistirResultadoLaudo(string x)
        {
            string ret = "";
            // Accepted values come from PcpCQLaudo.ResultadosValidos, while exam results are
            // checked against PcpCQLaudoExame.ResultadosValidos in ConsistirResultado.
            if (!Util.ConsistirFaixa(x, PcpCQLaudo.ResultadosValidos).Equals("")) ret = "Resultado do laudo inválido.  " + x + Environment.NewLine;
            return ret;
        }


        // Consistir a data
        public static string ConsistirData(string x)
        {
            string ret = "";
            // All three date checks pass the same arguments to Util.ConsistirData and differ only
            // in their message.
            if (Util.ConsistirData(x, 72000, 72000) != "") ret = " Data inválida. " + x + Environment.NewLine;
            return ret;
        }

        // Consistir a data
        public static string ConsistirDataLiberacao(string x)
        {
            string ret = "";
            if (Util.ConsistirData(x, 72000, 72000) != "") ret = " Data liberação inválida. " + x + Environment.NewLine;
            return ret;
        }

        // Consistir a data
        public static string ConsistirDataAnalise(string x)
        {
            string ret = "";
            if (Util.ConsistirData(x, 72000, 72000) != "") ret = " Data análise inválida. " + x + Environment.NewLine;
            return ret;
        }

        // Consistir a descrição
        public static string ConsistirDescricao(string x)
        {
            string ret = "";
            // This check is used for both the header description and each exam description.
            if (!Util.ConsistirAlfa(x, 900).Equals("")) ret = "Descrição inválida.  " + x + Environment.NewLine;
            return ret;
        }

        // Consistir o exame
        // Não verifica se está desativado 
        public static string ConsistirExame(string x)
        {
            string ret = "";
            if (!PcpCQExameDAL.VerSeExiste(x)) ret = "Exame inválido.  " + x + Environment.NewLine;
            return ret;
        }

        // Consistir resultado do exame
        public static string ConsistirResultado(string x)
        {
            string ret = "";
            if (!Util.ConsistirFaixa(x, PcpCQLaudoExame.ResultadosValidos).Equals("")) ret = "Resultado de exame inválida.  " + x + Environment.NewLine;
            return ret;
        }

        // Consistir a especificação
        public static string ConsistirEspecificacao(string x)
        {
            string ret = "";
            if (!Util.ConsistirAlfaBranco(x, 900).Equals("")) ret = "Especificação inválida.  " + x + Environment.NewLine;
            return ret;
        }

        // Consistir o resultado numerico
        public static string ConsistirResultadoNumerico(string x)
        {
            string ret = "";
            // The caller has already turned the decimal into text with ToString.
            if (Util.ConsistirNum(x, 4, -99999999m, 99999999m) != "") ret = "Resultado numérico inválido.  " + x + Environment.NewLine;
            return ret;
        }

        // Consistir resultado descritivo
        public static string ConsistirResultadoDescritivo(string x)
        {
            string ret = "";
            if (Util.ConsistirAlfaBranco(x, 100) != "") ret = "Resultado descritivo inválida.  " + x + Environment.NewLine;
            return ret;
        }

        // Consistir o modelo de laudo
        public static string ConsistirModelo(string x)
        {
            string ret = "";
            Modelum modelo = new Modelum();
            modelo.Codigo = x;
            // ModelumDAL.Ler reports a problem with a non-empty string, which is replaced by this
            // message and returned at once.
            ret = ModelumDAL.Ler(modelo);
            if (ret != "")
            {
                ret = "Modelo inválido.  " + x + Environment.NewLine;
                return ret;
            }
            // Only models whose Origem is exactly LAUDO, case-sensitive, are accepted.
            if (modelo.Origem != "LAUDO")
            {
                return "Modelo não é adequado para laudo.  " + x + Environment.NewLine;
            }
            return ret;
        }


        // Montar a tabela
        public static IList<PcpCQLaudoExame> GetTable(PcpCQLaudo laudo)
        {
            // This returns a new list and leaves laudo.Exames untouched; unlike Ler it reads no
            // exam names or methodology, and it sorts by exam code.
            IList<PcpCQLaudoExame> lista = new List<PcpCQLaudoExame>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;

                try
                {
                    // Criando a instrução para gerar a tabela de exames
                    string sql = "";
                    sql += " select  ";
                    sql += " PcpCQLaudosExames.Exame,  ";
                    sql += " PcpCQLaudosExames.Descricao,  ";
                    sql += " PcpCQLaudosExames.Resultado,  ";
                    sql += " PcpCQLaudosExames.Especificacao,  ";
                    sql += " PcpCQLaudosExames.ResultadoNumerico,  ";
                    sql += " PcpCQLaudosExames.ResultadoDescritivo ";
                    sql += " from PcpCQLaudosExames ";
                    sql += " where PcpCQLaudosExames.Laudo = @Numero ";
                    sql += " order by PcpCQLaudosExames.Exame";
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(new SqlParameter("@Numero", laudo.Id));
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            PcpCQLaudoExame exame = new PcpCQLaudoExame();
                            exame.CodExame = dr["Exame"].ToString().Trim();
                            exame.Descricao = dr["Descricao"].ToString().Trim();
                            exame.Resultado = dr["Resultado"].ToString().Trim();
                            exame.Especificacao = dr["Especificacao"].ToString().Trim();
                            // A NULL ResultadoNumerico becomes an empty string and decimal.Parse
                            // throws, which reaches the caller as the wrapped exception below.
                            exame.ResultadoNumerico = decimal.Parse(dr["ResultadoNumerico"].ToString().Trim());
                            exame.ResultadoDescritivo = dr["ResultadoDescritivo"].ToString().Trim();
                            lista.Add(exame);
                        }
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("PcpCQLaudoDAL - Falha na coleta de exames de laudo de qualidade \n" + erro.Message);
                }
                return lista;
            }
        }

        // Trazer a tabela de exames deste produto
        public static void GetExames(PcpCQLaudo laudo)
        {
            // The list is cleared before the query, so a product with no template exams leaves the
            // report with no exams.
            laudo.Exames.Clear();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;

                try
                {
                    // Criando a instrução para gerar a tabela de exames
                    string sql = "";
                    sql += " select  ";
                    sql += " PcpCQExamesProdutos.Exame,  ";
                    sql += " PcpCQExamesProdutos.Produto,  ";
                    sql += " PcpCQExamesProdutos.Descricao,  ";
                    sql += " PcpCQExamesProdutos.Especificacao,  ";
                    sql += " PcpCQExamesProdutos.LimiteInferior,  ";
                    sql += " PcpCQExamesProdutos.LimiteSuperior ";
                    sql += " from PcpCQExamesProdutos ";
                    sql += " where PcpCQExamesProdutos.Produto = @CodProduto ";
                    sql += " order by PcpCQExamesProdutos.Exame";
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(new SqlParameter("@CodProduto", laudo.CodProduto));
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            PcpCQLaudoExame exame = new PcpCQLaudoExame();
                            // The rows are filtered by this product code, so each row carries the
                            // searched code, stored back here trimmed.
                            laudo.CodProduto = dr["Produto"].ToString().Trim();
                            exame.CodExame = dr["Exame"].ToString().Trim();
                            exame.Descricao = dr["Descricao"].ToString().Trim();
                            // Every template exam starts as A FAZER, so a report saved from this
                            // list gets A FAZER as its header result through Editar's derivation.
                            exame.Resultado = "A FAZER";
                            exame.Especificacao = dr["Especificacao"].ToString().Trim();
                            laudo.Exames.Add(exame);
                        }
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("PcpCQLaudoDAL - Falha na coleta de exames de um produto para o laudo de qualidade \n" + erro.Message);
                }
            }
        }


        ///////////// Processos automáticos ////////////////

        // Gerar novo laudo
        public static void GerarLaudo(ProdutoLote lote)
        {
            // This builds a new report for the lot, where Id 0 makes Editar insert and the exams
            // come from the product template.
            PcpCQLaudo cqLaudo = new PcpCQLaudo();
            cqLaudo.Id = 0;
            cqLaudo.CodProduto = lote.CodProduto;
            cqLaudo.Lote = lote;
            // GetExames runs outside the try, so its own wrapped exception reaches the caller
            // without this method's prefix.
            GetExames(cqLaudo);
            try
            {
                // Editar validates first, so a lot that already has a report fails the duplicate
                // check and nothing is written.
                Editar(cqLaudo);
            }
            catch (Exception erro)
            {
                throw new Exception("PcpCQLaudoDAL - Falha geração automática de laudo de qualidade \n" + erro.Message);
            }
        }


    }
}
