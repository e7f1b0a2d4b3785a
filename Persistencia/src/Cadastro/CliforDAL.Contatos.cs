/*
 * Reads customer/supplier (clifor) data from SQL Server. It returns a financial account statement,
 * an invoice item statement, an order statement, the contacts of a clifor, contact existence
 * checks, a single-column code list and a printable contact list built from the Clifor e-mail
 * fields. The three statement methods build SQL text by concatenation, put the clifor code in
 * quotes with single quotes doubled, and pass the text with a new DataSet to
 * PesquisaDAL.Pesquisar. The contact methods open their own SqlConnection from
 * RegraNegocio.Conexao and map SqlDataReader rows to model objects. Failures are rethrown as a new
 * Exception whose text starts with "CliforDAL - " and carries only the inner message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;

using Modelo._Util;
using Modelo.Pesquisa;
using Persistencia.Base;
namespace Persistencia.Cadastro{
    public partial class CliforDAL : PersistenciaBase<CliFor>{
        /// <summary>
        /// Returns up to 1000 accounts (Contas) of one clifor, highest account number first. The
        /// join conditions sit in the where clause and act as inner joins, so an account whose
        /// Clifor, CatCredito, Vendedores or Especies row has no match is left out. Single-letter
        /// codes are turned into labels inside the SQL, so callers get display text rather than raw
        /// codes.
        /// </summary>
        public static DataSet GetFicha(string clifor)
        {
            DataSet Extrato = new DataSet();
            try
            {
                // Atraso counts days late. For an unpaid account it runs from the due date to
                // today; for a paid one it runs from the due date to the payment date; otherwise
                // it is 0. For example, due on the 1st and paid on the 11th gives 10, and paid on
                // the due date gives 0. Dates come back as dd/mm/yyyy text (style 103), and
                // DataPag is an empty string when unpaid. Nota is empty when SeqNota is null or
                // below 1, otherwise it is SeqNota.
                string Query = " select top 1000\r\n       case \r\n       when Contas.Essencia = 'R' then 'Rec' \r\n       when Contas.Essencia = 'P' then 'Pag' \r\n       else '' \r\n       end as RP, \r\n       Contas.Numero, \r\n       Especies.Nome as Especie, \r\n       case \r\n           when Contas.Situacao = 'A' then 'Aberto' \r\n           else 'Fechado' \r\n       end as Situacao, \r\n       case \r\n          when Contas.Motivo = 'A' then 'Aberto' \r\n          when Contas.Motivo = 'P' then 'Pago' \r\n          when Contas.Motivo = 'R' then 'Renegociado' \r\n          when Contas.Motivo = 'C' then 'Cancelado' \r\n          when Contas.Motivo = 'D' then 'Aplicado' \r\n       else Contas.Motivo \r\n       end as Motivo, \r\n       Contas.Posicao, \r\n       Contas.Valor, \r\n       convert (char(10), Contas.DataVencimento, 103) as DataVenc, \r\n       coalesce(convert (char(10), Contas.DataPagamento, 103), '') as DataPag, \r\n       Contas.Carteira, \r\n       Contas.Natureza, \r\n       Vendedores.Nome as Vendedor, \r\n       case \r\n         when Contas.DataPagamento is null and datediff(DAY, Contas.DataVencimento, getdate()) > 0 then datediff(DAY, Contas.DataVencimento, getdate()) \r\n         when Contas.DataPagamento is not null and datediff(DAY, Contas.DataVencimento, Contas.DataPagamento) > 0 then datediff(DAY, Contas.DataVencimento, Contas.DataPagamento) \r\n         else 0 \r\n         end as Atraso, \r\n       coalesce(Contas.Texto, '') as Texto, \r\n       coalesce(CatCredito.Limite, '') as Limite,\r\n       case \r\n         when Contas.SeqNota is null  then '' \r\n         when Contas.SeqNota < 1  then '' \r\n         when Contas.SeqNota > 0  then Contas.SeqNota \r\n         else 0 \r\n         end as Nota\r\n  from Contas, Clifor, CatCredito, Vendedores, Especies \r\n where Clifor.Codigo = Contas.Clifor \r\n   and CatCredito.Codigo = Clifor.CatCredito \r\n   and Vendedores.Codigo = Contas.Vendedor \r\n   and Especies.Codigo = Contas.Especie ";
                // The code is trimmed and each single quote is doubled before it is placed between
                // quotes, so O'Neil becomes 'O''Neil'. A null clifor throws here, and the catch
                // below wraps that error.
                Query = Query + "   and Contas.Clifor      = '" + (clifor.Trim().Replace("'", "''")) + "' ";
                Query += " order by Contas.Numero desc ";
                Extrato.Clear();
                // The finished query and the DataSet are handed to PesquisaDAL.Pesquisar, and this
                // same DataSet object is what the method returns.
                PesquisaDAL.Pesquisar(Query, Extrato, null);
            }

            catch (Exception ex)
            {
                // The inner message is appended directly after the fixed text, with no separator.
                throw new Exception("CliforDAL - Falha na leitura de extrato financeiro." + ex.Message);
            }
            return Extrato;
        }

        /// <summary>
        /// Returns one row per invoice item (MV joined to MVItens) of the clifor, issued on or
        /// after desde and with status 'N', limited to top rows. Rows are ordered newest issue date
        /// first, then by item sequence within an invoice. Left joins keep items that have no
        /// order, carrier or account. Distinct collapses the identical rows that the join to Contas
        /// produces when one invoice has several accounts, because no Contas column is selected
        /// from that join.
        /// </summary>
        public static DataSet LerExtratoMovimentacao(string clifor, DateTime desde, int top)
        {
            DataSet Extrato = new DataSet();
            try
            {
                string Query = "";
                // top is written into the SQL as plain digits, so top 0 yields an empty result. A
                // negative value makes the statement invalid, and SQL Server's error comes back
                // through the wrapping exception.
                Query = Query + " select distinct top " + (top.ToString()) + " ";
                Query += "       MV.Serie, ";
                Query += "       MV.Numero, ";
                Query += "       MV.Fato,  ";
                Query += "       MV.DataEmissao,  ";
                Query += "       convert(char(10), MV.DataEmissao, 103) as DataEmissaoEditada, ";
                Query += "       MV.Filial, ";
                // CPG shows the name from the CPG table when a matching code exists; otherwise it
                // falls back to the raw code stored in MV.
                Query += "       coalesce((select CPG.Nome from CPG where CPG.Codigo = MV.CPG), MV.CPG) as CPG, ";
                Query += "       MVClifor.Vendedor, ";
                Query += "       MVItens.Seq, ";
                Query += "       MVItens.Item, ";
                Query += "       MVItens.Produto, ";
                Query += "       MVItens.Nome, ";
                Query += "       convert(decimal(12,4), MVItens.Quantidade) as Quantidade, ";
                Query += "       convert(decimal(12,4), MVItens.PrecoUnit) as PrecoUnit, ";
                Query += "       MVItens.Valor, ";
                Query += "       MVItens.PedidoItem, ";
                Query += "       case ";
                Query += "           when MV.Status = 'N' then ' ' ";
                Query += "           else 'Cancel.' ";
                Query += "       end as Status, ";
                Query += "       case ";
                Query += "           when MV.Destinacao = 'I' then 'Indust. ' ";
                Query += "           when MV.Destinacao = 'C' then 'Consumo. ' ";
                Query += "           else 'Revenda' ";
                Query += "       end as Destinacao, ";
                Query += "       case ";
                Query += "           when MV.TipoNota = 'S' then 'Simb. ' ";
                Query += "           when MV.TipoNota = 'R' then 'Remessa' ";
                Query += "           else ' ' ";
                Query += "       end as TipoNota, ";
                Query += "       coalesce(MVTransportadoras.Nome, ' ') as Transportadora, ";
                Query += "       coalesce(convert(char(10), MVTransportadoras.DataPrevEntrega, 103), ' ') as PrevEnt, ";
                Query += "       coalesce(Pedidos.Numero, 0) as Pedido, ";
                // Conta takes a single account number linked to the invoice by SeqNota. With top 1
                // and no ordering, which account appears is not fixed when several exist.
                Query += "       (select top 1 coalesce(Contas.Numero, 0) from Contas where Contas.SeqNota = MV.Seq) as Conta ";
                Query += "  from ((((MV ";
                Query += "       inner join MVItens ";
                Query += "          on MVItens.SeqNota = MV.Seq ";
                Query += "          ) ";
                Query += "       left join PedidosItens on MVItens.PedidoItem = PedidosItens.Seq ";
                Query += "       left join Pedidos on PedidosItens.Pedido = Pedidos.Numero ";
                Query += "       left join MVClifor on MVClifor.SeqNota = MV.Seq) ";
                Query += "       left join MVTransportadoras on MVTransportadoras.SeqNota = MV.Seq) ";
                Query += "       left join Contas on Contas.SeqNota = MV.Seq) ";
                // The yyyyMMdd form is read by SQL Server as a date whatever the session language
                // is. The time part of desde is dropped, so rows from the whole starting day are
                // included.
                Query = Query + " where MV.DataEmissao >= '" + (desde.ToString("yyyyMMdd")) + "' ";
                // MVClifor is left-joined above, but this condition on its Clifor column removes
                // rows without a matching MVClifor. Only invoices tied to this clifor remain.
                Query = Query + "   and MVClifor.Clifor = '" + (clifor.Trim().Replace("'", "''")) + "' ";
                Query += "   and MV.Status = 'N' ";
                Query += " order by  MV.DataEmissao DESC, MVItens.Seq ASC ";
                Extrato.Clear();
                PesquisaDAL.Pesquisar(Query, Extrato, null);
            }

            catch (Exception ex)
            {
                throw new Exception("CliforDAL - Falha na leitura de extrato de movimentação." + ex.Message);
            }
            return Extrato;
        }

        /// <summary>
        /// Returns order items of the clifor whose order date is on or after desde, limited to top
        /// rows. Rows are ordered newest order first, then by item number. Branch, payment term and
        /// vendor names come from lookup subqueries that fall back to the stored code when no name
        /// row matches. Tipo turns 'C' into Coleta and 'B' into BackOrder; any other value becomes
        /// Normal.
        /// </summary>
        public static DataSet LerExtratoPedidos(string clifor, DateTime desde, int top)
        {
            DataSet Extrato = new DataSet();
            try
            {
                string Query = "";
                Query = Query + " select distinct top " + (top.ToString()) + " ";
                Query += "       Pedidos.Numero, ";
                Query += "       Pedidos.Data,  ";
                Query += "       Pedidos.Status,  ";
                Query += "       coalesce((select Filiais.Nome from Filiais where Filiais.Codigo = Pedidos.Filial), Pedidos.Filial) as Filial, ";
                Query += "       Pedidos.Valor as ValorPedido, ";
                Query += "       coalesce((select CPG.Nome from CPG where CPG.Codigo = Pedidos.CPG), Pedidos.CPG) as CPG, ";
                Query += "       coalesce((select Vendedores.Nome from Vendedores where Vendedores.Codigo = PedidosClifor.Vendedor), PedidosClifor.Vendedor) as Vendedor, ";
                Query += "       PedidosItens.Item, ";
                Query += "       PedidosItens.Produto, ";
                Query += "       PedidosItens.Nome, ";
                Query += "       convert(decimal(12,4), PedidosItens.QPedida) as Quantidade, ";
                Query += "       convert(decimal(12,4), PedidosItens.PrecoUnit) as PrecoUnit, ";
                Query += "       PedidosItens.Valor, ";
                Query += "       PedidosClifor.TaxaEntrega, ";
                Query += "       CASE ";
                Query += "       WHEN Pedidos.Tipo = 'C' THEN 'Coleta' ";
                Query += "       WHEN Pedidos.Tipo = 'B' THEN 'BackOrder'  ";
                Query += "       ELSE 'Normal' ";
                Query += "       end as Tipo ";
                // The ReadUncommitted hints read without taking shared locks, so rows still being
                // written by open transactions can appear in the result.
                Query += "  from ((Pedidos (ReadUncommitted) ";
                Query += "       inner join PedidosItens  (ReadUncommitted)";
                Query += "          on PedidosItens.Pedido = Pedidos.Numero ";
                Query += "          ) ";
                Query += "       left join PedidosClifor  (ReadUncommitted) on PedidosClifor.Pedido = Pedidos.Numero) ";
                Query = Query + " where Pedidos.Data >= '" + (desde.ToString("yyyyMMdd")) + "' ";
                // As with MVClifor above, filtering on the left-joined PedidosClifor keeps only
                // orders that have a PedidosClifor row for this clifor.
                Query = Query + "   and PedidosClifor.Clifor = '" + (clifor.Trim().Replace("'", "''")) + "' ";
                Query += " order by  Pedidos.Data DESC, PedidosItens.Item ASC ";
                Extrato.Clear();
                PesquisaDAL.Pesquisar(Query, Extrato, null);
            }

            catch (Exception ex)
            {
                throw new Exception("CliforDAL - Falha na leitura de extrato de pedidos." + ex.Message);
            }
            return Extrato;
        }

        /// <summary>
        /// Fills clifor.Contatos with every CliforContatos row whose Clifor column equals
        /// clifor.Codigo. When it returns at all, the result is an empty string; failures arrive
        /// only as exceptions.
        /// </summary>
        public static string LerContatos(CliFor clifor)
        {
            string Mensagem = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    // The list is cleared before reading so repeated calls do not pile up
                    // duplicates. If the read fails partway, the list is left empty or partly
                    // filled when the exception is thrown.
                    clifor.Contatos.Clear();
                    string Query = "";
                    Query += "  select ";
                    Query += "  Codigo, ";
                    Query += "  Nome, ";
                    Query += "  Setor, ";
                    Query += "  Cargo, ";
                    Query += "  Telefone, ";
                    Query += "  Celular, ";
                    Query += "  Fax, ";
                    Query += "  EMail, ";
                    Query += "  Texto, ";
                    Query += "  Tipo, ";
                    Query += "  Data ";
                    Query += "   from CliforContatos (ReadUncommitted) ";
                    Query += "  where Clifor = @Codigo ";
                    command.CommandText = Query;
                    // The code is sent as a parameter, so no quoting is applied here, unlike the
                    // statement methods above.
                    command.Parameters.Add(new SqlParameter("@Codigo", clifor.Codigo));

                    using (SqlDataReader dados = command.ExecuteReader())
                    {
                        while (dados.Read())
                        {
                            CliForContato c = new CliForContato();
                            c.Codigo = (Util.ConverteParaString(dados["Codigo"]));
                            c.Nome = (Util.ConverteParaString(dados["Nome"]));
                            c.Tipo = (Util.ConverteParaString(dados["Tipo"]));
                            c.Setor = (Util.ConverteParaString(dados["Setor"]));
                            c.Cargo = (Util.ConverteParaString(dados["Cargo"]));
                            c.Telefone = (Util.ConverteParaString(dados["Telefone"]));
                            c.Celular = (Util.ConverteParaString(dados["Celular"]));
                            c.Fax = (Util.ConverteParaString(dados["Fax"]));
                            c.EMail = (Util.ConverteParaString(dados["EMail"]));
                            c.Texto = (Util.ConverteParaString(dados["Texto"]));
                            // Data is passed as its string form to Util.ConverteParaData. A
                            // database null becomes an empty string before that conversion.
                            c.Data = (Util.ConverteParaData(dados["Data"].ToString()));
                            clifor.Contatos.Add(c);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("CliforDAL - Falha na leitura de contatos de clifor. \n" + ex.Message);
                }
                return Mensagem;
            }
        }

        /// <summary>
        /// Returns a new list of contacts, applying whatever filtros is turned into by FiltraQuery.
        /// The inner join with Clifor keeps only contacts whose clifor row exists.
        /// </summary>
        public static List<Modelo.Cadastro.CliForContato> LerContatos(ParametrosPesquisaClifor filtros = null)
        {
            /// Esta função será um pouco diferente das outras de lerconsulta, que geralmente retornam o DataSet
            /// Aqui vamos retornar uma lista de objetos do tipo Modelo.Cadastro.CliForContato
            /// Este método é utilizado para pesquisar o contato de uma clifor no cadastro de clientes
            try
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        string Query = "";
                        Query += "  select ";
                        Query += "      CliforContatos.Codigo, ";
                        Query += "      CliforContatos.Nome, ";
                        Query += "      CliforContatos.Setor, ";
                        Query += "      CliforContatos.Cargo, ";
                        Query += "      CliforContatos.Telefone, ";
                        Query += "      CliforContatos.Celular, ";
                        Query += "      CliforContatos.Fax, ";
                        Query += "      CliforContatos.EMail, ";
                        Query += "      CliforContatos.Texto, ";
                        Query += "      CliforContatos.Tipo, ";
                        Query += "      CliforContatos.Data ";
                        Query += "   from CliforContatos ";
                        Query += "   inner join Clifor on Clifor.Codigo = CliforContatos.Clifor ";
                        // "where 1 = 1" is always true. It gives a fixed where clause that further
                        // conditions can be appended to without checking whether one is already
                        // present.
                        Query += "   where 1 = 1 ";
                        command.CommandText = Query;
                        // FiltraQuery gets the command after its base text is set. Any text or
                        // parameters it adds must come before the connection is opened and the
                        // reader runs.
                        FiltraQuery(command, filtros);
                        conn.Open();
                        List<Modelo.Cadastro.CliForContato> retorno = new List<Modelo.Cadastro.CliForContato>();
                        using (SqlDataReader dados = command.ExecuteReader())
                        {
                            while (dados.Read())
                            {
                                CliForContato contato = new CliForContato();
                                contato.Codigo = (Util.ConverteParaString(dados["Codigo"]));
                                contato.Nome = (Util.ConverteParaString(dados["Nome"]));
                                contato.Tipo = (Util.ConverteParaString(dados["Tipo"]));
                                contato.Setor = (Util.ConverteParaString(dados["Setor"]));
                                contato.Cargo = (Util.ConverteParaString(dados["Cargo"]));
                                contato.Telefone = (Util.ConverteParaString(dados["Telefone"]));
                                contato.Celular = (Util.ConverteParaString(dados["Celular"]));
                                contato.Fax = (Util.ConverteParaString(dados["Fax"]));
                                contato.EMail = (Util.ConverteParaString(dados["EMail"]));
                                contato.Texto = (Util.ConverteParaString(dados["Texto"]));
                                // Fields are mapped by column name, so renaming a column in the
                                // select also requires a change here. The same mapping appears in
                                // the other LerContatos overload.
                                contato.Data = (Util.ConverteParaData(dados["Data"].ToString()));
                                retorno.Add(contato);
                            }
                        }
                        return retorno;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("CliforDAL - Falha na consulta de contatos." + Environment.NewLine + ex.Message);
            }
        }
      
        /// <summary>
        /// Loads one contact, chosen by clifor code and contato.Codigo, into the contato object
        /// passed in, overwriting its fields. If no row exists, contato is left as it was and the
        /// method returns a message text. On success it returns an empty string.
        /// </summary>
        public static string LerContato(string clifor, CliForContato contato)
        {
            string Mensagem = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conn.Open();
                    SqlCommand command = conn.CreateCommand();
                    command.Connection = conn;

                    string Query = "";
                    Query += "  select top 1 ";
                    Query += "  Codigo, ";
                    Query += "  Nome, ";
                    Query += "  Setor, ";
                    Query += "  Cargo, ";
                    Query += "  Telefone, ";
                    Query += "  Celular, ";
                    Query += "  Fax, ";
                    Query += "  EMail, ";
                    Query += "  Texto, ";
                    Query += "  Tipo, ";
                    Query += "  Data ";
                    Query += "   from CliforContatos ";
                    Query += "  where Clifor = @Clifor ";
                    Query += "    and Codigo = @Codigo ";
                    command.CommandText = Query;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Clifor", clifor));
                    command.Parameters.Add(new SqlParameter("@Codigo", contato.Codigo));
                    // Existe records whether any row came back. With top 1, the loop body runs at
                    // most once.
                    bool Existe = false;
                    using (SqlDataReader dados = command.ExecuteReader())
                    {
                        while (dados.Read())
                        {
                            Existe = true;
                            // Here fields are read with ToString, so a database null becomes an
                            // empty string.
                            contato.Codigo = dados["Codigo"].ToString();
                            contato.Nome = dados["Nome"].ToString();
                            contato.Tipo = dados["Tipo"].ToString();
                            contato.Setor = dados["Setor"].ToString();
                            contato.Cargo = dados["Cargo"].ToString();
                            contato.Telefone = dados["Telefone"].ToString();
                            contato.Celular = dados["Celular"].ToString();
                            contato.Fax = dados["Fax"].ToString();
                            contato.EMail = dados["EMail"].ToString();
                            contato.Texto = dados["Texto"].ToString();
                            // DateTime.Parse uses the current culture. An empty or null Data
                            // throws a FormatException, which the catch wraps.
                            contato.Data = DateTime.Parse(dados["Data"].ToString());
                        }
                    }
                    if (!Existe)
                    {
                        Mensagem = "Não existe o contato desta clifor. ";
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("CliforDAL - Falha na leitura rápida de contato de clifor. \n" + ex.Message);
                }
                return Mensagem;
            }
        }

        /// <summary>
        /// Opens its own connection and delegates to the overload that takes a command. It returns
        /// true when at least one contact row matches clifor and codigo.
        /// </summary>
        public static bool VerSeExisteContato(string clifor, string codigo)
        {
            bool retorno = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conn.Open();
                    SqlCommand command = conn.CreateCommand();
                    retorno = VerSeExisteContato(clifor, codigo, command);
                }
                catch (Exception ex)
                {
                    throw new Exception("CliforDAL - Falha na leitura rápida de contato de clifor. \n" + ex.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Reuses the caller's command, whose connection must already be open. The command's text
        /// and parameters are replaced, so anything they held before is lost. count(*) comes back
        /// from ExecuteScalar as a boxed int, and only a count of 0 gives false.
        /// </summary>
        public static bool VerSeExisteContato(string clifor, string codigo, SqlCommand command)
        {
            bool retorno = true;
            try
            {
                command.CommandText = "select count(*) from CliforContatos where Clifor = @Clifor and Codigo = @Codigo; ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Clifor", clifor));
                command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                int vezes = (int)command.ExecuteScalar();
                if (vezes == 0) retorno = false;
            }
            catch (Exception ex)
            {
                throw new Exception("CliforDAL - Falha em ver se existe de contato de clifor. \n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Runs the given SQL text exactly as received and collects the "Codigo" column of each row
        /// as a string. The query must return a column with that name, or the reader indexer throws
        /// and the catch wraps the error. Null values become empty strings.
        /// </summary>
        public static IList<string> LerColecao(string query)
        {
            try
            {
                IList<string> retorno = new List<string>();
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {

                    conn.Open();
                    SqlCommand command = conn.CreateCommand();
                    command.Connection = conn;
                    command.CommandText = query;
                    using (SqlDataReader dados = command.ExecuteReader())
                    {
                        while (dados.Read())
                        {
                            // Rows are added in the order the query returns them, and duplicates
                            // are kept.
                            retorno.Add(dados["Codigo"].ToString());
                        }
                    }
                    return retorno;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("CliforDAL - Falha leitura de coleção.\n" + ex.Message + "\n");
            }
        }

        /// <summary>
        /// Builds a printable contact list with up to three rows per clifor: one each for the
        /// financial, commercial and NF-e e-mail fields. Each row carries a fixed sector label and
        /// description plus the clifor's phone, mobile and location columns. Rows are sorted by
        /// client name.
        /// </summary>
        public static List<CliforContatoImpressao> ListarContatosImpressao(ParametrosPesquisaClifor filtros = null)
        {
            try
            {
                // The three branches select the same columns in the same order, which union
                // requires. Union removes duplicate rows, but the constant SetorNome differs per
                // branch. The same address stored in two fields therefore still shows once for
                // each sector.
                string Query = @"
select 
	Clifor.Codigo as ClienteCodigo, 
	Clifor.Nome as ClienteNome,
	Clifor.CNPJ as ClienteCNPJ,
	'Financeiro' as SetorNome, 
	'Email financieiro do cad. cliente' as ContatoNomePessoa, 
	clifor.EMailFinanceiro as ContatoEmail,
	clifor.Telefone as ContatoTelefone,
	Clifor.Celular as ContatoCelular,
	Clifor.Pessoa as ClienteTipo,
	Clifor.Perfil as ClientePerfil,
	Clifor.Bairro as ClienteBairro,
	Clifor.Estado as ClienteEstado,
	Clifor.Pais as ClientePais
from Clifor
where Clifor.EMailFinanceiro <> '' or Clifor.EMailFinanceiro <> ' '

union 

select 
	Clifor.Codigo as ClienteCodigo, 
	Clifor.Nome as ClienteNome,
	Clifor.CNPJ as ClienteCNPJ,
	'Comercial' as SetorNome, 
	'Email comercial do cad. cliente' as ContatoNomePessoa, 
	clifor.EMail as ContatoEmail,
	clifor.Telefone as ContatoTelefone,
	Clifor.Celular as ContatoCelular,
	Clifor.Pessoa as ClienteTipo,
	Clifor.Perfil as ClientePerfil,
	Clifor.Bairro as ClienteBairro,
	Clifor.Estado as ClienteEstado,
	Clifor.Pais as ClientePais
from Clifor
where Clifor.EMail <> '' or Clifor.EMail <> ' '

union 

select 
	Clifor.Codigo as ClienteCodigo, 
	Clifor.Nome as ClienteNome,
	Clifor.CNPJ as ClienteCNPJ,
	'Fiscal' as SetorNome, 
	'Email fiscal (nfe) do cad. cliente' as ContatoNomePessoa, 
	clifor.EMailNFe as ContatoEmail,
	clifor.Telefone as ContatoTelefone,
	Clifor.Celular as ContatoCelular,
	Clifor.Pessoa as ClienteTipo,
	Clifor.Perfil as ClientePerfil,
	Clifor.Bairro as ClienteBairro,
	Clifor.Estado as ClienteEstado,
	Clifor.Pais as ClientePais
from Clifor
where Clifor.EMailNFe <> '' or Clifor.EMailNFe <> ' '

order by ClienteNome";
                List<CliforContatoImpressao> retorno = new List<CliforContatoImpressao>();
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.CommandText = Query;
                        // The connection opens only after the command text is set, just before the
                        // reader runs.
                        conn.Open();
                        using (SqlDataReader dados = command.ExecuteReader())
                        {
                            while (dados.Read())
                            {
                                CliforContatoImpressao contato = new CliforContatoImpressao();
                                // Values are read by the aliases defined in the query, so an alias
                                // renamed there must also be renamed here.
                                contato.ClienteCodigo = (Util.ConverteParaString(dados["ClienteCodigo"]));
                                contato.ClienteNome = (Util.ConverteParaString(dados["ClienteNome"]));
                                contato.ClienteCNPJ = (Util.ConverteParaString(dados["ClienteCNPJ"]));
                                contato.ClienteTipo = (Util.ConverteParaString(dados["ClienteTipo"]));
                                contato.ClientePerfil = (Util.ConverteParaString(dados["ClientePerfil"]));
                                contato.ClienteBairro = (Util.ConverteParaString(dados["ClienteBairro"]));
                                contato.ClienteEstado = (Util.ConverteParaString(dados["ClienteEstado"]));
                                contato.ClientePais = (Util.ConverteParaString(dados["ClientePais"]));
                                contato.SetorNome = (Util.ConverteParaString(dados["SetorNome"]));
                                contato.ContatoNomePessoa = (Util.ConverteParaString(dados["ContatoNomePessoa"]));
                                contato.ContatoEmail = (Util.ConverteParaString(dados["ContatoEmail"]));
                                contato.ContatoTelefone = (Util.ConverteParaString(dados["ContatoTelefone"]));
                                contato.ContatoCelular = (Util.ConverteParaString(dados["ContatoCelular"]));
                                retorno.Add(contato);
                            }
                        }
                        return retorno;
                    }
                }
            }
            catch (Exception ex) { 
            // The message text matches the one used by the filtered LerContatos. The "CliforDAL -
            // " prefix alone does not tell which of the two methods failed.
            throw new Exception("CliforDAL - Falha na consulta de contatos." + Environment.NewLine + ex.Message);
            }
        }
    }
}
