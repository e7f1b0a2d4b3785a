/*
 * Loads product records from SQL Server into `Produto` objects and answers simple lookups. It
 * resolves a product by any of its codes, by GTIN or by a third party's code, and checks whether a
 * code exists. It also attaches images and picks out per-branch cost and balance figures. Most
 * operations come in pairs: one overload opens its own connection from `RegraNegocio.Conexao` and
 * hands a fresh command to a second overload, which takes an existing `SqlCommand` so callers can
 * reuse one connection. String-returning methods return an empty string on success or a message,
 * and wrap database exceptions in a new `Exception` whose text carries the original message.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using System;
using System.Collections.Generic;
using System.Linq;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Base;

namespace Persistencia.Cadastro
{
    public partial class ProdutoDAL : PersistenciaBase<Produto>
    {
        #region métodos

        /// <summary>
        /// Opens a connection of its own, then delegates to the overload that takes a command and
        /// returns that overload's message unchanged. An empty string means the product was found
        /// and loaded.
        /// </summary>
        public static string Ler(Produto produto)
        {
            string retorno = "";
            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                using (SqlCommand command = con.CreateCommand())
                {
                    command.Connection = con;
                    retorno = Ler(produto, command);
                }
            }
            return retorno;
        }

        /// <summary>
        /// Looks up `produto.Codigo` in `ProdutosCodigos`, so a principal code, barcode or other
        /// secondary code all resolve to the same product row, and copies the result into `produto`
        /// in place. The command's text and parameters are overwritten, so it must not be in use by
        /// an open reader. It returns an empty string when a row was read, a "não existe" message
        /// when none matched, and throws after logging if any step fails.
        /// </summary>
        public static string Ler(Produto produto, SqlCommand command)
        {
            string retorno = "";
            string sql = "";
            try
            {
                // The query is built line by line with newlines only for readability. Every
                // selected column is read back by name below, so renaming an alias here requires
                // the matching change in the reader loop.
                sql += "select top 1 " + System.Environment.NewLine;
                sql += "   ProdutosCodigos.Codigo, " + System.Environment.NewLine;
                sql += "   Produtos.Codigo as CodigoPrincipal, " + System.Environment.NewLine;
                sql += "   ProdutosCodigos.Nome, " + System.Environment.NewLine;
                sql += "   Produtos.Nome as NomePrincipal, " + System.Environment.NewLine;
                sql += "   Produtos.NomeExtra, " + System.Environment.NewLine;
                sql += "   ProdutosCodigos.Unidade, " + System.Environment.NewLine;
                sql += "   Produtos.Unidade as UnidadePrincipal, " + System.Environment.NewLine;
                sql += "   Produtos.Custo, " + System.Environment.NewLine;
                sql += "   Produtos.UltPrecoEntrada, " + System.Environment.NewLine;
                sql += "   Produtos.CustoVenda, " + System.Environment.NewLine;
                sql += "   Produtos.XCustoVenda, " + System.Environment.NewLine;
                sql += "   Produtos.CustoMedio, " + System.Environment.NewLine;
                sql += "   Produtos.Saldo, " + System.Environment.NewLine;
                sql += "   Produtos.SaldoTransito, " + System.Environment.NewLine;
                sql += "   Produtos.Fornecedor, " + System.Environment.NewLine;
                sql += "   Clifor.Nome as FornecedorNome, " + System.Environment.NewLine;
                sql += "   Produtos.Marca, " + System.Environment.NewLine;
                sql += "   ProdutosMarcas.Nome as MarcaNome, " + System.Environment.NewLine;
                sql += "   Produtos.PrazoEntrega, " + System.Environment.NewLine;
                sql += "   Produtos.Peso, " + System.Environment.NewLine;
                sql += "   Produtos.Volume, " + System.Environment.NewLine;
                sql += "   Produtos.PrecoVenda1, " + System.Environment.NewLine;
                sql += "   Produtos.PrecoVenda2, " + System.Environment.NewLine;
                sql += "   Produtos.PrecoVenda3, " + System.Environment.NewLine;
                sql += "   Produtos.PrecoVenda4, " + System.Environment.NewLine;
                sql += "   Produtos.Categoria, " + System.Environment.NewLine;
                sql += "   ProdutosCategorias.Nome as CategoriaNome, " + System.Environment.NewLine;
                // `coalesce` turns a NULL tax code into an empty string. Without it `ToString` on
                // the `DBNull` would also give an empty string, so both paths yield "" for a
                // missing code.
                sql += "   coalesce(Produtos.CodTributacao, '') as CodTributacao, " + System.Environment.NewLine;
                sql += "   coalesce(Produtos.CodTributacaoPDV, '') as CodTributacaoPDV, " + System.Environment.NewLine;
                sql += "   Produtos.NCM, " + System.Environment.NewLine;
                sql += "   Produtos.OrigemFiscal, " + System.Environment.NewLine;
                sql += "   Produtos.Natureza, " + System.Environment.NewLine;
                // `'M'` maps to "Material", and any other value, NULL included, maps to "Serviço";
                // the status column below follows the same pattern with `'A'` for "Ativo".
                sql += "   case  " + System.Environment.NewLine;
                sql += "     when Produtos.Natureza = 'M' then 'Material'  " + System.Environment.NewLine;
                sql += "   else  'Serviço' " + System.Environment.NewLine;
                sql += "   end as NaturezaNome, " + System.Environment.NewLine;
                sql += "   Produtos.Estocavel, " + System.Environment.NewLine;
                sql += "   Produtos.Grade, " + System.Environment.NewLine;
                sql += "   Produtos.Serie, " + System.Environment.NewLine;
                sql += "   Produtos.Lote, " + System.Environment.NewLine;
                sql += "   Produtos.Pecas, " + System.Environment.NewLine;
                sql += "   Produtos.WMS, " + System.Environment.NewLine;
                sql += "   Produtos.Guelta, " + System.Environment.NewLine;
                sql += "   Produtos.CurvaABC, " + System.Environment.NewLine;
                sql += "   Produtos.Status, " + System.Environment.NewLine;
                sql += "   case  " + System.Environment.NewLine;
                sql += "     when Produtos.Status = 'A' then 'Ativo'  " + System.Environment.NewLine;
                sql += "   else  'Inativo' " + System.Environment.NewLine;
                sql += "   end as StatusNome, " + System.Environment.NewLine;
                sql += "   Produtos.Texto, " + System.Environment.NewLine;
                sql += "   Produtos.XComissao, " + System.Environment.NewLine;
                sql += "   Produtos.DataUltVenda, " + System.Environment.NewLine;
                sql += "   Produtos.DataUltCompra, " + System.Environment.NewLine;
                sql += "   Produtos.Pesavel, " + System.Environment.NewLine;
                sql += "   Produtos.Fracao, " + System.Environment.NewLine;
                sql += "   Produtos.DataUltPreco, " + System.Environment.NewLine;
                sql += "   Produtos.PesoBruto, " + System.Environment.NewLine;
                sql += "   Produtos.GTIN, " + System.Environment.NewLine;
                sql += "   Produtos.ExtIPI, " + System.Environment.NewLine;
                sql += "   Produtos.Tipo, " + System.Environment.NewLine;
                // An unknown or NULL `Tipo` is labelled "Revenda", the same label as `REV`, while
                // the raw `Tipo` column is still returned unchanged.
                sql += "   case  " + System.Environment.NewLine;
                sql += "     when Produtos.Tipo = 'REV' then 'Revenda' " + System.Environment.NewLine;
                sql += "     when Produtos.Tipo = 'MAP' then 'Matéria Prima' " + System.Environment.NewLine;
                sql += "     when Produtos.Tipo = 'PSA' then 'Semi Acabado' " + System.Environment.NewLine;
                sql += "     when Produtos.Tipo = 'CON' then 'Consumo' " + System.Environment.NewLine;
                sql += "     when Produtos.Tipo = 'SER' then 'Serviço' " + System.Environment.NewLine;
                sql += "     when Produtos.Tipo = 'EMB' then 'Embalagem' " + System.Environment.NewLine;
                sql += "     when Produtos.Tipo = 'IMO' then 'Imobilizado' " + System.Environment.NewLine;
                sql += "     when Produtos.Tipo = 'OUT' then 'Outros' " + System.Environment.NewLine;
                sql += "   else  'Revenda' " + System.Environment.NewLine;
                sql += "   end as TipoNome, " + System.Environment.NewLine;
                sql += "   coalesce(Produtos.CodServico, '') as CodServico, " + System.Environment.NewLine;
                sql += "   Produtos.DiasValidade, " + System.Environment.NewLine;
                sql += "   Produtos.MVA, " + System.Environment.NewLine;
                sql += "   Produtos.GrupoPrecos, " + System.Environment.NewLine;
                sql += "   Produtos.QuantPorEmbalagem, " + System.Environment.NewLine;
                sql += "   Produtos.NatRecPISCofins, " + System.Environment.NewLine;
                sql += "   Produtos.CustoMedioImp, " + System.Environment.NewLine;
                sql += "   Produtos.Cest, " + System.Environment.NewLine;
                sql += "   Produtos.CSTPisCofinsEntrada, " + System.Environment.NewLine;
                sql += "   Produtos.CSTPisCofinsSaida, " + System.Environment.NewLine;
                sql += "   Produtos.OrgaoFiscalizador, " + System.Environment.NewLine;
                sql += "   Produtos.IsencaoST, " + System.Environment.NewLine;
                sql += "   Produtos.FiliaisRestritasLista, " + Environment.NewLine;
                sql += Environment.NewLine;
                // Normalises the code type. `PRC` stays `PRC`; `BAR`, `GRD` and `EMB` become
                // `EMB`. Any other type becomes `GRD` when the code row has a non-empty `Grade`,
                // otherwise `EMB`. For example, type `'XYZ'` with grade `'P'` gives `'GRD'`, but
                // type `'GRD'` gives `'EMB'`, because the earlier `when` matches first.
                sql += "   case  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.Tipo = 'PRC' then 'PRC'  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.Tipo = 'BAR' then 'EMB'  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.Tipo = 'GRD' then 'EMB'  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.Tipo = 'EMB' then 'EMB'  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.Grade <> '' then 'GRD'  " + System.Environment.NewLine;
                sql += "   else 'EMB'  " + System.Environment.NewLine;
                sql += "   end as TipoCodigo, " + System.Environment.NewLine;
                sql += "   case  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.Tipo = 'PRC' then 'Principal'  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.Tipo = 'BAR' then 'Barras'  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.Tipo = 'GRD' then 'Grade'  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.Tipo = 'EMB' then 'Outro Código'  " + System.Environment.NewLine;
                sql += "   else 'Outro Código'  " + System.Environment.NewLine;
                sql += "   end as TipoCodigoNome, " + System.Environment.NewLine;
                sql += "   ProdutosCodigos.TipoProporcao,  " + System.Environment.NewLine;
                sql += "   case  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.TipoProporcao = 'F' then 'Fixa'  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.TipoProporcao = 'V' then 'Variável'  " + System.Environment.NewLine;
                sql += "   else 'Fixa'  " + System.Environment.NewLine;
                sql += "   end as TipoProporcaoNome, " + System.Environment.NewLine;
                sql += "   ProdutosCodigos.Proporcao,  " + System.Environment.NewLine;
                // A `PrecoBase` outside the seven known values is reported as `PV1`. A NULL
                // `PrecoBase` makes `not in` evaluate to unknown, so it falls to the `else` and
                // stays NULL, which the reader turns into an empty string.
                sql += "   case  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.PrecoBase not in ('PV1', 'PV2', 'PV3', 'PV4', 'PENT', 'CST', 'CMD') then 'PV1'  " + System.Environment.NewLine;
                sql += "   else ProdutosCodigos.PrecoBase  " + System.Environment.NewLine;
                sql += "   end as PrecoBase, " + System.Environment.NewLine;
                sql += "   case  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.PrecoBase = 'PV1'  then 'Preço de Venda 1'  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.PrecoBase = 'PV2'  then 'Preço de Venda 2'  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.PrecoBase = 'PV3'  then 'Preço de Venda 3'  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.PrecoBase = 'PV4'  then 'Preço de Venda 4'  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.PrecoBase = 'PENT' then 'Preço de Entrada'  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.PrecoBase = 'CST'  then 'Custo'  " + System.Environment.NewLine;
                sql += "     when ProdutosCodigos.PrecoBase = 'CMD'  then 'Custo Médio'  " + System.Environment.NewLine;
                sql += "   else 'Preço Venda 1'  " + System.Environment.NewLine;
                sql += "   end as PrecoBaseNome, " + System.Environment.NewLine;
                sql += "   ProdutosCodigos.ProporcaoPrecoBase,  " + System.Environment.NewLine;
                sql += "   ProdutosCodigos.Grade as CodGrade,  " + System.Environment.NewLine;
                sql += "   ProdutosCodigos.VaiParaCupom,  " + System.Environment.NewLine;
                sql += "   ProdutosCodigos.VaiParaMobile,  " + System.Environment.NewLine;
                sql += "   ProdutosCodigos.GTIN as GTINCodigo,  " + System.Environment.NewLine;
                sql += "   ProdutosCodigos.VaiParaECommerce,  " + System.Environment.NewLine;
                sql += "   ProdutosCodigos.Altura,  " + System.Environment.NewLine;
                sql += "   ProdutosCodigos.Largura,  " + System.Environment.NewLine;
                sql += "   ProdutosCodigos.Profundidade,  " + System.Environment.NewLine;
                // `Minimo` is the sum of minimum quantities over all the product's
                // `ProdutosFiliais` rows, or 0 when it has none. `Markup` comes from a single such
                // row (`top 1` with no ordering), or 0 when none exists.
                sql += "   coalesce((select sum(ProdutosFiliais.QMinima) from ProdutosFiliais where ProdutosFiliais.Produto = Produtos.Codigo), 0) as Minimo, " + System.Environment.NewLine;
                sql += "   coalesce((select top 1 ProdutosFiliais.Markup from ProdutosFiliais where ProdutosFiliais.Produto = Produtos.Codigo), 0) as Markup" + System.Environment.NewLine;
                // The comma join with equality conditions acts as an inner join. A code whose
                // product has no matching category, brand or supplier row returns no row and is
                // reported as non-existent.
                sql += "from ProdutosCodigos, Produtos, ProdutosCategorias, ProdutosMarcas, Clifor " + System.Environment.NewLine;
                sql += "where " + System.Environment.NewLine;
                sql += "   ProdutosCodigos.Codigo = @Codigo " + System.Environment.NewLine;
                sql += "   and Produtos.Codigo = ProdutosCodigos.CodigoPrincipal " + System.Environment.NewLine;
                sql += "   and ProdutosCategorias.Codigo = Produtos.Categoria " + System.Environment.NewLine;
                sql += "   and ProdutosMarcas.Codigo = Produtos.Marca " + System.Environment.NewLine;
                sql += "   and Clifor.Codigo = Produtos.Fornecedor ";
                command.CommandText = sql;
                // The command may arrive reused from earlier calls, so old parameters are cleared
                // before `@Codigo` is added.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", produto.Codigo));
                bool existe = false;
                // Clearing `Secundarios` first means the list is empty after a read. This query
                // fills only the single `Secundario` object, not the list.
                produto.Secundarios.Clear();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            existe = true;
                            // `Codigo` is overwritten with the principal code. A product read by a
                            // barcode ends with its principal code in `Codigo` and the barcode
                            // kept in `Secundario.CodigoSecundario`.
                            produto.Codigo = reader["CodigoPrincipal"].ToString().Trim();
                            produto.CodigoPrincipal = reader["CodigoPrincipal"].ToString().Trim();
                            produto.Nome = reader["Nome"].ToString().Trim();
                            produto.NomePrincipal = reader["NomePrincipal"].ToString().Trim();
                            produto.NomeExtra = reader["NomeExtra"].ToString().Trim();
                            produto.Unidade = reader["Unidade"].ToString().Trim();
                            produto.UnidadePrincipal = reader["UnidadePrincipal"].ToString().Trim();
                            // Numeric columns are parsed from their string form. A NULL column
                            // becomes an empty string and makes `decimal.Parse` throw, which lands
                            // in the catch below.
                            produto.Custo = decimal.Parse(reader["Custo"].ToString());
                            // The company-wide cost, average cost and balance are also copied into
                            // the per-branch fields, so those fields hold sensible values until
                            // `GetCustoFilial` overwrites them with one branch's figures.
                            produto.CustoFilial = decimal.Parse(reader["Custo"].ToString());
                            produto.UltPrecoEntrada = decimal.Parse(reader["UltPrecoEntrada"].ToString());
                            produto.CustoVenda = decimal.Parse(reader["CustoVenda"].ToString());
                            produto.XCustoVenda = decimal.Parse(reader["XCustoVenda"].ToString());
                            produto.CustoMedio = decimal.Parse(reader["CustoMedio"].ToString());
                            produto.CustoMedioFilial = decimal.Parse(reader["CustoMedio"].ToString());
                            produto.Saldo = decimal.Parse(reader["Saldo"].ToString());
                            produto.SaldoFilial = decimal.Parse(reader["Saldo"].ToString());
                            produto.SaldoTransito = decimal.Parse(reader["SaldoTransito"].ToString());
                            produto.CodFornecedor = reader["Fornecedor"].ToString().Trim();
                            produto.FornecedorNome = reader["FornecedorNome"].ToString().Trim();
                            produto.CodMarca = reader["Marca"].ToString().Trim();
                            produto.NomeMarca = reader["MarcaNome"].ToString().Trim();
                            produto.Peso = decimal.Parse(reader["Peso"].ToString());
                            produto.PrazoEntrega = int.Parse(reader["PrazoEntrega"].ToString());
                            produto.Volume = decimal.Parse(reader["Volume"].ToString());
                            produto.PrecoVenda1 = decimal.Parse(reader["PrecoVenda1"].ToString());
                            produto.PrecoVenda2 = decimal.Parse(reader["PrecoVenda2"].ToString());
                            produto.PrecoVenda3 = decimal.Parse(reader["PrecoVenda3"].ToString());
                            produto.PrecoVenda4 = decimal.Parse(reader["PrecoVenda4"].ToString());
                            // `Categoria`, `GrupoPreco` and `NCM` are assumed to be
                            // already-created objects on `produto`; only their identifying
                            // property is set here.
                            produto.Categoria.Id = reader["Categoria"].ToString().Trim();
                            produto.CodTributacao = reader["CodTributacao"].ToString().Trim();
                            produto.CodTributacaoPDV = reader["CodTributacaoPDV"].ToString().Trim();
                            produto.GrupoPreco.Id = reader["GrupoPrecos"].ToString().Trim();
                            produto.NCM.Codigo = reader["NCM"].ToString().Trim();
                            produto.OrigemFiscal = reader["OrigemFiscal"].ToString().Trim();
                            produto.Natureza = reader["Natureza"].ToString().Trim();
                            produto.NaturezaNome = reader["NaturezaNome"].ToString().Trim();
                            produto.Estocavel = reader["Estocavel"].ToString().Trim();
                            produto.Grade = reader["Grade"].ToString().Trim();
                            produto.Pecas = reader["Pecas"].ToString().Trim();
                            produto.Serie = reader["Serie"].ToString().Trim();
                            produto.Lote = reader["Lote"].ToString().Trim();
                            produto.WMS = reader["WMS"].ToString().Trim();
                            produto.Guelta = reader["Guelta"].ToString().Trim();
                            produto.CurvaABC = reader["CurvaABC"].ToString().Trim();
                            produto.Status = reader["Status"].ToString().Trim();
                            produto.StatusNome = reader["StatusNome"].ToString().Trim();
                            produto.Texto = reader["Texto"].ToString().Trim();
                            produto.XComissao = decimal.Parse(reader["XComissao"].ToString());
                            produto.Pesavel = reader["Pesavel"].ToString().Trim();
                            produto.Multiplo = decimal.Parse(reader["Fracao"].ToString());
                            produto.PesoBruto = decimal.Parse(reader["PesoBruto"].ToString());
                            produto.GTIN = reader["GTIN"].ToString().Trim();
                            produto.ExtIPI = reader["ExtIPI"].ToString().Trim();
                            produto.Tipo = reader["Tipo"].ToString().Trim();
                            produto.CodServico = reader["CodServico"].ToString().Trim();
                            produto.DiasValidade = int.Parse(reader["DiasValidade"].ToString());
                            produto.MVA = decimal.Parse(reader["MVA"].ToString());
                            produto.QPorEmbalagem = decimal.Parse(reader["QuantPorEmbalagem"].ToString());
                            produto.NatRecPISCOFINS = reader["NatRecPisCofins"].ToString().Trim();
                            produto.CustoMedioImp = decimal.Parse(reader["CustoMedioImp"].ToString());
                            produto.CodCest = reader["Cest"].ToString().Trim();
                            produto.CodCSTPISCOFINSEntrada = reader["CSTPisCofinsEntrada"].ToString().Trim();
                            produto.CodCSTPISCOFINSSaida = reader["CSTPisCofinsSaida"].ToString().Trim();
                            produto.IsencaoST = reader["IsencaoST"].ToString().Trim();
                            produto.OrgaoFiscalizador = reader["OrgaoFiscalizador"].ToString().Trim();
                            produto.Minimo = decimal.Parse(reader["Minimo"].ToString());
                            produto.Markup = decimal.Parse(reader["Markup"].ToString());
                            produto.FiliaisRestritasLista = reader["FiliaisRestritasLista"].ToString().Trim();
                            // Splitting on commas gives one entry per listed branch. An empty list
                            // string still gives a one-element array holding an empty string, not
                            // an empty array.
                            produto.FiliaisRestritas = produto.FiliaisRestritasLista.Split(',');

                            // These fields describe the specific code row that matched `@Codigo`,
                            // as opposed to the principal product fields above.
                            produto.Secundario.CodigoSecundario = reader["Codigo"].ToString().Trim();
                            produto.Secundario.Nome = reader["Nome"].ToString().Trim();
                            produto.Secundario.Unidade = reader["Unidade"].ToString().Trim();
                            produto.Secundario.Tipo = reader["TipoCodigo"].ToString().Trim().Trim();
                            produto.Secundario.TipoNome = reader["TipoCodigoNome"].ToString().Trim();
                            produto.Secundario.TipoProporcao = reader["TipoProporcao"].ToString().Trim();
                            produto.Secundario.TipoProporcaoNome = reader["TipoProporcaoNome"].ToString().Trim();
                            produto.Secundario.Proporcao = decimal.Parse(reader["Proporcao"].ToString());
                            produto.Secundario.PrecoBase = reader["PrecoBase"].ToString().Trim().Trim();
                            produto.Secundario.PrecoBaseNome = reader["PrecoBaseNome"].ToString().Trim();
                            produto.Secundario.ProporcaoPreco = decimal.Parse(reader["ProporcaoPrecoBase"].ToString());
                            produto.Secundario.VaiParaCupom = reader["VaiParaCupom"].ToString().Trim();
                            produto.Secundario.VaiParaMobile = reader["VaiParaMobile"].ToString().Trim();
                            produto.Secundario.GTIN = reader["GTINCodigo"].ToString().Trim();
                            produto.Secundario.VaiParaECommerce = reader["VaiParaECommerce"].ToString().Trim();
                            produto.Secundario.Altura = decimal.Parse(reader["Altura"].ToString());
                            produto.Secundario.Largura = decimal.Parse(reader["Largura"].ToString());
                            produto.Secundario.Profundidade = decimal.Parse(reader["Profundidade"].ToString());
                            produto.Secundario.CodGrade = reader["CodGrade"].ToString().Trim().Trim();
                            // `Grupo` is the part of the category id before the first dot. For
                            // example, `"01.02.03"` gives `"01"`, and an id without a dot is used
                            // whole.
                            produto.Grupo = produto.Categoria.Id.Split(".")[0];
                        }
                    }
                    else
                    {
                        retorno = "ProdutoDAL - Erro ao executar a leitura do Reader ProdutoDAL. " + produto.Codigo;
                    }
                }
                // This runs only after the reader is disposed, because the same command and
                // connection are reused. It also runs when no product was found, using whatever
                // category id `produto` already held.
                ProdutoCategoriaDAL.ReadCategoryWithCommand(produto.Categoria, command);
                // Set after the category read so a missing product always reports "não existe",
                // even though the reader step left `retorno` empty.
                if (!existe) retorno = "ProdutoDAL - Não existe o produto. " + produto.Codigo;
            }
            catch (Exception ex)
            {
                // The failure is logged under the product code before rethrowing. The rethrown
                // exception carries only the original message text.
                LoggDAL.Incluir("Produto", produto.Codigo, "FALHA", "Falha na leitura: " + ex.Message);
                throw new Exception("ProdutoDAL - Falha na leitura de produto. \n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Resolves a GTIN to a product's principal code using only the `Produtos.GTIN` column, so
        /// GTINs stored on secondary codes in `ProdutosCodigos` are not searched. It returns an
        /// empty string when nothing matches.
        /// </summary>
        public static string LerPorGTIN(string gtin)
        {
            string retorno = "";
            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;
                try
                {
                    string sql = "select top 1 \r\n      coalesce(Produtos.Codigo, '') as Codigo\r\n from Produtos \r\nwhere Produtos.GTIN = @GTIN ";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    // The GTIN is trimmed before matching. A null `gtin` throws here, inside the
                    // `try`, and surfaces as the wrapped "leitura via GTIN" exception.
                    command.Parameters.Add(new SqlParameter("@GTIN", gtin.Trim()));
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            retorno = reader["Codigo"].ToString().Trim();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoDAL - Falha na leitura via GTIN. \n" + ex.Message);
                }
            }
            return retorno;
        }

        /// <summary>
        /// Maps a third party's own product code to the internal product code through
        /// `ProdutosTerceiros`. Both the third-party product code and the third party's code must
        /// match, and an empty string is returned when no mapping exists.
        /// </summary>
        public static string LerPorCodTerceiro(string CodProdutoTerceiro, string CodTerceiro)
        {
            string retorno = "";
            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;
                try
                {
                    // The inner join keeps only mappings whose product still exists in `Produtos`.
                    // `RTRIM` strips trailing spaces in SQL, so the value is not trimmed again
                    // when read.
                    command.CommandText = " " +
                    "  select top 1 " +
                    "  RTRIM(ISNULL(ProdutosTerceiros.CodProduto, Produtos.Codigo)) as Codigo " +
                    "  from Produtos  " +
                    "  inner join ProdutosTerceiros on ProdutosTerceiros.CodProduto = Produtos.Codigo " +
                    "  where " +
                    "    ProdutosTerceiros.CodProdutoTerceiro = @CODPRODUTOTERCEIRO " +
                    "    and ProdutosTerceiros.CodTerceiro = @CODTERCEIRO ";
                    command.Parameters.Add(new SqlParameter("@CODPRODUTOTERCEIRO", CodProdutoTerceiro));
                    command.Parameters.Add(new SqlParameter("@CODTERCEIRO", CodTerceiro));
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader == null) return "";
                        while (reader.Read())
                        {
                            retorno = reader["Codigo"].ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoDAL - Falha na leitura. \n" + ex.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Opens its own connection and reports whether the code exists in `ProdutosCodigos`, that
        /// is, as any principal or secondary code.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool retorno = false;
            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                using (SqlCommand command = con.CreateCommand())
                {
                    command.Connection = con;
                    retorno = Existe(codigo, command);
                }
            }
            return retorno;
        }

        /// <summary>
        /// Counts rows in `ProdutosCodigos` for the code; any count above zero returns `true`. The
        /// result starts as `true` and only an exact zero flips it, so an exception is the only
        /// other outcome.
        /// </summary>
        public static bool Existe(string codigo, SqlCommand command)
        {
            bool retorno = true;
            try
            {
                command.CommandText = "select count(*) from ProdutosCodigos where Codigo = @Codigo ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                int total = Convert.ToInt32(command.ExecuteScalar());
                if (total == 0)
                {
                    retorno = false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoDAL - Falha em ver se existe via código de produto. \n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Opens its own connection and reports whether the code exists as a principal product in
        /// `Produtos`. A barcode that exists only in `ProdutosCodigos` gives `false` here but
        /// `true` from `Existe`.
        /// </summary>
        public static bool ExistePrincipal(string codigo)
        {
            bool retorno = false;
            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                using (SqlCommand command = con.CreateCommand())
                {
                    command.Connection = con;
                    retorno = ExistePrincipal(codigo, command);
                }
            }
            return retorno;
        }

        /// <summary>
        /// Same counting rule as `Existe(codigo, command)`, applied to the `Produtos` table, with
        /// its parameters cleared first so a reused command carries no stale values.
        /// </summary>
        public static bool ExistePrincipal(string codigo, SqlCommand command)
        {
            bool retorno = true;
            try
            {
                command.CommandText = "select count(*) from Produtos where Codigo = @Codigo ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                int total = Convert.ToInt32(command.ExecuteScalar());
                if (total == 0)
                {
                    retorno = false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoDAL - Falha em ver se existe via código principal do produto. \n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Replaces `produto.Imagens` with the list loaded by `ProdutoImagemDAL` for
        /// `produto.Codigo`. It returns an empty string on success, or wraps any failure in an
        /// exception naming the image read.
        /// </summary>
        public static string AgregarImagens(Produto produto)
        {
            string retorno = "";
            try
            {
                produto.Imagens = ProdutoImagemDAL.LerImagensProduto(produto.Codigo);
            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoDAL - Falha na leitura das imagens do produto. \n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Returns -1 for an empty list; otherwise it returns how many images have `FlagPrincipal`
        /// set. For example, three images with one flagged give 1 and none flagged give 0, so
        /// callers can tell "no images" from "no principal image". A null list throws.
        /// </summary>
        public static int VerificaPrincipal(List<ProdutoImagem> imagens)
        {
            int total = -1;
            if (imagens.Count > 0) total = 0;
            foreach (ProdutoImagem pd in imagens)
            {
                if (pd.FlagPrincipal)
                {
                    total++;
                }
            }
            return total;
        }

        /// <summary>
        /// Copies one branch's average cost, cost and balance from `produto.ProdutosFiliais` into
        /// the product's per-branch fields. Branch codes are compared after trimming both sides,
        /// with a case-sensitive match. With no match, the fields keep their previous values, such
        /// as the company-wide figures set by `Ler`. If several entries match, the last one wins.
        /// It always returns an empty string.
        /// </summary>
        public static string GetCustoFilial(Produto produto, string filial)
        {
            string retorno = "";
            // An empty branch list triggers `AgregarSaldos` once, and the loop then scans whatever
            // `ProdutosFiliais` holds afterwards.
            if (produto.ProdutosFiliais.Count < 1)
            {
                AgregarSaldos(produto);
            }
            foreach (ProdutoFilial pf in produto.ProdutosFiliais)
            {
                if (pf.CodFilial.Trim().Equals(filial.Trim()))
                {
                    produto.CustoMedioFilial = pf.CustoMedio;
                    produto.CustoFilial = pf.Custo;
                    produto.SaldoFilial = pf.Saldo;
                }
            }
            return retorno;
        }
        /// <summary>
        /// Opens its own connection and runs the command-taking `AgregarSaldos` overload on it. It
        /// returns an empty string whatever that overload returns, so failures reach the caller
        /// only as exceptions.
        /// </summary>
        public static string AgregarSaldos(Produto produto)
        {
            string retorno = "";
            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                using (SqlCommand command = con.CreateCommand())
                {
                    command.Connection = con;
                    AgregarSaldos(produto, command);
                }
            }
            return retorno;
        }


        #endregion
    }
}
