/*
 * Loads a product's data from SQL Server into the product's in-memory collections: per-branch cost
 * and stock figures, cost-center balances, a single branch record, and alternate codes. Several
 * readers come in pairs. The overload that takes only the model opens its own connection from
 * RegraNegocio.Conexao and passes a new command to the overload that takes a SqlCommand. Callers
 * can use that second overload to run several reads on one open connection. The reading overloads
 * clear the command's parameters, set their own SQL, walk a SqlDataReader and copy columns into
 * model objects. They report results through the passed objects, not through the returned string.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Base;
using System;
using System.Linq;
using Microsoft.Data.SqlClient;

namespace Persistencia.Cadastro
{    
    public partial class ProdutoDAL: PersistenciaBase<Produto>
    {
        #region Método Para Ler e Agregra Saldos

        /// <summary>
        /// Fills produto.ProdutosFiliais in two passes on the caller's command, which must already
        /// have an open connection. The first pass appends one entry for every branch. The second
        /// pass copies the product's stored figures into the entries whose branch code matches. The
        /// list is not cleared first, so entries already present stay, and a second call appends
        /// another full set of branches.
        /// </summary>
        public static string AgregarSaldos(Produto produto, SqlCommand command)
        {
            // Never reassigned, so a normal return gives an empty string; the data is written into
            // produto.
            string retorno = "";
            // Lists every branch regardless of the product, ordered by code. A branch with no
            // stock row for this product still gets an entry, holding the default numeric and date
            // values of ProdutoFilial.
            var sql = @" select 
   Filiais.Codigo as Filial, 
   Filiais.Nome as FilialNome, 
   Filiais.CNPJ as FilialCNPJ 
 from Filiais 
 order by Filiais.Codigo ";

            try
            {
                command.CommandText = sql;
                // The command may carry parameters from an earlier query run on it, and this query
                // takes none, so they are removed before executing.
                command.Parameters.Clear();

                // Disposing this reader at the end of the using block frees the connection before
                // the second ExecuteReader on the same command. With a reader still open, the next
                // query on that connection could not start.
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    if (dr != null && dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            ProdutoFilial pf = new ProdutoFilial();
                            pf.CodProduto = produto.Codigo;
                            // A NULL column comes back as DBNull, whose text is empty, so it ends
                            // up as an empty string rather than null.
                            pf.CodFilial = dr["Filial"]?.ToString().Trim() ?? "";
                            pf.FilialNome = dr["FilialNome"]?.ToString().Trim() ?? "";
                            pf.FilialCNPJ = dr["FilialCNPJ"]?.ToString().Trim() ?? "";
                            produto.ProdutosFiliais.Add(pf);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any database or conversion error is rethrown as a plain Exception carrying the
                // original message text after a prefix that names this branch-list read.
                throw new Exception("ProdutoDAL - Falha na leitura de filiais para saldo de produto. \n" + ex.Message);
            }

            // The READUNCOMMITTED table hint lets the read go ahead without waiting on locks held
            // by open transactions, so it can see figures those transactions have not yet
            // committed.
            sql = @" select 
   ProdutosFiliais.Filial, 
   ProdutosFiliais.Custo, 
   ProdutosFiliais.UltPrecoEntrada, 
   ProdutosFiliais.CustoVenda, 
   ProdutosFiliais.CustoMedio, 
   ProdutosFiliais.Saldo, 
   ProdutosFiliais.DataUltVenda, 
   ProdutosFiliais.DataUltCompra, 
   ProdutosFiliais.PrecoVenda, 
   ProdutosFiliais.FormaCompra, 
   ProdutosFiliais.QIdealPrateleira, 
   ProdutosFiliais.QIdealDeposito, 
   ProdutosFiliais.QMinima, 
   ProdutosFiliais.QMaxima, 
   ProdutosFiliais.QPontoReposicao, 
   ProdutosFiliais.QDiasMinimo, 
   ProdutosFiliais.QDiasMaximo, 
   ProdutosFiliais.FlagSuspensoCompra, 
   ProdutosFiliais.FlagSuspensoVenda, 
   ProdutosFiliais.Endereco, 
   ProdutosFiliais.EnderecoDeposito, 
   ProdutosFiliais.Markup,
   ProdutosFiliais.CodServicoMunicipal,
   ProdutosFiliais.CodServicoNacional,
   ProdutosFiliais.CNAE
from ProdutosFiliais (ReadUncommitted)
where ProdutosFiliais.Produto = @Codigo ";

            try
            {
                command.CommandText = sql;
                command.Parameters.Clear();
                // Binds the product code unchanged, without trimming, unlike the cost-center read
                // below.
                command.Parameters.Add(new SqlParameter("@Codigo", produto.Codigo));

                using (SqlDataReader dr = command.ExecuteReader())
                {
                    if (dr != null && dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            // The trimmed branch code is the join key back to the entries built
                            // above. Comparison is exact string equality, so "01" and "1" do not
                            // match. A row whose branch is absent from the list updates nothing.
                            var filial = dr["Filial"].ToString().Trim();
                            // Every entry with the matching code is updated. If the list already
                            // held entries from an earlier call, each duplicate for that branch
                            // receives the same values.
                            foreach (var item in produto.ProdutosFiliais)
                            {
                                if (item.CodFilial == filial)
                                {
                                    // Each number goes through its text form using the current
                                    // culture both ways. A NULL column yields empty text, which
                                    // decimal.Parse rejects, so that row ends the read through the
                                    // catch below.
                                    item.Custo = decimal.Parse(dr["Custo"].ToString());
                                    item.UltPrecoEntrada = decimal.Parse(dr["UltPrecoEntrada"].ToString());
                                    item.CustoVenda = decimal.Parse(dr["CustoVenda"].ToString());
                                    item.CustoMedio = decimal.Parse(dr["CustoMedio"].ToString());
                                    item.Saldo = decimal.Parse(dr["Saldo"].ToString());
                                    // Dates follow the same text round trip. A NULL date fails to
                                    // parse just as a NULL number does.
                                    item.DataUltVenda = DateTime.Parse(dr["DataUltVenda"].ToString());
                                    item.DataUltCompra = DateTime.Parse(dr["DataUltCompra"].ToString());
                                    item.PrecoVenda = decimal.Parse(dr["PrecoVenda"].ToString());
                                    item.FormaCompra = dr["FormaCompra"].ToString();
                                    item.QIdealPrateleira = decimal.Parse(dr["QIdealPrateleira"].ToString());
                                    item.QIdealDeposito = decimal.Parse(dr["QIdealDeposito"].ToString());
                                    item.QMinima = decimal.Parse(dr["QMinima"].ToString());
                                    item.QMaxima = decimal.Parse(dr["QMaxima"].ToString());
                                    item.QDiasMinimo = decimal.Parse(dr["QDiasMinimo"].ToString());
                                    item.QDiasMaximo = decimal.Parse(dr["QDiasMaximo"].ToString());
                                    item.FlagSuspensoCompra = dr["FlagSuspensoCompra"].ToString().Trim();
                                    item.FlagSuspensoVenda = dr["FlagSuspensoVenda"].ToString().Trim();
                                    item.Endereco = dr["Endereco"].ToString().Trim();
                                    item.EnderecoDeposito = dr["EnderecoDeposito"].ToString().Trim();
                                    item.Markup = decimal.Parse(dr["Markup"].ToString());
                                    item.CodServicoMunicipal = dr["CodServicoMunicipal"].ToString().Trim();
                                    item.CodServicoNacional = dr["CodServicoNacional"].ToString().Trim();
                                    item.CNAE = dr["CNAE"].ToString().Trim();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Same wrapping as above, with a prefix that tells the balance read apart from the
                // branch-list read.
                throw new Exception("ProdutoDAL - Falha na leitura de saldo de produto. \n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Reads one branch's stock row for the product on a dedicated connection and appends it as
        /// a new entry to produto.ProdutosFiliais. Entries already in the list are neither checked
        /// nor updated, so calling it for a branch that is already present adds a second entry for
        /// that branch.
        /// </summary>
        public static string AgregarSaldosFilial(Produto produto, string codigoFilial)
        {
            string retorno = "";

            try
            {
                // The connection and command are disposed when these blocks end, including when
                // the catch below rethrows.
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.Connection = conn;

                        var sql = @" select 
   ProdutosFiliais.Filial, 
   ProdutosFiliais.Custo, 
   ProdutosFiliais.UltPrecoEntrada, 
   ProdutosFiliais.CustoVenda, 
   ProdutosFiliais.CustoMedio, 
   ProdutosFiliais.Saldo, 
   ProdutosFiliais.DataUltVenda, 
   ProdutosFiliais.DataUltCompra, 
   ProdutosFiliais.PrecoVenda, 
   ProdutosFiliais.FormaCompra, 
   ProdutosFiliais.QIdealPrateleira, 
   ProdutosFiliais.QIdealDeposito, 
   ProdutosFiliais.QMinima, 
   ProdutosFiliais.QMaxima, 
   ProdutosFiliais.QPontoReposicao, 
   ProdutosFiliais.QDiasMinimo, 
   ProdutosFiliais.QDiasMaximo, 
   ProdutosFiliais.FlagSuspensoCompra, 
   ProdutosFiliais.FlagSuspensoVenda, 
   ProdutosFiliais.Endereco, 
   ProdutosFiliais.EnderecoDeposito, 
   ProdutosFiliais.Markup,
   ProdutosFiliais.CodServicoMunicipal,
   ProdutosFiliais.CodServicoNacional,
   ProdutosFiliais.CNAE
from ProdutosFiliais 
where ProdutosFiliais.Produto = @Codigo 
and ProdutosFiliais.Filial = @Filial";

                        // Both the product and branch codes are bound as parameters, so their
                        // values are not spliced into the SQL text.
                        command.CommandText = sql;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", produto.Codigo));
                        command.Parameters.Add(new SqlParameter("@Filial", codigoFilial));

                        // Opening happens only after the command is fully set up; it sits inside
                        // the try, so connection failures are also wrapped with the balance-read
                        // message.
                        conn.Open();

                        using (SqlDataReader dr = command.ExecuteReader())
                        {
                            if (dr != null && dr.HasRows)
                            {
                                while (dr.Read())
                                {
                                    ProdutoFilial pf = new ProdutoFilial();
                                    // The branch code comes from the argument, not from the row,
                                    // so the entry keeps the caller's exact text. If the stored
                                    // column has trailing spaces, those spaces are not carried
                                    // over.
                                    pf.CodFilial = codigoFilial;
                                    // Uses the same text-to-number conversion as AgregarSaldos, so
                                    // NULL numeric or date columns raise the wrapped exception.
                                    pf.Custo = decimal.Parse(dr["Custo"].ToString());
                                    pf.UltPrecoEntrada = decimal.Parse(dr["UltPrecoEntrada"].ToString());
                                    pf.CustoVenda = decimal.Parse(dr["CustoVenda"].ToString());
                                    pf.CustoMedio = decimal.Parse(dr["CustoMedio"].ToString());
                                    pf.Saldo = decimal.Parse(dr["Saldo"].ToString());
                                    pf.DataUltVenda = DateTime.Parse(dr["DataUltVenda"].ToString());
                                    pf.DataUltCompra = DateTime.Parse(dr["DataUltCompra"].ToString());
                                    pf.PrecoVenda = decimal.Parse(dr["PrecoVenda"].ToString());
                                    pf.FormaCompra = dr["FormaCompra"].ToString();
                                    pf.QIdealPrateleira = decimal.Parse(dr["QIdealPrateleira"].ToString());
                                    pf.QIdealDeposito = decimal.Parse(dr["QIdealDeposito"].ToString());
                                    pf.QMinima = decimal.Parse(dr["QMinima"].ToString());
                                    pf.QMaxima = decimal.Parse(dr["QMaxima"].ToString());
                                    pf.QDiasMinimo = decimal.Parse(dr["QDiasMinimo"].ToString());
                                    pf.QDiasMaximo = decimal.Parse(dr["QDiasMaximo"].ToString());
                                    pf.FlagSuspensoCompra = dr["FlagSuspensoCompra"].ToString().Trim();
                                    pf.FlagSuspensoVenda = dr["FlagSuspensoVenda"].ToString().Trim();
                                    pf.Endereco = dr["Endereco"].ToString().Trim();
                                    pf.EnderecoDeposito = dr["EnderecoDeposito"].ToString().Trim();
                                    pf.Markup = decimal.Parse(dr["Markup"].ToString());
                                    pf.CodServicoMunicipal = dr["CodServicoMunicipal"].ToString().Trim();
                                    pf.CodServicoNacional = dr["CodServicoNacional"].ToString().Trim();
                                    pf.CNAE = dr["CNAE"].ToString().Trim();

                                    // Rows are appended in the order the server returns them; no
                                    // ORDER BY is given.
                                    produto.ProdutosFiliais.Add(pf);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoDAL - Falha na leitura de saldo de produto. \n" + ex.Message);
            }



            return retorno;
        }

        /// <summary>
        /// Opens the connection before creating the command, then delegates. Any exception from the
        /// inner read passes out after the using blocks dispose the command and connection.
        /// </summary>
        public static string AgregarSaldosCCusto(Produto produto)
        {
            string retorno = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                using (SqlCommand command = conn.CreateCommand())
                {
                    command.Connection = conn;

                    AgregarSaldosCCusto(produto, command);
                }
            }


            return retorno;
        }

        /// <summary>
        /// Replaces produto.ProdutosCCustos with the product's balance in each cost center, along
        /// with the name of the branch that owns that cost center. Needs a command whose connection
        /// is already open.
        /// </summary>
        public static string AgregarSaldosCCusto(Produto produto, SqlCommand command)
        {
            // Clearing first makes repeated calls replace the list instead of growing it.
            produto.ProdutosCCustos.Clear();
            string retorno = "";

            // The comma joins are inner joins. A balance row whose cost center has no CCustos
            // record, or whose cost center has no matching branch, is left out. Sorting puts the
            // largest balances first and breaks ties by cost-center code. For example, balances 5
            // in "03", 12 in "02" and 12 in "01" come back as "01", "02", "03".
            var sql = @" select 
   CCustos.Codigo as Id, 
   CCustos.Nome as Nome, 
   ProdutosCCustos.Saldo as Saldo,
   Filiais.Nome as FilialNome
 from ProdutosCCustos, CCustos, Filiais
where ProdutosCCustos.Produto = @Produto
  and CCustos.Codigo = ProdutosCCustos.CCusto
  and Filiais.Codigo = CCustos.Filial
order by ProdutosCCustos.Saldo desc, CCustos.Codigo";

            try
            {
                command.CommandText = sql;
                command.Parameters.Clear();
                // The product code is trimmed before binding. A null code throws inside the try
                // and surfaces as the cost-center error below.
                command.Parameters.Add(new SqlParameter("@Produto", produto.Codigo.Trim()));

                using (SqlDataReader dr = command.ExecuteReader())
                {
                    if (dr != null && dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            // Each row becomes a new ProdutoCCusto tagged with the product's
                            // untrimmed code. Rows keep the SQL order, so the list is already
                            // sorted for display.
                            ProdutoCCusto pcc = new ProdutoCCusto();
                            pcc.CodProduto = produto.Codigo;
                            pcc.CodCCusto = dr["Id"]?.ToString().Trim() ?? "";
                            pcc.CCustoNome = dr["Nome"]?.ToString().Trim() ?? "";
                            pcc.Saldo = decimal.Parse(dr["Saldo"]?.ToString() ?? "0");
                            pcc.FilialNome = dr["FilialNome"]?.ToString().Trim() ?? "";

                            produto.ProdutosCCustos.Add(pcc);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Wraps failures with a message that identifies the cost-center read.
                throw new Exception("ProdutoDAL - Falha na leitura para saldo de produto por c de custo. \n" + ex.Message);
            }

            return retorno;
        }

        #endregion

        #region Métodos Para Ler e Agregar Produto Filial

        /// <summary>
        /// Wrapper that opens its own connection and fills produtoFilial in place through the
        /// command overload.
        /// </summary>
        public static string LerProdutoFilial(ProdutoFilial produtoFilial)
        {
            string retorno = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                using (SqlCommand command = conn.CreateCommand())
                {
                    command.Connection = conn;

                    LerProdutoFilial(produtoFilial, command);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Refreshes an existing ProdutoFilial from the database, using its CodProduto and
        /// CodFilial as the lookup key. If no row matches, the object is left exactly as it was and
        /// no error is raised.
        /// </summary>
        public static string LerProdutoFilial(ProdutoFilial produtoFilial, SqlCommand command)
        {
            string retorno = "";

            // TOP 1 caps the result at one row, so the loop below assigns at most once.
            var sql = @" select top 1 
   ProdutosFiliais.Filial, 
   ProdutosFiliais.Custo, 
   ProdutosFiliais.UltPrecoEntrada, 
   ProdutosFiliais.CustoVenda, 
   ProdutosFiliais.CustoMedio, 
   ProdutosFiliais.Saldo, 
   ProdutosFiliais.DataUltVenda, 
   ProdutosFiliais.DataUltCompra, 
   ProdutosFiliais.PrecoVenda, 
   ProdutosFiliais.FormaCompra, 
   ProdutosFiliais.QIdealPrateleira, 
   ProdutosFiliais.QIdealDeposito, 
   ProdutosFiliais.QMinima, 
   ProdutosFiliais.QMaxima, 
   ProdutosFiliais.QPontoReposicao, 
   ProdutosFiliais.QDiasMinimo, 
   ProdutosFiliais.QDiasMaximo, 
   ProdutosFiliais.FlagSuspensoCompra, 
   ProdutosFiliais.FlagSuspensoVenda, 
   ProdutosFiliais.Endereco, 
   ProdutosFiliais.EnderecoDeposito, 
   ProdutosFiliais.Markup,
   ProdutosFiliais.CodServicoMunicipal,
   ProdutosFiliais.CodServicoNacional,
   ProdutosFiliais.CNAE
from ProdutosFiliais 
where ProdutosFiliais.Produto = @Codigo 
    and ProdutosFiliais.Filial = @Filial ";

            try
            {
                command.CommandText = sql;
                command.Parameters.Clear();
                // Both keys are read from the object before any of its fields are overwritten by
                // the row.
                command.Parameters.Add(new SqlParameter("@Codigo", produtoFilial.CodProduto));
                command.Parameters.Add(new SqlParameter("@Filial", produtoFilial.CodFilial));

                using (SqlDataReader dr = command.ExecuteReader())
                {
                    if (dr != null && dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            // The branch code is replaced by the stored, trimmed value, which can
                            // differ in padding from the key the caller supplied.
                            produtoFilial.CodFilial = dr["Filial"]?.ToString().Trim() ?? "";
                            // The empty-string fallback only comes into play when the indexer
                            // returns null. A NULL column arrives as DBNull with empty text, and
                            // decimal.Parse rejects that text, so the read stops with the wrapped
                            // exception.
                            produtoFilial.Custo = decimal.Parse(dr["Custo"]?.ToString().Trim() ?? "");
                            produtoFilial.UltPrecoEntrada = decimal.Parse(dr["UltPrecoEntrada"]?.ToString().Trim() ?? "");
                            produtoFilial.CustoVenda = decimal.Parse(dr["CustoVenda"]?.ToString().Trim() ?? "");
                            produtoFilial.CustoMedio = decimal.Parse(dr["CustoMedio"]?.ToString().Trim() ?? "");
                            produtoFilial.Saldo = decimal.Parse(dr["Saldo"]?.ToString().Trim() ?? "");
                            produtoFilial.DataUltVenda = DateTime.Parse(dr["DataUltVenda"]?.ToString().Trim() ?? "");
                            produtoFilial.DataUltCompra = DateTime.Parse(dr["DataUltCompra"]?.ToString().Trim() ?? "");
                            produtoFilial.PrecoVenda = decimal.Parse(dr["PrecoVenda"]?.ToString().Trim() ?? "");
                            produtoFilial.FormaCompra = dr["FormaCompra"]?.ToString().Trim() ?? "";
                            produtoFilial.QIdealPrateleira = decimal.Parse(dr["QIdealPrateleira"]?.ToString().Trim() ?? "");
                            produtoFilial.QIdealDeposito = decimal.Parse(dr["QIdealDeposito"]?.ToString().Trim() ?? "");
                            produtoFilial.QMinima = decimal.Parse(dr["QMinima"]?.ToString().Trim() ?? "");
                            produtoFilial.QMaxima = decimal.Parse(dr["QMaxima"]?.ToString().Trim() ?? "");
                            produtoFilial.QDiasMinimo = decimal.Parse(dr["QDiasMinimo"]?.ToString().Trim() ?? "");
                            produtoFilial.QDiasMaximo = decimal.Parse(dr["QDiasMaximo"]?.ToString().Trim() ?? "");
                            produtoFilial.FlagSuspensoCompra = dr["FlagSuspensoCompra"]?.ToString().Trim() ?? "";
                            produtoFilial.FlagSuspensoVenda = dr["FlagSuspensoVenda"]?.ToString().Trim() ?? "";
                            produtoFilial.Endereco = dr["Endereco"]?.ToString().Trim() ?? "";
                            produtoFilial.EnderecoDeposito = dr["EnderecoDeposito"]?.ToString().Trim() ?? "";
                            produtoFilial.Markup = decimal.Parse(dr["Markup"]?.ToString().Trim() ?? "");
                            produtoFilial.CodServicoMunicipal = dr["CodServicoMunicipal"].ToString().Trim();
                            produtoFilial.CodServicoNacional = dr["CodServicoNacional"].ToString().Trim();
                            produtoFilial.CNAE = dr["CNAE"].ToString().Trim();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown with a message that names the branch-record read. Fields already
                // assigned before the failing column keep their new values.
                throw new Exception("ProdutoDAL - Falha na leitura de produto em filial. \n" + ex.Message);
            }

            return retorno;
        }


        #endregion

        #region Producto Codigos e Tributacao

        /// <summary>
        /// Wrapper that opens a dedicated connection and passes a new command to the overload that
        /// loads the alternate codes.
        /// </summary>
        public static string AgregarCodigos(Produto produto)
        {
            string retorno = "";

            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                using (SqlCommand command = conn.CreateCommand())
                {
                    command.Connection = conn;

                    AgregarCodigos(produto, command);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Rebuilds produto.Secundarios from every ProdutosCodigos row whose main code is this
        /// product's code, ordered by code. The list is cleared first, so a product with no rows
        /// ends up with an empty list.
        /// </summary>
        public static string AgregarCodigos(Produto produto, SqlCommand command)
        {
            string retorno = "";

            produto.Secundarios.Clear();

            var q = "";
            q += @"  select ";
            q += @"  ProdutosCodigos.Codigo,  ";
            q += @"  ProdutosCodigos.CodigoPrincipal,  ";
            q += @"  ProdutosCodigos.Nome,  ";
            q += @"  ProdutosCodigos.Unidade,  ";
            // Normalizes the type code. PRC, BAR, GRD and EMB pass through as they are. Any other
            // type becomes GRD when a grade is filled in and EMB otherwise. For example, type
            // "XYZ" with grade "G1" gives GRD. A NULL grade makes the comparison unknown, so it
            // also falls through to EMB.
            q += @"  case ";
            q += @"   when ProdutosCodigos.Tipo = 'PRC' then 'PRC' ";
            q += @"   when ProdutosCodigos.Tipo = 'BAR' then 'BAR' ";
            q += @"   when ProdutosCodigos.Tipo = 'GRD' then 'GRD' ";
            q += @"   when ProdutosCodigos.Tipo = 'EMB' then 'EMB' ";
            q += @"   when ProdutosCodigos.Grade <> '' then 'GRD' ";
            q += @"  else 'EMB' ";
            q += @"  end as Tipo, ";
            // Gives the display name for the type. It uses the same branches in the same order, so
            // each name always agrees with the normalized type above.
            q += @"  case ";
            q += @"   when ProdutosCodigos.Tipo = 'PRC' then 'Principal' ";
            q += @"   when ProdutosCodigos.Tipo = 'BAR' then 'Barras' ";
            q += @"   when ProdutosCodigos.Tipo = 'GRD' then 'Grade' ";
            q += @"   when ProdutosCodigos.Tipo = 'EMB' then 'Outra Embalagem' ";
            q += @"   when ProdutosCodigos.Grade <> '' then 'Grade' ";
            q += @"  else 'Outra Embalagem' ";
            q += @"  end as TipoNome, ";
            q += @"  ProdutosCodigos.TipoProporcao,  ";
            // Any value other than 'V', including NULL, is labelled Fixa. The raw TipoProporcao
            // column is still returned unchanged alongside this label.
            q += @" case ";
            q += @"   when ProdutosCodigos.TipoProporcao = 'F' then 'Fixa' ";
            q += @"   when ProdutosCodigos.TipoProporcao = 'V' then 'Variável' ";
            q += @" else 'Fixa' ";
            q += @" end as TipoProporcaoNome, ";
            q += @"  ProdutosCodigos.Proporcao,  ";
            q += @"  ProdutosCodigos.PrecoBase,  ";
            q += @"  ProdutosCodigos.ProporcaoPrecoBase,  ";
            // COALESCE turns a NULL grade into empty text, so CodGrade is never filled from a
            // NULL.
            q += @"  coalesce(ProdutosCodigos.Grade, '') as Grade, ";
            q += @"  ProdutosCodigos.GTIN, ";
            q += @"  ProdutosCodigos.VaiParaCupom,  ";
            q += @"  ProdutosCodigos.VaiParaMobile,  ";
            q += @"  ProdutosCodigos.VaiParaEcommerce,  ";
            q += @"  ProdutosCodigos.Altura,  ";
            q += @"  ProdutosCodigos.Largura,  ";
            q += @"  ProdutosCodigos.Profundidade  ";
            q += @"  from ProdutosCodigos  ";
            q += @" where ProdutosCodigos.CodigoPrincipal = @CodigoPrincipal  ";
            q += @" order by ProdutosCodigos.Codigo ";

            try
            {
                command.CommandText = q;
                command.Parameters.Clear();
                // The main code is bound untrimmed, so it must match the stored value exactly,
                // apart from SQL Server's usual handling of trailing spaces.
                command.Parameters.Add(new SqlParameter("@CodigoPrincipal", produto.Codigo));

                using (SqlDataReader dr = command.ExecuteReader())
                {
                    if (dr != null && dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            ProdutoSecundario s = new ProdutoSecundario();
                            s.CodigoSecundario = dr["Codigo"].ToString().Trim();
                            s.CodigoPrincipal = dr["CodigoPrincipal"].ToString().Trim();
                            s.Nome = dr["Nome"].ToString().Trim();
                            s.Unidade = dr["Unidade"].ToString().Trim();
                            s.Tipo = dr["Tipo"].ToString().Trim();
                            s.TipoNome = dr["TipoNome"].ToString().Trim();
                            s.TipoProporcao = dr["TipoProporcao"].ToString().Trim();
                            // Proportion, base-price proportion and the three dimensions go
                            // through decimal.Parse on their text form, so a NULL in any of them
                            // fails the whole read.
                            s.Proporcao = decimal.Parse(dr["Proporcao"].ToString());
                            s.TipoProporcaoNome = dr["TipoProporcaoNome"].ToString();
                            s.PrecoBase = dr["PrecoBase"].ToString().Trim();
                            s.ProporcaoPreco = decimal.Parse(dr["ProporcaoPrecoBase"].ToString());
                            s.CodGrade = dr["Grade"].ToString().Trim();
                            s.VaiParaCupom = dr["VaiParaCupom"].ToString().Trim();
                            s.VaiParaMobile = dr["VaiParaMobile"].ToString().Trim();
                            s.GTIN = dr["GTIN"].ToString().Trim();
                            s.VaiParaECommerce = dr["VaiParaECommerce"].ToString().Trim();
                            s.Altura = decimal.Parse(dr["Altura"].ToString());
                            s.Largura = decimal.Parse(dr["Largura"].ToString());
                            s.Profundidade = decimal.Parse(dr["Profundidade"].ToString());


                            // The row whose type is PRC stands for the product's own code. Its
                            // name and unit are taken from the already loaded produto instead of
                            // the row, and its proportion is forced to 1, so it always mirrors the
                            // product as one unit.
                            if (s.Tipo.Equals("PRC"))
                            {
                                s.Nome = produto.Nome;
                                s.Unidade = produto.Unidade;
                                s.Proporcao = 1;
                            }
                            produto.Secundarios.Add(s);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown with a message identifying the alternate-code read. Rows added before
                // the failure stay in produto.Secundarios.
                throw new Exception("ProdutoDAL - Falha na leitura de código alternativo. \n" + ex.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Opens its own connection and passes a new command to the command-taking overload,
        /// disposing both when that overload returns.
        /// </summary>
        public static string AgregarTributacao(Produto produto)
        {
            string retorno = "";
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                using (SqlCommand command = conn.CreateCommand())
                {
                    command.Connection = conn;

                    AgregarTributacao(produto, command);
                }
            }
            return retorno;
        }

        public static string AgregarTributacao(Produto local, SqlCommand command)
        {
            string retorno = "";
            return retorno;
        }

        #endregion

        #region Métodos Gerais

        /// <summary>
        /// Opens its own connection and passes a new command to the composition overload that takes
        /// a SqlCommand, then disposes both. The returned string is the empty local value, not what
        /// the inner call returns.
        /// </summary>
        public static string AgregarComposicao(Produto produto)
        {
            string retorno = "";

            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                using (SqlCommand command = conn.CreateCommand())
                {
                    command.Connection = conn;

                    AgregarComposicao(produto, command);
                }
            }

            return retorno;
        }       

        #endregion

    }
}
