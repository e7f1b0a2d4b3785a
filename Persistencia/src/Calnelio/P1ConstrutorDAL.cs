/*
 * Rebuilds the P1 working tables for one contributor and one range of product codes, using SPED
 * records and the MV note tables, inside a single SQL Server transaction. Construir checks the
 * contributor, opens the connection and the transaction, and then calls a fixed sequence of steps
 * that all share one SqlCommand. The steps delete the contributor's old rows, build the product
 * catalogue, load inventories and note items, link items to SPED lines, group items into notes,
 * write running stock balances and summarise the results into views. The public field lista
 * carries product codes from each listing step to the steps after it, and the range fields limit
 * which codes are taken. Each step wraps its failure in an exception with its own message, and a
 * failure before the commit leaves nothing committed.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Calnelio;
using System.Collections.Generic;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using System.Data;

namespace Persistencia.Calnelio
{
    /// <summary>
    /// Keeps run state in public fields: the code range, the current product list and the inventory
    /// agent. The steps are public, but each depends on what earlier steps left in those fields and
    /// in the tables, so the order used by Construir matters.
    /// </summary>
    public class P1ConstrutorDAL
    {
        /// <summary>
        /// Shared between steps and overwritten by each listing method, which clears it first. Only
        /// the most recent listing is visible to the insert steps that follow it.
        /// </summary>
        public List<string> lista = new List<string>();
        /// <summary>
        /// Filled by PopularDocInventario from the Clifor table and written as the agent of every
        /// inventory pseudo-item. It is not reset between runs.
        /// </summary>
        public string umAgente = ""; 

        /// <summary>
        /// Lower bound, inclusive, for SPED and MV product codes. The comparison is between
        /// strings, not numbers.
        /// </summary>
        public string codigoInferior = "";
        /// <summary>
        /// Upper bound, inclusive. With the defaults "" and "z", every code that sorts at or below
        /// "z" is taken.
        /// </summary>
        public string codigoSuperior = "z";

        /// <summary>
        /// Valida, extrai, limpa e constroi os dados do contribuinte
        /// </summary>
        public string Construir(string codContribuinte, string codigoInferior, string codigoSuperior)
        {
            // Stays empty on success. Any error leaves this method as an exception, not as
            // returned text.
            string retorno = "";

            // The range is copied into the fields before any step runs because the listing and
            // loading steps read this.codigoInferior and this.codigoSuperior rather than
            // arguments. A null bound makes the first Trim() on it throw, and that step wraps the
            // error.
            this.codigoInferior = codigoInferior;
            this.codigoSuperior = codigoSuperior;

            try
            {
                P1Contribuinte obj = new P1Contribuinte();
                obj.Codigo = codContribuinte;
                // The code treats any non-empty text returned here as a validation error and stops
                // before a connection is opened.
                retorno = P1ContribuinteDAL.Ler(obj);
                if (!retorno.Equals(""))
                {
                    // This exception is caught by the catch below, so the caller sees this text
                    // nested under the construction-failure message.
                    throw new Exception("P1ConstrutorDAL - Erros detectados.  \n" + retorno);
                }

                // One connection serves all steps. Each step closes its reader before the next
                // statement because the connection allows only one open reader at a time, unless
                // MARS is enabled in the connection string.
                using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    objConexao.Open();

                    // All steps run on this transaction. If a step throws, control leaves the
                    // using blocks without Commit, and disposing the SqlTransaction rolls the work
                    // back, including the deletes done by Limpeza.
                    using (SqlTransaction transacao = objConexao.BeginTransaction())
                    {
                        using (SqlCommand command = objConexao.CreateCommand())
                        {
                            // The command is bound to the transaction once and reused by all
                            // fourteen steps, which only swap CommandText and parameters.
                            // SqlClient refuses to run a command on a connection with a pending
                            // transaction unless the command carries that transaction.
                            command.Transaction = transacao;

                            // limpar dados antigos

                            Limpeza(command, codContribuinte);

                            // carregar lista com todos os códigos do Sped na faixa

                            ListarProdutosSped(command, codContribuinte);

                            // inicializar com Speds

                            InicialProdutosViaSped(command, codContribuinte);

                            // carregar lista com todos os códigos não catalogados

                            ListarProdutosFaltantes(command, codContribuinte);

                            // inicializar com faltantes

                            InicialProdutosViaXML(command, codContribuinte);

                            // carregar lista com todos os códigos catalogados

                            ListarProdutosTotal(command, codContribuinte);

                            // popular itens do inventário

                            PopularInventario(command, codContribuinte);

                            // popular materia prima com dados de XML

                            PopularDocXML(command, codContribuinte);

                            // popular materia prima com dados de SPED

                            PopularDocSped(command, codContribuinte);

                            // update fk de sped nos itens

                            UpdatarFKSped(command, codContribuinte);

                            // popular notas

                            PopularNotas(command, codContribuinte);

                            // popular documentos inventários

                            PopularDocInventario(command, codContribuinte);

                            // montar kardex

                            MontarKardex(command, codContribuinte);

                            // montar visões

                            MontarVisoes(command, codContribuinte);

                            // Runs only when every step has finished. PopularNotas runs before
                            // PopularDocInventario, so the INV pseudo-items never reach P1Notas.
                            // MontarKardex and MontarVisoes run after PopularDocInventario and so
                            // include them.
                            transacao.Commit();

                            // The log entry is written after Commit. If LoggDAL.Incluir throws,
                            // the rebuilt data stays committed, yet the caller still receives the
                            // wrapped exception.
                            LoggDAL.Incluir("P1Construtor", codContribuinte, "INCL", "");

                            return "";
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the inner message is kept, so the inner exception's type and stack trace do
                // not reach the caller. The messages nest, for example a step failure appears
                // under this construction-failure text.
                throw new Exception("P1ConstrutorDAL - Falha na construção de banco.  \n" + e.Message);
            }
        }

        private static void DefinirParametros(SqlCommand command, params SqlParameter[] parametros)
        {
            command.Parameters.Clear();
            command.Parameters.AddRange(parametros);
        }

        /// <summary>
        /// Limpa banco de dados
        /// </summary>
        public string Limpeza(SqlCommand command, string codContribuinte)
        {
            string retorno = "";

            try
            {
                // Deletes the contributor's rows from five P1 tables in turn, matching on the
                // trimmed code, and leaves other contributors untouched. Each delete has its own
                // try, so the message names the table that failed, and the first failure stops the
                // deletes that follow.
                string cmd = " delete from P1Visoes where Contribuinte = @Contribuinte ";
                command.CommandText = cmd;
                DefinirParametros(command, new SqlParameter("@Contribuinte", codContribuinte.Trim()));
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na limpeza de visões. \n" + e.Message);
            }

            try
            {
                string cmd = " delete from P1Inventarios where Contribuinte = @Contribuinte ";
                command.CommandText = cmd;
                DefinirParametros(command, new SqlParameter("@Contribuinte", codContribuinte.Trim()));
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na limpeza de inventário. \n" + e.Message);
            }

            try
            {
                string cmd = " delete from P1Notas where Contribuinte = @Contribuinte ";
                command.CommandText = cmd;
                DefinirParametros(command, new SqlParameter("@Contribuinte", codContribuinte.Trim()));
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na limpeza de notas. \n" + e.Message);
            }

            try
            {
                string cmd = " delete from P1NotasItens where Contribuinte = @Contribuinte ";
                command.CommandText = cmd;
                DefinirParametros(command, new SqlParameter("@Contribuinte", codContribuinte.Trim()));
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na limpeza de itens de notas. \n" + e.Message);
            }

            try
            {
                string cmd = " delete from P1Produtos where Contribuinte = @Contribuinte ";
                command.CommandText = cmd;
                DefinirParametros(command, new SqlParameter("@Contribuinte", codContribuinte.Trim()));
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na limpeza de produtos. \n" + e.Message);
            }

            // retorno is never changed, so a finished clean-up returns an empty string.
            return retorno;
        }

        /// <summary>
        /// Carregar lista com todos os códigos de produtos do Sped
        /// </summary>
        public string ListarProdutosSped(SqlCommand command, string codContribuinte)
        {
            // After this call lista holds only SPED codes. ListarProdutosFaltantes clears it again
            // before InicialProdutosViaXML reads it.
            lista.Clear();

            string retorno = "";

            try
            {
                string cmd = " select distinct trim(cod_item) as Produto from SpfReg0200 ";
                // between is inclusive at both ends and compares text. With Inferior "100" and
                // Superior "199", the code "1000" is taken because it sorts between them, and "2"
                // is not taken.
                cmd = cmd + " where cod_item between @Inferior and @Superior ";

                SqlDataReader leitor = null;
                command.CommandText = cmd;
                DefinirParametros(command,
                    new SqlParameter("@Inferior", this.codigoInferior.Trim()),
                    new SqlParameter("@Superior", this.codigoSuperior.Trim()));
                leitor = command.ExecuteReader();

                while (leitor.Read())
                {
                    // distinct is applied to the trimmed codes in SQL, and the reader trims again,
                    // so each code appears once and without surrounding blanks.
                    lista.Add(leitor["Produto"].ToString().Trim());
                }
                // The reader must be closed before the next step runs another statement on the
                // same connection.
                leitor.Close();
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na apanha de produtos via sped. \n" + e.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Inicializar com produtos do Sped
        /// </summary>
        public string InicialProdutosViaSped(SqlCommand command, string codContribuinte)
        {
            string retorno = "";

            try
            {

                string cmd = "";
                // Copies every SpfReg0200 record in the range into P1Produtos under this
                // contributor. There is no column list, so values go to the table's columns by
                // position, and the select order must follow the column order of P1Produtos.
                cmd += " insert into P1Produtos select  ";
                cmd = cmd + " @Contribuinte, ";
                cmd += " trim(SpfReg0200.cod_item) as Codigo,  ";
                // coalesce turns missing text into '' and a missing ICMS rate into 0, so these
                // catalogue fields carry no nulls.
                cmd += " coalesce(SpfReg0200.descr_item, ''),  ";
                cmd += " coalesce(SpfReg0200.cod_barra,  ''), ";
                cmd += " coalesce(SpfReg0200.cod_ant_item,  ''), ";
                cmd += " coalesce(SpfReg0200.unid_inv, ''), ";
                cmd += " coalesce(SpfReg0200.tipo_item, ''), ";
                cmd += " coalesce(SpfReg0200.cod_ncm, ''), ";
                cmd += " coalesce(SpfReg0200.ex_ipi, ''), ";
                cmd += " coalesce(SpfReg0200.cod_gen, ''), ";
                cmd += " coalesce(SpfReg0200.cod_lst,  ''), ";
                cmd += " coalesce(SpfReg0200.aliq_icms, 0),   ";
                cmd += " coalesce(SpfReg0200.cest, '')   ";
                cmd += " from SpfReg0200 ";
                // SpfReg0200 is not filtered by contributor and not deduplicated. Two records with
                // the same code in range produce two catalogue rows.
                cmd += " where SpfReg0200.cod_item is not null ";
                cmd = cmd + "   and cod_item between @Inferior and @Superior ";

                command.CommandText = cmd;
                DefinirParametros(command,
                    new SqlParameter("@Contribuinte", codContribuinte.Trim()),
                    new SqlParameter("@Inferior", this.codigoInferior.Trim()),
                    new SqlParameter("@Superior", this.codigoSuperior.Trim()));
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na carga inicial via sped de produtos. \n" + e.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Carregar lista com todos os códigos de produtos faltantes não cadastrados no Sped
        /// </summary>
        public string ListarProdutosFaltantes(SqlCommand command, string codContribuinte)
        {
            // Reloads lista so that it holds only codes that appear on MV items but are missing
            // from the contributor's catalogue.
            lista.Clear();

            string retorno = "";

            try
            {
                string cmd = "";
                cmd += "   select distinct Produto ";
                cmd += "     from MVItens ";
                // InicialProdutosViaSped ran just before this query, so the not-in test leaves
                // only the codes known from notes alone. P1Produtos codes are never null here
                // because the SPED insert skips null cod_item, and NOT IN therefore filters as
                // written.
                cmd += "	where Produto not in (select distinct P1Produtos.Codigo ";
                cmd += "	                        from P1Produtos ";
                cmd = cmd + "	                       where P1Produtos.Contribuinte = @Contribuinte) ";
                // The same inclusive text range applies to MV codes as to SPED codes.
                cmd = cmd + "    and Produto between @Inferior and @Superior ";

                SqlDataReader leitor = null;
                command.CommandText = cmd;
                DefinirParametros(command,
                    new SqlParameter("@Contribuinte", codContribuinte.Trim()),
                    new SqlParameter("@Inferior", this.codigoInferior.Trim()),
                    new SqlParameter("@Superior", this.codigoSuperior.Trim()));
                leitor = command.ExecuteReader();

                while (leitor.Read())
                {
                    lista.Add(leitor["Produto"].ToString().Trim());
                }
                leitor.Close();
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na apanha de produtos faltantes. \n" + e.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Inicializar produtos faltantes
        /// </summary>
        public string InicialProdutosViaXML(SqlCommand command, string codContribuinte)
        {
            string retorno = "";

            try
            {

                string cmd = "";

                // Inserts one catalogue row per code in lista. It relies on
                // ListarProdutosFaltantes having filled lista just before; with an empty list
                // nothing is inserted.
                foreach (string umProduto in lista)
                {
                    cmd = "";
                    cmd += " insert into P1Produtos  ";
                    // top 1 keeps one row per code even when the product appears on many MV items.
                    // With no order by, the item that supplies name, unit and CEST is whichever
                    // the server returns first.
                    cmd += " select top 1 ";
                    cmd = cmd + " @Contribuinte, ";
                    cmd += " trim(MVItens.Produto) as Produto,  ";
                    cmd += " coalesce(MVItens.Nome, ''),  ";
                    // By position, the MV code goes where SPED rows place cod_barra, and 'SEM
                    // GTIN' goes where they place cod_ant_item.
                    cmd += " coalesce(MVItens.Produto,  ''), ";
                    cmd += " 'SEM GTIN', ";
                    cmd += " coalesce(MVItens.Unidade, ''), ";
                    // 'REV' fills the slot of tipo_item. The four empty strings fill the NCM,
                    // ex_ipi, cod_gen and cod_lst slots, and '0' fills the rate slot.
                    cmd += " 'REV', ";
                    cmd += " '', ";
                    cmd += " '',  ";
                    cmd += " '',  ";
                    cmd += " '',  ";
                    cmd += " '0', ";
                    cmd += " coalesce(MVItens.cest, '')   ";
                    cmd += " from MVItens ";
                    cmd = cmd + " where MVItens.Produto  = @Produto ";
                    command.CommandText = cmd;
                    DefinirParametros(command,
                        new SqlParameter("@Contribuinte", codContribuinte.Trim()),
                        new SqlParameter("@Produto", umProduto.Trim()));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na carga inicial de produtos via xml. \n" + e.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Carregar lista com todos os produtos
        /// </summary>
        public string ListarProdutosTotal(SqlCommand command, string codContribuinte)
        {
            // Rebuilds lista with every code now in the contributor's catalogue, from SPED and MV
            // alike. This is the list that every later per-product step walks. It has no range
            // filter of its own, but both catalogue inserts were limited to the range.
            lista.Clear();

            string retorno = "";

            try
            {

                string cmd = "";
                cmd += "   select distinct Codigo ";
                cmd += "     from P1Produtos ";
                cmd = cmd + "	where Contribuinte = @Contribuinte ";

                SqlDataReader leitor = null;
                command.CommandText = cmd;
                DefinirParametros(command, new SqlParameter("@Contribuinte", codContribuinte.Trim()));
                leitor = command.ExecuteReader();

                while (leitor.Read())
                {
                    lista.Add(leitor["Codigo"].ToString().Trim());
                }
                leitor.Close();

            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na apanha total de produtos. \n" + e.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Popular Inventário - sem calcular
        /// </summary>
        public string PopularInventario(SqlCommand command, string codContribuinte)
        {
            string retorno = "";

            try
            {
                string cmd = "";
                // Runs one insert per catalogued code. It copies each SPED inventory line (H010)
                // for that code together with the date of its parent header (H005).
                foreach (string umProduto in lista)
                {
                    cmd = "";
                    cmd += " insert into P1Inventarios ";
                    cmd += " select ";
                    cmd = cmd + " @Contribuinte, ";
                    cmd += " SpfRegH010.cod_item, ";
                    // A header without a date falls back to the server's current date, and a
                    // missing quantity falls back to '0'.
                    cmd += " coalesce(SpfRegH005.dt_inv, getdate()),  ";
                    cmd += " coalesce(SpfRegH010.qtd,  '0'), ";
                    // No balance is computed here. The slot after the counted quantity is loaded
                    // as '0', and the last slot takes the inventory unit.
                    cmd += " '0', ";
                    cmd += " coalesce(SpfRegH010.unid, '') ";
                    // The comma join with id_pai = id acts as an inner join, so an H010 line
                    // without its header is skipped. The SPED tables are not filtered by
                    // contributor, so every H010 line carrying the code is copied.
                    cmd += "   from SpfRegH010, SpfRegH005 ";
                    cmd = cmd + " 	where SpfRegH010.cod_item  = @Produto ";
                    cmd += "    and SpfRegH010.id_pai = SpfRegH005.id ";

                    command.CommandText = cmd;
                    DefinirParametros(command,
                        new SqlParameter("@Contribuinte", codContribuinte.Trim()),
                        new SqlParameter("@Produto", umProduto.Trim()));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na população do inventário. \n" + e.Message);
            }

            return retorno;
        }



        /// <summary>
        /// Loads into P1NotasItens every qualifying MV note item for each catalogued product, one
        /// insert per code in lista. Each item is stamped with the product's opening balance, taken
        /// from the product's earliest inventory row.
        /// </summary>
        public string PopularDocXML(SqlCommand command, string codContribuinte)
        {

            SqlDataReader leitor = null;
            string retorno = "";

            try
            {
                string anterior = "";
                // Reset for each code so that a product without inventory gets 0 rather than the
                // previous product's balance.
                decimal saldoAnterior = 0;

                string cmd = "";
                foreach (string umItem in lista)
                {
                    saldoAnterior = 0;
                    if (!umItem.Equals(anterior))
                    {
                        cmd = "";
                        // top 1 with order by Produto, Data returns the quantity of the earliest
                        // inventory row. For example, an earlier row with 40 and a later row with
                        // 55 give 40.
                        cmd += "select top 1 ";
                        cmd += " Quantidade as Saldo  ";
                        cmd += " from P1Inventarios ";
                        cmd = cmd + " where P1Inventarios.Contribuinte  = @Contribuinte ";
                        cmd = cmd + "   and P1Inventarios.Produto = @Produto ";
                        cmd += " order by Produto, Data ";
                        command.CommandText = cmd;
                        DefinirParametros(command,
                            new SqlParameter("@Contribuinte", codContribuinte.Trim()),
                            new SqlParameter("@Produto", umItem.Trim()));
                        leitor = command.ExecuteReader();

                        while (leitor.Read())
                        {
                            // The loop runs at most once because of top 1. The quantity passes
                            // through its text form, and a value decimal.Parse rejects aborts the
                            // whole build.
                            saldoAnterior = decimal.Parse(leitor["Saldo"].ToString());
                        }
                    }
                    leitor.Close();

                    cmd = "";
                    // There is no column list, so the select order must match the column order of
                    // P1NotasItens. PopularDocSped and PopularDocInventario fill the same 25 slots
                    // in the same sequence.
                    cmd += " insert into P1NotasItens select   ";
                    cmd = cmd + " @Contribuinte, ";
                    cmd += "  MVClifor.Clifor as Agente,   ";
                    cmd += "  MV.Serie,   ";
                    cmd += "  MV.Numero,   ";
                    cmd += "  MVItens.Item,   ";
                    cmd += "  MVItens.Seq,  ";
                    cmd += "  null, ";
                    cmd += "  MV.DataEmissao,  ";
                    cmd += "  MV.Fato, ";
                    cmd += "  MVItens.Valor,  ";
                    cmd += "  MVItens.Quantidade,  ";
                    cmd += "  MVItens.Produto,   ";
                    cmd += "  MVItens.Nome,   ";
                    cmd += "  substring (MVItens.CFOP, 1, 4),    ";
                    // Each tax comes from a scalar subquery on MVImpostos, matched by item
                    // sequence and tax code ('ICMS', 'ICMR', 'SIMPLES'). An item without that tax
                    // gets 0. Two rows for the same item and code make the subquery fail and roll
                    // the build back.
                    cmd += "  coalesce((select coalesce(MVImpostos.Valor, 0) from MVImpostos where MVImpostos.SeqItem = MVItens.Seq and MVImpostos.Imposto = 'ICMS'), 0) as ICMS,   ";
                    cmd += "  coalesce((select coalesce(MVImpostos.Valor, 0) from MVImpostos where MVImpostos.SeqItem = MVItens.Seq and MVImpostos.Imposto = 'ICMR'), 0) as ST,   ";
                    cmd += "  coalesce((select coalesce(MVImpostos.Valor, 0) from MVImpostos where MVImpostos.SeqItem = MVItens.Seq and MVImpostos.Imposto = 'SIMPLES'), 0) as Simples,  ";
                    // The three recalculated-tax slots start at '0'. PopularNotas later sums them
                    // as they are.
                    cmd += "  '0', '0', '0',  ";
                    // Any entry becomes type 'ENT'. An exit of species NFE, NFEC or CTE keeps its
                    // upper-cased species, and any other exit species becomes 'NFE'. For example,
                    // an exit with species 'cte' gives 'CTE', and one with 'nfce' gives 'NFE'.
                    cmd += "  case  ";
                    cmd += "    when upper(Fato) = 'ENT' then 'ENT'  ";
                    cmd += "    when upper(mv.EspecieNota) not in ('NFE', 'NFEC', 'CTE') then 'NFE'  ";
                    cmd += "    else upper(mv.EspecieNota)  ";
                    cmd += "  end as EspecieNota,  ";
                    // Every item of the product receives the same @Saldo. MontarKardex reads it
                    // only from the first row of each product in its sort order.
                    cmd += "  @Saldo, ";
                    // The quantity is split by fact. For example, quantity 5 on an 'ENT' note
                    // gives Entrada 5 and Saida 0, and on a 'SAI' note it gives Entrada 0 and
                    // Saida 5.
                    cmd += " case ";
                    cmd += "  when MV.Fato = 'ENT' then MVItens.Quantidade ";
                    cmd += "  else '0' ";
                    cmd += " end as Entrada, ";
                    cmd += " case ";
                    cmd += "  when MV.Fato = 'SAI' then MVItens.Quantidade ";
                    cmd += "  else '0' ";
                    cmd += " end as Saida, ";
                    cmd += " '0'  ";
                    // The comma joins act as inner joins. An item is taken only if its note has an
                    // MVClifor row, and a note with two MVClifor rows repeats each of its items.
                    cmd += "  from P1Produtos, MV, MVClifor, MVItens   ";
                    cmd += "     where    ";
                    cmd += "     P1Produtos.Codigo = @Produto ";
                    cmd += "     and (MV.Fato = 'SAI' or MV.Fato = 'ENT')   ";
                    cmd += "     and MVClifor.SeqNota = MV.Seq   ";
                    cmd += "     and MVItens.SeqNota = MV.Seq   ";
                    cmd += "     and MVItens.Produto = P1Produtos.Codigo    ";
                    cmd = cmd + "     and P1Produtos.Contribuinte = @Contribuinte ";
                    // Only notes with Status 'N', a TipoNota other than 'S' and a Fato of ENT or
                    // SAI qualify. MV rows are tied to the contributor only through the catalogue
                    // code.
                    cmd += "     and MV.Status = 'N'   ";
                    cmd += "     and MV.TipoNota <> 'S'   ";
                    cmd += "     order by 3, 4  ";


                    command.CommandText = cmd;
                    // Clears and adds the parameters by hand, with the same effect as
                    // DefinirParametros. @Saldo is passed as a decimal.
                    command.Parameters.Clear();

                    command.Parameters.Add(new SqlParameter("@Contribuinte", codContribuinte.Trim()));
                    command.Parameters.Add(new SqlParameter("@Produto", umItem.Trim()));
                    command.Parameters.Add(new SqlParameter("@Saldo", saldoAnterior));

                    command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na população de itens de notas via XML. \n" + e.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Adds items from SPED exit documents (C100 lines with their C170 items) to P1NotasItens,
        /// but only for documents that are not yet present, judged by date, series and number.
        /// </summary>
        public string PopularDocSped(SqlCommand command, string codContribuinte)
        {
            string retorno = "";

            try
            {
                string cmd = "";
                // The statement does not use the loop's code, so each pass runs the same insert,
                // and an empty lista skips it entirely. Because of the count test, a document
                // already loaded from MV blocks its SPED copy, and passes after the first find the
                // documents already present.
                foreach (string umItem in lista)
                {
                    cmd = "";
                    cmd += " insert into P1NotasItens select ";
                    cmd = cmd + " @Contribuinte, ";
                    cmd += "  SpfRegC100.cod_part as Agente,   ";
                    cmd += "  SpfRegC100.ser,   ";
                    cmd += "  SpfRegC100.num_doc,   ";
                    cmd += "  SpfRegC170.num_item,   ";
                    cmd += "  null, ";
                    cmd += "  SpfRegC170.id,  ";
                    cmd += "  SpfRegC100.dt_doc,  ";
                    // The filter ind_oper = '1' below limits the rows to exits, so this case
                    // yields 'SAI' for every inserted row.
                    cmd += "  case  ";
                    cmd += "    when SpfRegC100.ind_oper = '0' then 'ENT'  ";
                    cmd += "    when SpfRegC100.ind_oper = '1' then 'SAI'  ";
                    cmd += "    else SpfRegC100.ind_oper ";
                    cmd += "  end,  ";
                    cmd += "  SpfRegC170.vl_item,  ";
                    cmd += "  SpfRegC170.qtd,  ";
                    cmd += "  SpfRegC170.cod_item,   ";
                    cmd += "  SpfRegC170.descr_compl as ProdutoNome,    ";
                    cmd += "  SpfRegC170.cfop,    ";
                    cmd += "  SpfRegC170.vl_icms as ICMS,   ";
                    cmd += "  SpfRegC170.vl_icms_st as ST,   ";
                    // The Simples slot takes vl_icms, the same value that goes into the ICMS slot.
                    cmd += "  SpfRegC170.vl_icms as Simples,  ";
                    cmd += "  '0', '0', '0',  ";
                    // The type is the fixed text 'NFe'. The four zeros are the balance slots,
                    // which MontarKardex fills later.
                    cmd += "  'NFe',  ";
                    cmd += "  '0', '0', '0', '0' ";
                    cmd += "  from SpfReg0200, SpfRegC100, SpfRegC170  ";
                    cmd += "    where    ";
                    // The rows kept are exit documents with cod_sit 'N' and items with ind_mov 'S'
                    // whose code exists in SpfReg0200. These tables are not filtered by
                    // contributor or code range.
                    cmd += "    SpfRegC100.ind_oper = '1'    ";
                    cmd += "    and SpfRegC170.id_pai = SpfRegC100.id  ";
                    cmd += "    and SpfRegC170.cod_item = SpfReg0200.cod_item    ";
                    cmd += "    and SpfRegC100.cod_sit = 'N'   ";
                    cmd += "    and SpfRegC170.ind_mov = 'S'   ";
                    cmd += "    and SpfReg0200.cod_item = SpfRegC170.cod_item    ";
                    // A document counts as present when this contributor already has an item with
                    // the same date, series and number. Only a count of zero lets its SPED items
                    // in.
                    cmd += "    and (select count(*)   ";
                    cmd += "           from P1NotasItens  ";
                    cmd += "          where P1NotasItens.Data = SpfRegC100.dt_doc  ";
                    cmd += "            and P1NotasItens.Serie = SpfRegC100.ser  ";
                    cmd += "            and P1NotasItens.Numero = SpfRegC100.num_doc  ";
                    cmd = cmd + "            and P1NotasItens.Contribuinte = @Contribuinte ";
                    cmd += "         ) < 1  ";
                    cmd += "     order by 1, 4  ";

                    command.CommandText = cmd;
                    DefinirParametros(command, new SqlParameter("@Contribuinte", codContribuinte.Trim()));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na população de itens de notas via Sped. \n" + e.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Adds one pseudo-item for each inventory row of each catalogued product, so that stock
        /// counts enter the kardex beside real note items.
        /// </summary>
        public string PopularDocInventario(SqlCommand command, string codContribuinte)
        {
            string retorno = "";

            SqlDataReader leitor = null;
            string cmd = "";
            try
            {
                cmd = "";
                // Takes one agent code from Clifor. There is no order by, so the row chosen is
                // whichever the server returns first. The command still carries the previous
                // step's parameters, which this text does not use.
                cmd += "select top 1 ";
                cmd += " Codigo  ";
                cmd += " from Clifor ";

                command.CommandText = cmd;
                leitor = command.ExecuteReader();
                while (leitor.Read())
                {
                    // If Clifor is empty, umAgente keeps its earlier value, which is "" on a new
                    // instance.
                    umAgente = leitor["Codigo"].ToString();
                }
                leitor.Close();
                cmd = "";

                // Walks the full catalogue list left by ListarProdutosTotal. A product without
                // inventory rows inserts nothing.
                foreach (string umItem in lista)
                {
                    cmd = "";
                    cmd += " insert into P1NotasItens select ";
                    cmd = cmd + " @Contribuinte, ";
                    cmd = cmd + "  @Agente,   "; 
                    // Series 'INV' is the mark by which PopularNotas excludes these rows and
                    // MontarKardex recognises them. The number and item slots are '0', and both id
                    // slots are null.
                    cmd += "  'INV', ";
                    cmd += "  '0',   ";
                    cmd += "  '0',   ";
                    cmd += "  null, ";
                    cmd += "  null,  ";
                    cmd += "  Data,  ";
                    // These rows start as 'SAI', with the counted quantity in the quantity slot
                    // and zero balances. MontarKardex rewrites Fato, Entrada, Saida and the
                    // balances for INV rows.
                    cmd += "  'SAI',  "; 
                    cmd += "  '0',  ";
                    cmd += "  Quantidade, ";
                    cmd = cmd + "  @Produto, ";
                    cmd += "  pr.Nome as ProdutoNome,    ";
                    cmd += "  '',    ";
                    cmd += "  '0' as ICMS,   ";
                    cmd += "  '0' as ST,   ";
                    cmd += "  '0' as Simples,  ";
                    cmd += "  '0', '0', '0',  ";
                    cmd += "  'NFE',  ";
                    cmd += "  '0', '0', '0', '0' ";
                    // The name comes from the Produtos table. An inventory row whose code has no
                    // Produtos row produces no pseudo-item.
                    cmd += "  from P1Inventarios, Produtos pr ";
                    cmd = cmd + "    where P1Inventarios.Contribuinte = @Contribuinte ";
                    cmd = cmd + "      and P1Inventarios.Produto = @Produto ";
                    cmd += "      and pr.Codigo = P1Inventarios.Produto ";
                    cmd += "  order by Produto, Data ";
                    command.CommandText = cmd;
                    DefinirParametros(command,
                        new SqlParameter("@Contribuinte", codContribuinte.Trim()),
                        new SqlParameter("@Agente", umAgente.Trim()),
                        new SqlParameter("@Produto", umItem.Trim()));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na população de itens de notas via inventário. \n" + e.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Fills IdSpedItem on the contributor's note items with the id of the C170 line whose
        /// parent C100 has the same date, series and number, and whose item number matches NumItem.
        /// </summary>
        public string UpdatarFKSped(SqlCommand command, string codContribuinte)
        {
            string retorno = "";

            try
            {
                string cmd = "";
                // The statement does not depend on the loop's code, so each pass rewrites the same
                // rows, and an empty lista skips the update entirely.
                foreach (string umProduto in lista)
                {
                    cmd = "";
                    // Items without a matching SPED line get null, and MontarVisoes counts that
                    // state. More than one matching C170 line makes the scalar subquery fail and
                    // rolls the build back.
                    cmd += " update P1NotasItens set IdSpedItem = (  ";
                    cmd += "   select SpfRegC170.id  ";
                    cmd += "     from SpfRegC170, SpfRegC100  ";
                    cmd += " 	  where  ";
                    cmd += "      P1NotasItens.Data = SpfRegC100.dt_doc ";
                    cmd += "      and P1NotasItens.Serie = SpfRegC100.ser ";
                    cmd += "      and P1NotasItens.Numero = SpfRegC100.num_doc ";
                    cmd += "      and P1NotasItens.NumItem = SpfRegC170.num_item ";
                    cmd += "      and SpfRegC170.id_pai = SpfRegC100.id ";
                    cmd = cmd + "      and P1NotasItens.Contribuinte = @Contribuinte ";
                    cmd += " 	) ";
                    cmd = cmd + " where P1NotasItens.Contribuinte = @Contribuinte; ";

                    command.CommandText = cmd;
                    DefinirParametros(command, new SqlParameter("@Contribuinte", codContribuinte.Trim()));

                    command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na colocação de FK de Sped nos documentos fiscais. \n" + e.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Collapses the contributor's note items into one P1Notas row per note and sums values,
        /// quantities, taxes and balance columns. A note is a run of consecutive items that share
        /// agent, series, number and date.
        /// </summary>
        public string PopularNotas(SqlCommand command, string codContribuinte)
        {
            SqlDataReader leitor = null;
            string retorno = "";

            // The item keys are buffered in a DataTable because the reader must be closed before
            // the per-item selects and the inserts can run on the same connection.
            DataTable dt = new DataTable();

            dt.Columns.Add("Id", typeof(Int64));
            dt.Columns.Add("Agente", typeof(String));
            dt.Columns.Add("Serie", typeof(String));
            dt.Columns.Add("Numero", typeof(Int32));
            dt.Columns.Add("Data", typeof(DateTime));

            try
            {
                string cmd = "";

                cmd += "select  distinct ";
                cmd += " Id,  ";
                cmd += " Agente,  ";
                cmd += " Serie,  ";
                cmd += " Numero,  ";
                cmd += " Data  ";
                cmd += " from P1NotasItens ";
                cmd = cmd + " where P1NotasItens.Contribuinte  = @Contribuinte ";
                // INV pseudo-items are excluded. They are also added only later, by
                // PopularDocInventario.
                cmd += "   and Serie <> 'INV' ";
                // This ordering places the items of one note next to each other, which the break
                // test below requires. Id is unique per item, so distinct merges nothing.
                cmd += " order by Agente, Serie, Numero, Data ";

                command.CommandText = cmd;
                DefinirParametros(command, new SqlParameter("@Contribuinte", codContribuinte.Trim()));
                leitor = command.ExecuteReader();


                while (leitor.Read())
                {
                    // Id and Numero go through int.Parse. An id above Int32.MaxValue or a note
                    // number that is not numeric throws and aborts the build.
                    dt.Rows.Add(int.Parse(leitor["Id"].ToString()),
                                leitor["Agente"].ToString(),
                                leitor["Serie"].ToString(),
                                int.Parse(leitor["Numero"].ToString()),
                                DateTime.Parse(leitor["Data"].ToString()));
                }

                leitor.Close();
                // This sentinel row differs from every real key, so the last real note is written
                // when the loop reaches it. The select for its id is expected to add nothing.
                dt.Rows.Add(999999999, "", "", 999999, DateTime.Now);

                string kAgente = "";
                string kSerie = "";
                int kNumero = 0;
                DateTime kData = DateTime.MinValue;
                string kTipoFato = "";
                decimal acmValor = 0;
                decimal acmQuantidade = 0;
                int acmItens = 0;
                string acmCFOP = "";

                decimal acmValorSt = 0;
                decimal acmValorIcms = 0;
                decimal acmValorSimples = 0;

                decimal acmValorSt2 = 0;
                decimal acmValorIcms2 = 0;

                decimal acmValorSimples2 = 0;

                decimal acmSaldoAnterior = 0;

                decimal acmEntrada = 0;
                decimal acmSaida = 0;
                decimal acmSaldo = 0;
                string tipo = "";

                foreach (DataRow linha in dt.Rows)
                {
                    int umCodigo = int.Parse(linha["Id"].ToString());

                    string lAgente = linha["Agente"].ToString();
                    string lSerie = linha["Serie"].ToString();
                    int lNumero = int.Parse(linha["Numero"].ToString());
                    DateTime lData = DateTime.Parse(linha["Data"].ToString());

                    // A new note starts when agent, series or number changes, or when the date
                    // changes. For example, the rows (A,1,10,d1), (A,1,10,d1), (A,1,11,d1) and the
                    // sentinel produce a note for number 10 with 2 items and then a note for
                    // number 11 with 1 item.
                    if (!(lAgente.Equals(kAgente)
                        && lSerie.Equals(kSerie)
                        && lNumero == kNumero) || lData != kData)
                    {

                        // The first row only records its key, because nothing has been accumulated
                        // yet.
                        if (!kAgente.Equals(""))
                        {
                            cmd = "";
                            cmd += " insert into P1Notas ( ";
                            cmd += "  Contribuinte, ";
                            cmd += "  Agente,   ";
                            cmd += "  Serie,   ";
                            cmd += "  Numero,   ";
                            cmd += "  IdMV,  ";
                            cmd += "  IdSped, ";
                            cmd += "  Data,  ";
                            cmd += "  Fato, ";
                            cmd += "  Valor,  ";
                            cmd += "  Quantidade,  ";
                            cmd += "  Itens,   ";
                            cmd += "  CFOP,   ";
                            cmd += "  ValorICMS,   ";
                            cmd += "  ValorST,   ";
                            cmd += "  ValorSimples,  ";
                            cmd += "  ValorICMSRecalc,  ";
                            cmd += "  ValorSTRecalc, ";
                            cmd += "  ValorSimplesRecalc,  ";
                            cmd += "  Tipo, ";
                            cmd += "  SaldoAnterior,  ";
                            cmd += "  Entrada,  ";
                            cmd += "  Saida,  ";
                            cmd += "  SaldoAtual ";
                            cmd += " ) values ( ";
                            cmd += "  @Contribuinte, ";
                            cmd += "  @Agente,   ";
                            cmd += "  @Serie,   ";
                            cmd += "  @Numero,   ";
                            cmd += "  null,  ";
                            cmd += "  null, ";
                            cmd += "  @Data,  ";
                            cmd += "  @Fato, ";
                            cmd += "  @Valor,  ";
                            cmd += "  @Quantidade,  ";
                            cmd += "  @Itens,   ";
                            cmd += "  @CFOP,   ";
                            cmd += "  @ValorICMS,   ";
                            cmd += "  @ValorST,   ";
                            cmd += "  @ValorSimples,  ";
                            cmd += "  @ValorICMSRecalc,  ";
                            cmd += "  @ValorSTRecalc, ";
                            cmd += "  @ValorSimplesRecalc,  ";
                            cmd += "  @Tipo, ";
                            cmd += "  @SaldoAnterior,  ";
                            cmd += "  @Entrada,  ";
                            cmd += "  @Saida,  ";
                            cmd += "  @SaldoAtual ";
                            cmd += " ) ";
                            command.CommandText = cmd;
                            command.Parameters.Clear();

                            command.Parameters.Add(new SqlParameter("@Contribuinte", codContribuinte));
                            command.Parameters.Add(new SqlParameter("@Agente", kAgente));
                            command.Parameters.Add(new SqlParameter("@Serie", kSerie));
                            command.Parameters.Add(new SqlParameter("@Numero", kNumero));
                            command.Parameters.Add(new SqlParameter("@Data", kData));
                            // Fato, CFOP and Tipo are not sums. They hold the values of the last
                            // item read for the note.
                            command.Parameters.Add(new SqlParameter("@Fato", kTipoFato));

                            command.Parameters.Add(new SqlParameter("@Valor", acmValor));
                            command.Parameters.Add(new SqlParameter("@Quantidade", acmQuantidade));
                            command.Parameters.Add(new SqlParameter("@Itens", acmItens));
                            command.Parameters.Add(new SqlParameter("@CFOP", acmCFOP));
                            command.Parameters.Add(new SqlParameter("@ValorICMS", acmValorIcms));
                            command.Parameters.Add(new SqlParameter("@ValorSimples", acmValorSimples));
                            command.Parameters.Add(new SqlParameter("@ValorST", acmValorSt));
                            command.Parameters.Add(new SqlParameter("@ValorICMSRecalc", acmValorIcms2));
                            command.Parameters.Add(new SqlParameter("@ValorSimplesRecalc", acmValorSimples2));
                            command.Parameters.Add(new SqlParameter("@ValorSTRecalc", acmValorSt2));
                            command.Parameters.Add(new SqlParameter("@Tipo", tipo));
                            command.Parameters.Add(new SqlParameter("@SaldoAnterior", acmSaldoAnterior));
                            command.Parameters.Add(new SqlParameter("@Entrada", acmEntrada));
                            command.Parameters.Add(new SqlParameter("@Saida", acmSaida));
                            command.Parameters.Add(new SqlParameter("@SaldoAtual", acmSaldo));

                            command.ExecuteNonQuery();

                            // The key moves to the current row, and the sums reset before this
                            // row's own values are added below. CFOP, fact and type are not reset,
                            // because the next read overwrites them.
                            kAgente = lAgente;
                            kSerie = lSerie;
                            kNumero = lNumero;
                            kData = lData;

                            acmValor = 0;
                            acmQuantidade = 0;
                            acmItens = 0;
                            acmValorIcms = 0;
                            acmValorSt = 0;
                            acmValorSimples = 0;

                            acmValorIcms2 = 0;
                            acmValorSt2 = 0;
                            acmValorSimples2 = 0;

                            acmSaldoAnterior = 0;
                            acmEntrada = 0;
                            acmSaida = 0;
                            acmSaldo = 0;
                        }
                        else
                        {
                            kAgente = lAgente;
                            kSerie = lSerie;
                            kNumero = lNumero;
                            kData = lData;
                        }
                    }

                    cmd = "";
                    cmd += "select  ";
                    cmd += " Agente,  ";
                    cmd += " Serie,  ";
                    cmd += " Numero,  ";
                    cmd += " Data,  ";
                    cmd += " Fato,  ";
                    cmd += " Valor,  ";
                    cmd += " Quantidade,  ";
                    cmd += " CFOP,  ";
                    cmd += " ValorICMS,  ";
                    cmd += " ValorST,  ";
                    cmd += " ValorSimples,  ";
                    cmd += " ValorICMSRecalc,  ";
                    cmd += " ValorSTRecalc,  ";
                    cmd += " ValorSimplesRecalc,  ";
                    cmd += " Tipo,  ";
                    cmd += " SaldoAnterior,  ";
                    cmd += " Entrada,  ";
                    cmd += " Saida,  ";
                    cmd += " SaldoAtual  ";
                    cmd += " from P1NotasItens ";
                    // The item id is concatenated as a number. The parameters left on the command
                    // from the last insert are not referenced by this text.
                    cmd = cmd + " where P1NotasItens.Id  = " + umCodigo.ToString();

                    command.CommandText = cmd;
                    leitor = command.ExecuteReader();
                    while (leitor.Read())
                    {
                        lAgente = leitor["Agente"].ToString();
                        lSerie = leitor["Serie"].ToString();
                        lNumero = int.Parse(leitor["Numero"].ToString());
                        lData = DateTime.Parse(leitor["Data"].ToString());
                        kTipoFato = leitor["Fato"].ToString();
                        acmCFOP = leitor["CFOP"].ToString();

                        tipo = leitor["Tipo"].ToString();

                        // Counts the items folded into the note. For example, two items of value
                        // 10 and 15 give the note Itens 2 and Valor 25.
                        acmItens++;
                        acmValor += decimal.Parse(leitor["Valor"].ToString());
                        acmQuantidade += decimal.Parse(leitor["Quantidade"].ToString());
                        acmValorIcms += decimal.Parse(leitor["ValorICMS"].ToString());
                        acmValorSt += decimal.Parse(leitor["ValorST"].ToString());
                        acmValorSimples += decimal.Parse(leitor["ValorSimples"].ToString());

                        acmValorIcms2 += decimal.Parse(leitor["ValorICMSRecalc"].ToString());
                        acmValorSt2 += decimal.Parse(leitor["ValorSTRecalc"].ToString());
                        acmValorSimples2 += decimal.Parse(leitor["ValorSimplesRecalc"].ToString());

                        acmSaldoAnterior += decimal.Parse(leitor["SaldoAnterior"].ToString());
                        acmEntrada += decimal.Parse(leitor["Entrada"].ToString());
                        acmSaida += decimal.Parse(leitor["Saida"].ToString());
                        acmSaldo += decimal.Parse(leitor["SaldoAtual"].ToString());
                    }
                    leitor.Close();
                }

            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na população de notas pelos seus itens. \n" + e.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Walks every note item of the contributor in order of product, date and fact and writes a
        /// running stock balance into each item: SaldoAnterior, Entrada, Saida and SaldoAtual. For
        /// INV and AJUS rows it also rewrites Fato.
        /// </summary>
        public string MontarKardex(SqlCommand command, string codContribuinte)
        {
            string retorno = "";

            SqlDataReader leitor = null;
            // The ids are buffered first so that the reader is closed before the per-row reads and
            // updates run on the same connection.
            List<int> umaLista = new List<int>();

            string cmd = "";
            try
            {

                cmd += " select id ";
                cmd += "   from P1NotasItens ";
                cmd = cmd + "  where Contribuinte = @Contribuinte ";
                // Text ordering puts 'ENT' before 'SAI', so on the same date the entries are
                // applied before the exits.
                cmd += "   order by Produto, Data, Fato ";
                command.CommandText = cmd;
                DefinirParametros(command, new SqlParameter("@Contribuinte", codContribuinte.Trim()));
                leitor = command.ExecuteReader();
                while (leitor.Read())
                {
                    umaLista.Add(int.Parse(leitor["id"].ToString()));
                }
                leitor.Close();

                cmd = "";

                // These variables carry the running balance from row to row. The balance restarts
                // only when the product changes or at an INV or AJUS row.
                string anteriorProduto = "";
                decimal saldoAnt = 0;
                decimal saldoAtu = 0;

                string produto = "";
                decimal saldoAnterior = 0;

                decimal saldoEntrada = 0;
                decimal saldoSaida = 0;
                decimal saldoCadastrado = 0;

                string serie = "";
                string tipoFato = "ENT";

                foreach (int umCodigo in umaLista)
                {
                    cmd = "";
                    cmd += " select ";
                    cmd += " RTRIM(Produto) as Produto,  ";
                    cmd += " Fato as Fato, ";
                    cmd += " Serie as Serie, ";
                    cmd += " SaldoAnterior as SaldoAnterior,  ";
                    cmd += " Entrada as Entrada,  ";
                    cmd += " Saida as Saida,  ";
                    cmd += " Quantidade  ";
                    cmd += " from P1NotasItens ";
                    cmd = cmd + " where  Id = " + umCodigo.ToString() + " ";
                    command.CommandText = cmd;
                    leitor = command.ExecuteReader();
                    while (leitor.Read())
                    {
                        produto = leitor["Produto"].ToString();
                        serie = leitor["Serie"].ToString().Trim();
                        tipoFato = leitor["Fato"].ToString();
                        saldoAnterior = decimal.Parse(leitor["SaldoAnterior"].ToString());
                        saldoEntrada = decimal.Parse(leitor["Entrada"].ToString());
                        saldoSaida = decimal.Parse(leitor["Saida"].ToString());
                        saldoCadastrado = decimal.Parse(leitor["Quantidade"].ToString());

                        // On the first row of a new product, the balance restarts from the
                        // SaldoAnterior stored on that row by its loading step. That is the
                        // opening inventory balance for MV items, and 0 for SPED and INV rows.
                        if (!produto.Equals(anteriorProduto))
                        {
                            saldoAnt = saldoAnterior;
                        }
                    }
                    leitor.Close();

                    // Inventory and adjustment rows are not movements. They are turned into the
                    // entry or exit that brings the balance to the counted quantity.
                    if (serie.Equals("AJUS") || serie.Equals("INV"))
                    {
                        // Here the base is the row's own stored SaldoAnterior, not the running
                        // balance.
                        saldoAnt = saldoAnterior;
                        // The three tests are exclusive. With a stored 10, a count of 10 gives ENT
                        // with 0 in and 0 out, a count of 12 gives ENT with Entrada 2, and a count
                        // of 7 gives SAI with Saida 3. SaldoAtual always ends equal to the count.
                        if (saldoCadastrado == saldoAnterior)
                        {
                            tipoFato = "ENT";
                            saldoEntrada = 0;
                            saldoSaida = 0;
                        }

                        if (saldoCadastrado > saldoAnt)
                        {
                            saldoEntrada = saldoCadastrado - saldoAnterior;
                            saldoSaida = 0;
                            tipoFato = "ENT";
                        }

                        if (saldoCadastrado < saldoAnt)
                        {
                            saldoSaida = saldoAnterior - saldoCadastrado;
                            saldoEntrada = 0;
                            tipoFato = "SAI";
                        }
                    }

                    // For an ordinary row, the movement comes from its stored Entrada and Saida.
                    // For example, a running 40 with Entrada 5 gives 45, and a following exit of 3
                    // gives 42.
                    saldoAtu = saldoAnt + saldoEntrada - saldoSaida;

                    cmd = "";
                    cmd += " update P1NotasItens set ";
                    cmd += " Fato = @Fato, ";
                    cmd += " SaldoAnterior = @SaldoAnt, ";
                    cmd += " Entrada = @Entrada, ";
                    cmd += " Saida = @Saida, ";
                    cmd += " SaldoAtual = @SaldoAt ";
                    cmd += " where  P1NotasItens.Id = @Doc ";
                    command.CommandText = cmd;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Fato", tipoFato));
                    command.Parameters.Add(new SqlParameter("@SaldoAnt", saldoAnt));
                    command.Parameters.Add(new SqlParameter("@Entrada", saldoEntrada));
                    command.Parameters.Add(new SqlParameter("@Saida", saldoSaida));
                    command.Parameters.Add(new SqlParameter("@SaldoAt", saldoAtu));
                    command.Parameters.Add(new SqlParameter("@Doc", umCodigo));
                    command.ExecuteNonQuery();

                    // The new balance becomes the next row's SaldoAnterior unless the next row
                    // starts a new product or is an INV or AJUS row.
                    saldoAnt = saldoAtu;
                    anteriorProduto = produto;
                }
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na montagem de kardex. \n" + e.Message);
            }

            leitor.Close();

            return retorno;
        }

        /// <summary>
        /// Sets QuantidadeCalculada on inventory rows to the kardex SaldoAtual of the note item
        /// with the same contributor, date and product.
        /// </summary>
        public string UpdatarInventario(SqlCommand command, string codContribuinte)
        {
            string retorno = "";

            try
            {
                string cmd = "";
                // The statement does not depend on the loop's code, so each pass repeats the same
                // update. An empty lista skips it.
                foreach (string umProduto in lista)
                {
                    cmd = "";
                    // The update has no where clause, so it touches every P1Inventarios row,
                    // whatever the contributor. Rows without a matching item get null, and more
                    // than one item for the same product and date makes the subquery fail.
                    cmd += " update P1Inventarios set ";
                    cmd += "   QuantidadeCalculada = ( ";
                    cmd += "   select df.SaldoAtual  ";
                    cmd += "     from P1NotasItens df ";
                    cmd += "    where df.Contribuinte = P1Inventarios.Contribuinte ";
                    cmd += "      and df.Data = P1Inventarios.Data ";
                    cmd += "      and df.Produto = P1Inventarios.Produto ";
                    cmd += "    ) ";

                    // The text takes no parameters, so whatever parameters remain on the command
                    // are ignored.
                    command.CommandText = cmd;
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na atualizar do inventário pelo kardex. \n" + e.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Builds summary rows in P1Visoes, one for each distinct date, type and CFOP among the
        /// contributor's note items, and then fills in their totals and counts.
        /// </summary>
        public string MontarVisoes(SqlCommand command, string codContribuinte)
        {
            string retorno = "";

            string cmd = "";

            try
            {

                // There is no column list, so the four key columns and the nine '0' placeholders
                // must match the column order of P1Visoes. The deduplication comes from distinct
                // over the selected values.
                cmd += " insert into P1Visoes ";
                cmd += " select distinct ";
                cmd += " Contribuinte, ";
                cmd += " Data, ";
                cmd += " Tipo, ";
                cmd += " CFOP, ";
                cmd += " '0', '0', '0', '0', '0', '0', '0', '0', '0' ";
                cmd += " from P1NotasItens ";
                cmd += " where Contribuinte = @Contribuinte ";
                command.CommandText = cmd;
                DefinirParametros(command, new SqlParameter("@Contribuinte", codContribuinte.Trim()));
                command.ExecuteNonQuery();


                cmd = "";
                // Recomputes every aggregate with correlated subqueries on contributor, date, type
                // and CFOP. The update has no where clause, so it recomputes every row in
                // P1Visoes. A group whose date, type or CFOP is null gets zeros, because equality
                // never matches null.
                cmd += " update P1Visoes set ";
                cmd += " Quantidade = (select coalesce(sum(Quantidade), 0)  ";
                cmd += "                 from P1NotasItens df ";
                cmd += "                where df.Contribuinte = P1Visoes.Contribuinte ";
                cmd += "                  and df.Data = P1Visoes.Data ";
                cmd += "                  and df.Tipo = P1Visoes.Tipo ";
                cmd += "                  and df.CFOP = P1Visoes.CFOP ";
                cmd += " ), ";
                cmd += " Valor = (select coalesce(sum(Valor), 0) ";
                cmd += "                 from P1NotasItens df ";
                cmd += "                where df.Contribuinte = P1Visoes.Contribuinte ";
                cmd += "                  and df.Data = P1Visoes.Data ";
                cmd += "                  and df.Tipo = P1Visoes.Tipo ";
                cmd += "                  and df.CFOP = P1Visoes.CFOP ";
                cmd += " ), ";
                cmd += " ValorICMS = (select coalesce(sum(ValorICMS), 0)  ";
                cmd += "                 from P1NotasItens df ";
                cmd += "                where df.Contribuinte = P1Visoes.Contribuinte ";
                cmd += "                  and df.Data = P1Visoes.Data ";
                cmd += "                  and df.Tipo = P1Visoes.Tipo ";
                cmd += "                  and df.CFOP = P1Visoes.CFOP ";
                cmd += " ), ";
                cmd += " ValorST = (select coalesce(sum(ValorST), 0)  ";
                cmd += "                 from P1NotasItens df ";
                cmd += "                where df.Contribuinte = P1Visoes.Contribuinte ";
                cmd += "                  and df.Data = P1Visoes.Data ";
                cmd += "                  and df.Tipo = P1Visoes.Tipo ";
                cmd += "                  and df.CFOP = P1Visoes.CFOP ";
                cmd += " ), ";
                // Counts all items in the group. The INV pseudo-items carry CFOP '' and type
                // 'NFE', so they form their own '' groups.
                cmd += " Contador = (select coalesce(count(*), 0)  ";
                cmd += "               from P1NotasItens df ";
                cmd += "              where df.Contribuinte = P1Visoes.Contribuinte ";
                cmd += "                and df.Data = P1Visoes.Data ";
                cmd += "                and df.Tipo = P1Visoes.Tipo ";
                cmd += "                and df.CFOP = P1Visoes.CFOP ";
                cmd += " ), ";
                // Counts items that have an MV id but no SPED id, meaning items loaded from MV for
                // which UpdatarFKSped found no C170 line.
                cmd += " Omissoes = (select coalesce(count(*), 0)  ";
                cmd += "                 from P1NotasItens df ";
                cmd += "                where df.Contribuinte = P1Visoes.Contribuinte ";
                cmd += "                  and df.Data = P1Visoes.Data ";
                cmd += "                  and df.Tipo = P1Visoes.Tipo ";
                cmd += "                  and df.CFOP = P1Visoes.CFOP ";
                cmd += "                  and df.IdMVItem is not null ";
                cmd += "                  and df.IdSpedItem is null ";
                cmd += " ), ";
                // Counts items that have a SPED id but no MV id, meaning items that PopularDocSped
                // inserted from SPED.
                cmd += " SemLastro = (select coalesce(count(*), 0)  ";
                cmd += "                 from P1NotasItens df ";
                cmd += "                where df.Contribuinte = P1Visoes.Contribuinte ";
                cmd += "                  and df.Data = P1Visoes.Data ";
                cmd += "                  and df.Tipo = P1Visoes.Tipo ";
                cmd += "                  and df.CFOP = P1Visoes.CFOP ";
                cmd += "                  and df.IdMVItem is null ";
                cmd += "                  and df.IdSpedItem is not null ";
                cmd += " ) ";
                command.CommandText = cmd;
                // This statement runs with the @Contribuinte parameter still on the command, and
                // its text does not use it.
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new Exception("P1ConstrutorDAL - Falha na criação de visões. \n" + e.Message);
            }

            return retorno;
        }
    }
}
