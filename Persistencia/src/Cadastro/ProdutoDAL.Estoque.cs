/*
 * Validates product stock and fiscal fields and reads stock quantities from SQL Server for the
 * product persistence class. Each Consistir method takes one raw field value and returns an empty
 * string when it passes, or a message naming the field and the rejected value, most of them ending
 * in a line break so a caller can append several results into one report. The checks either
 * delegate to Util range, numeric and text helpers or ask another DAL class whether a code exists.
 * Each Get method opens its own connection from RegraNegocio.Conexao and runs its query. Failures
 * inside the query block are rethrown as a new Exception that joins a fixed description with the
 * original message.
 */
using System;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;
using System.Data;
using Modelo._Util;

namespace Persistencia.Cadastro
{
    public partial class ProdutoDAL : Persistencia.Base.PersistenciaBase<Modelo.Cadastro.Produto>
    {
        // CONSISTENCIAS
        public static string ConsistirWMS(string x)
        {
            // An empty result from Util.ConsistirFaixa against the list "S|N" means the value
            // passed. Any other result is replaced by this message with the rejected value
            // appended, so callers can treat an empty return as valid.
            string m = "";
            if (!Util.ConsistirFaixa(x, "S|N").Equals(""))
                m = "WMS inválido.  " + x;
            return m;
        }
        public static string ConsistirGuelta(string x)
        {
            // Applies the same S|N rule as ConsistirWMS. Like that method, and unlike most checks
            // here, its message carries no trailing line break.
            string m = "";
            if (!Util.ConsistirFaixa(x, "S|N").Equals(""))
                m = "Guelta inválido.  " + x;
            return m;
        }
        public static string ConsistirDiasValidade(string x)
        {
            // Util.ConsistirNum gets 0 as its second argument, where the other numeric checks pass
            // 4 or 8, and 0 and 999999 as its last two. A non-empty result is overwritten with
            // this file's message, so the detail that Util produced is dropped.
            string m = Util.ConsistirNum(x, 0, 0, 999999);
            if (! m.Equals(""))
                m = " Dias de Validade inválido" + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirMVA(string x)
        {
            // Passes 4 as the second argument and 0.0000m and 99999999 as the last two. Several
            // quantity checks below reuse exactly these arguments.
            string m = Util.ConsistirNum(x, 4, 0.0000m, 99999999);
            if (!m.Equals(""))
                m = " MVA inválido. " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirGrupoPreco(string x)
        {
            string m = "";
            // The lookup and the message both use the text returned by Util.LimparCaracteres, not
            // the raw input.
            x = Util.LimparCaracteres(x);
            // Here GrupoPrecoDAL.Existe returns a string rather than a bool, and any non-empty
            // return is taken as a failed lookup.
            if (!GrupoPrecoDAL.Existe(x).Equals(""))
            {
                m = "Grupo de Preço inválido. " + x + Environment.NewLine;
            }
            return m;
        }
        public static string ConsistirQuantPorEmbalagem(string x)
        {
            // Uses the same ConsistirNum arguments as ConsistirMVA, so both fields accept the same
            // values.
            string m = Util.ConsistirNum(x, 4, 0.0000m, 99999999);
            if (m != "")
                m = " Quantidade por Embalagem inválida. " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirNatRecPISCOFINS(string x)
        {
            // Uses the alphanumeric check Util.ConsistirAlfaBranco with 3 as its second argument.
            // A non-empty result is replaced by the field message.
            string m = Util.ConsistirAlfaBranco(x, 3);
            if (m != "")
                m = " Natureza do Recolhimento PIS COFINS inválida. " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirCustoMedioImp(string x)
        {
            // Differs from the MVA check only in passing 8 instead of 4 as the second argument.
            string m = Util.ConsistirNum(x, 8, 0.0000m, 99999999);
            if (m != "")
                m = " Custo Médio Importado " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirPeps(string x)
        {
            // Applies the same S|N flag rule as WMS, but this message ends with a line break.
            string m = "";
            if (!Util.ConsistirFaixa(x, "S|N").Equals(""))
                m = "Peps inválido.  " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirCest(string cest)
        {
            string m = "";
            // Asks CestDAL about the CEST code alone. The overload further down also passes the
            // NCM to the lookup.
            if (! CestDAL.Existe(cest))
            {
                m = "Cest inválido. " + cest.Trim() + Environment.NewLine;
            }
            return m;
        }
        public static string ConsistirCSTPisCofinsEntrada(string cst)
        {
            // Entry and exit CSTs share the same CSTDAL.Existe lookup. Only the message text tells
            // them apart, so a code that passes for one direction also passes for the other.
            string m = "";
            if (!CSTDAL.Existe(cst))
            {
                m = "CST Pis COFINS de entrada inválido. " + cst.Trim() + Environment.NewLine;
            }
            return m;
        }
        public static string ConsistirCSTPisCofinsSaida(string cst)
        {
            // Uses the same lookup as the entry check, with the exit wording in the message.
            string m = "";
            if (!CSTDAL.Existe(cst))
            {
                m = "CST Pis COFINS de saída inválido. " + cst.Trim() + Environment.NewLine;
            }
            return m;
        }
        public static string ConsistirCest(string cest, string ncm)
        {
            string m = "";
            // A CEST of seven zeros returns as valid before any lookup, so it is accepted together
            // with any NCM.
            if (cest == "0000000") return m;
            // Any other CEST must pass CestDAL.Existe together with the given NCM.
            if (!CestDAL.Existe(cest, ncm))
            {
                m = "Cest com NCM inválido. " + cest.Trim() + " " + ncm.Trim() + Environment.NewLine;
            }
            return m;
        }
        public static string ConsistirIsencaoST(string x)
        {
            // Applies the S|N flag rule to the ST exemption code.
            string m = "";
            if (!Util.ConsistirFaixa(x, "S|N").Equals(""))
                m = " Código de Isenção ST inválido.  " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirOrgaoFiscalizador(string x)
        {
            // Util.ConsistirAlfaBranco gets 32 as its second argument, and the raw value is not
            // cleaned first.
            string m = Util.ConsistirAlfaBranco(x, 32);
            if (m != "")
                m = " Órgão Fiscalizador inválido. " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirFiliaisRestritasLista(string x)
        {
            // Util.ConsistirAlfaBranco gets 512 as its second argument for the restricted branch
            // list, which is checked as a single text value.
            string m = Util.ConsistirAlfaBranco(x, 512);
            if (m != "")
                m = "Lista de filiais restritas inválida. " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirFilial(string x)
        {
            string m = "";
            // The cleaned value is also trimmed for FilialDAL.Existe, but the message shows it
            // untrimmed.
            x = Util.LimparCaracteres(x);
            if (!FilialDAL.Existe(x.Trim()))
            {
                m = "Filial inválida. " + x + Environment.NewLine;
            }
            return m;
        }
        public static string ConsistirEndereco(string x)
        {
            string m = "";
            // Cleans, trims, and then checks the text with 18 as the ConsistirAlfaBranco argument.
            x = Util.LimparCaracteres(x);
            if (!Util.ConsistirAlfaBranco(x.Trim(), 18).Equals(""))
            {
                m = "Endereço inválido. " + x + Environment.NewLine;
            }
            return m;
        }
        public static string ConsistirQMinima(string x)
        {
            string m = "";
            // Callers must pass a non-null string, because x is trimmed before the numeric check.
            // The arguments match the MVA check.
            if (!Util.ConsistirNum(x.Trim(), 4, 0.0000m, 99999999).Equals(""))
            {
                m = "Quantidade mínima inválida. " + x + Environment.NewLine;
            }
            return m;
        }
        public static string ConsistirQMaxima(string x)
        {
            string m = "";
            // Runs the same check as the minimum quantity. Nothing here compares the maximum
            // against the minimum, so any relation between them has to be enforced elsewhere.
            if (!Util.ConsistirNum(x.Trim(), 4, 0.0000m, 99999999).Equals(""))
            {
                m = "Quantidade máxima inválida. " + x + Environment.NewLine;
            }
            return m;
        }
        public static string ConsistirMarkup(string x)
        {
            string m = "";
            // Markup reuses the quantity arguments, 4 and the range 0.0000m to 99999999.
            if (!Util.ConsistirNum(x.Trim(), 4, 0.0000m, 99999999).Equals(""))
            {
                m = "Markup inválida. " + x + Environment.NewLine;
            }
            return m;
        }
        public static string ConsistirCodServicoMunicipal(string x)
        {
            string m = "";
            // The municipal service code is cleaned and trimmed, then checked with 20 as the
            // ConsistirAlfaBranco argument.
            x = Util.LimparCaracteres(x);
            if (!Util.ConsistirAlfaBranco(x.Trim(), 20).Equals(""))
            {
                m = "Código de serviço municipal inválido. " + x + Environment.NewLine;
            }
            return m;
        }
        public static string ConsistirCodServicoNacional(string x)
        {
            // The national service code follows the same steps with 6 as the argument.
            string m = "";
            x = Util.LimparCaracteres(x);
            if (!Util.ConsistirAlfaBranco(x.Trim(), 6).Equals(""))
            {
                m = "Código de serviço nacional inválido. " + x + Environment.NewLine;
            }
            return m;
        }
        public static string ConsistirCNAE(string x)
        {
            string m = "";
            x = Util.LimparCaracteres(x);
            if (!Util.ConsistirAlfaBranco(x.Trim(), 9).Equals(""))
            {
                m = "CNAE inválido. " + x + Environment.NewLine;
            }
            return m;
        }        
        public static string ConsistirCodigoAlternativo(string codigo)
        {
            string m = "";
            // Uses Util.ConsistirAlfa rather than ConsistirAlfaBranco, with 25 as its argument and
            // no cleaning or trimming.
            if (Util.ConsistirAlfa(codigo, 25) != "")
            {
                m = "Código secundário inválido. " + codigo + Environment.NewLine;
            }
            return m;
        }
        public static string ConsistirAlternativoTipo(string x)
        {
            string m = "";
            // The accepted values come from ProdutoSecundario.TiposValidos, so adding a type there
            // extends this check without touching this method.
            if (!Util.ConsistirFaixa(x, ProdutoSecundario.TiposValidos).Equals(""))
                m = "Tipo de código secundário inválido.  " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirAlternativoTipoProporcao(string x)
        {
            string m = "";
            // The accepted values come from ProdutoSecundario.TiposProporcoesValidos.
            if (!Util.ConsistirFaixa(x, ProdutoSecundario.TiposProporcoesValidos).Equals(""))
                m = "Tipo de proporção secundário inválido.  " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirAlternativoProporcao(string x)
        {
            string m = "";
            // Passes 8 as the second argument and 0.0001m instead of 0 as the third, so this
            // check's arguments differ from the quantity checks.
            if (!Util.ConsistirNum(x, 8, 0.0001m, 9999999).Equals(""))
                m = "Proporção secundário inválida.  " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirAlternativoPrecoBase(string x)
        {
            string m = "";
            // The accepted base prices come from ProdutoSecundario.PrecosBaseValidos.
            if (!Util.ConsistirFaixa(x, ProdutoSecundario.PrecosBaseValidos).Equals(""))
                m = "Preço base secundário inválido.  " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirAlternativoProporcaoPreco(string x)
        {
            string m = "";
            // Passes 4 and 0.0001m, the same arguments as the height, width and depth checks
            // below.
            if (!Util.ConsistirNum(x, 4, 0.0001m, 9999999).Equals(""))
                m = "Proporção para preço alternativo inválida.  " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirAlternativoGrade(string tipo, string x)
        {
            string m = "";
            // Only tipo "GRD" requires a grid. Traced cases: tipo "GRD" with x "" gives the
            // missing-grid message. Tipo "GRD" with a grid code such as "G1" passes. Any other
            // tipo with x "S" gives the grid-given message. Any other tipo with "G1" skips the
            // block and passes. Tipo "GRD" with x null also skips the block and passes.
            if (x == "S" || (x != null && tipo == "GRD"))
            {
                // With tipo "GRD", an empty x means no grid was supplied. The method returns at
                // once so only one message is produced.
                if (tipo.Equals("GRD"))
                {
                    if (x.Equals(""))
                    {
                        m = "Grade não definida para alternativo que exige grade.  " + x + Environment.NewLine;
                        return m;
                    }
                }
                // Without "GRD", the block is only entered when x is "S", which is non-empty and
                // so always gets the grid-given message here.
                if (! tipo.Equals("GRD"))
                {
                    if (!x.Equals(""))
                    {
                        m = "Grade informada para alternativo que não tem grade.  " + x + Environment.NewLine;
                        return m;
                    }
                }
            }
            return m;
        }
        public static string ConsistirAlternativoVaiParaPDV(string x)
        {
            string m = "";
            // Applies the S|N flag rule to sending the alternate code to the PDV.
            if (!Util.ConsistirFaixa(x, "S|N").Equals(""))
                m = "Indicador de vai para PDV de código alternativo inválido.  " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirAlternativoVaiParaPalm(string x)
        {
            string m = "";
            // Applies the S|N flag rule to the mobile flag.
            if (!Util.ConsistirFaixa(x, "S|N").Equals(""))
                m = "Indicado de vai para mobile de código alternativo inválido.  " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirAlternativoVaiParaECommerce(string x)
        {
            string m = "";
            // Applies the S|N flag rule to the eCommerce flag.
            if (!Util.ConsistirFaixa(x, "S|N").Equals(""))
                m = "Indicador de vai para eCommerce de código alternativo inválido.  " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirAlternativoAltura(string x)
        {
            string m = "";
            // Height, width and depth share these arguments, 4 and 0.0001m to 9999999, with the
            // price proportion check.
            if (!Util.ConsistirNum(x, 4, 0.0001m, 9999999).Equals(""))
                m = "Altura inválida.  " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirAlternativoLargura(string x)
        {
            string m = "";
            // Uses the same numeric rule as the height check.
            if (!Util.ConsistirNum(x, 4, 0.0001m, 9999999).Equals(""))
                m = "Largura inválida.  " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirAlternativoProfundidade(string x)
        {
            string m = "";
            // Uses the same numeric rule as the height check.
            if (!Util.ConsistirNum(x, 4, 0.0001m, 9999999).Equals(""))
                m = "Profundidade inválida.  " + x + Environment.NewLine;
            return m;
        }

        // OPERACOES DE BANCO
        public static string[] GetProximo(string codigo)
        {
            // Slots 0 to 2 receive the highest product code, the code on the latest product log
            // entry, and the code that follows codigo.
            string[] m = new string[4];
            string q = "";
            // Each call opens and disposes its own connection. Nothing is shared between calls.
            using (SqlConnection s = new SqlConnection(RegraNegocio.Conexao))
            {
                s.Open();
                using (SqlCommand x = s.CreateCommand())
                {
                    x.Connection = s;
                    try
                    {
                        // último
                        q = " select coalesce(max(Produtos.Codigo), '') as Codigo ";
                        // The ReadUncommitted hint lets this read ignore locks, so it can see rows
                        // from transactions not yet committed.
                        q += " from Produtos (ReadUncommitted) ";
                        x.CommandText = q;
                        using (SqlDataReader dr0 = x.ExecuteReader())
                        {
                            // If the reader returns more than one row, the while loop keeps the
                            // value of the last one.
                            if (dr0 == null)
                                m[0] = "";
                            else
                                while (dr0.Read())
                                    m[0] = dr0["Codigo"].ToString();
                        }

                        // último registrado no log
                        q = " select coalesce(Logg.Codigo, '') as Codigo ";
                        // The subquery picks the highest Numero among rows whose Tabela is
                        // 'Produto'. The outer query filters only on that Numero, so every Logg
                        // row with that number is read and the last one wins.
                        q += " from Logg (ReadUncommitted) ";
                        q += " where Logg.Numero in ";
                        q += " (select coalesce(max(Logg.Numero), '') from Logg where Logg.Tabela = 'Produto') ";
                        x.CommandText = q;
                        using (SqlDataReader dr1 = x.ExecuteReader())
                        {
                            if (dr1 == null)
                                m[1] = "";
                            else
                                while (dr1.Read())
                                    m[1] = dr1["Codigo"].ToString();
                        }

                        // seguinte
                        q = " select top 1 coalesce(Produtos.Codigo, '') as Codigo " +
                            " from Produtos (ReadUncommitted) where Produtos.Codigo > @Codigo " +
                            " order by Produtos.Codigo ";
                        // Returns the smallest code greater than codigo in the database's ordering
                        // of the column. If no code is greater, no row is read and m[2] keeps its
                        // initial null.
                        x.CommandText = q;
                        // This is the only query here that takes a parameter, so the parameter is
                        // added just before it runs.
                        x.Parameters.Add(new SqlParameter("@Codigo", codigo));
                        using (SqlDataReader dr2 = x.ExecuteReader())
                        {
                            if (dr2 == null)
                                m[2] = "";
                            else
                                while (dr2.Read())
                                    m[2] = dr2["Codigo"].ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the original message is carried forward. The caught exception is
                        // not attached as an inner exception.
                        throw new Exception("ProdutoDAL - Falha na leitura de produto seguinte. \n" + ex.Message);
                    }
                }
                // Returning inside the using blocks still disposes the command and closes the
                // connection.
                return m;
            }
        }
        /// <summary>
        /// origem selects the source of SaldoDisponivel: "G" reads ProdutosDisponiveis, "F" reads
        /// ProdutosDisponiveisFiliais filtered by codFilial, and "C" reads
        /// ProdutosDisponiveisCCustos filtered by codCCusto, which defaults to "".
        /// </summary>
        public static decimal GetDisponivel(string origem, string codProduto, string codFilial, string codCCusto = "")
        {
            decimal disponivel = 0;
            using (SqlConnection s = new SqlConnection(RegraNegocio.Conexao))
            {
                s.Open();
                using (SqlCommand x = s.CreateCommand())
                {
                    x.Connection = s;
                    string q = " select ";
                    // The general column is always selected, but only SaldoDisponivel is read
                    // below.
                    q += " coalesce((select Disponivel ";
                    q += "    from ProdutosDisponiveis ";
                    q += "   where @Produto = ProdutosDisponiveis.Produto), 0) as SaldoDisponivelGeral, ";
                    // For "G", SaldoDisponivel comes from the same row as the general column.
                    if (origem == "G")
                    {
                        q += " coalesce((select Disponivel ";
                        q += "    from ProdutosDisponiveis ";
                        q += "   where @Produto = Produto), 0) as SaldoDisponivel ";
                    }
                    // For "F", the balance is looked up per product and branch.
                    if (origem == "F")
                    {
                        q += " coalesce((select Disponivel ";
                        q += "    from ProdutosDisponiveisFiliais ";
                        q += "   where @Produto = Produto ";
                        q += "     and @Filial = Filial), 0) as SaldoDisponivel ";
                    }
                    // For "C", the balance is looked up per product and cost center.
                    if (origem == "C")
                    {
                        q += " coalesce((select Disponivel ";
                        q += "    from ProdutosDisponiveisCCustos ";
                        q += "   where @Produto = Produto ";
                        q += "     and @CCusto = CCusto), 0) as SaldoDisponivel ";
                    }
                    try
                    {
                        x.CommandText = q;
                        // All three parameters are always bound, even when the chosen query
                        // references only @Produto.
                        x.Parameters.Clear();
                        x.Parameters.Add(new SqlParameter("@Produto", codProduto));
                        x.Parameters.Add(new SqlParameter("@Filial", codFilial));
                        x.Parameters.Add(new SqlParameter("@CCusto", codCCusto));
                        using (SqlDataReader dr0 = x.ExecuteReader())
                        {
                            // Because each subquery is wrapped in coalesce, an unknown product
                            // still yields one row with 0 rather than no row.
                            if (dr0 != null && dr0.HasRows)
                            {
                                while (dr0.Read())
                                {
                                    disponivel = decimal.Parse(dr0["SaldoDisponivel"].ToString());
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoDAL - Falha na busca de disponibilidade de estoque. \n" + ex.Message);
                    }
                }
            }
            return disponivel;
        }
        public static decimal GetSaldo(string codProduto)
        {
            decimal saldo = 0;
            using (SqlConnection s = new SqlConnection(RegraNegocio.Conexao))
            {
                s.Open();
                using (SqlCommand x = s.CreateCommand())
                {
                    x.Connection = s;
                    try
                    {
                        // Loads the whole product through ProdutoDAL.Ler on this same command,
                        // then reads its Saldo.
                        Produto produto = new Produto();
                        produto.Codigo = codProduto;
                        ProdutoDAL.Ler(produto, x);
                        // Only products with Natureza "M" and Estocavel "S" report a balance. Any
                        // other product returns 0, which is indistinguishable from an empty stock.
                        if (produto.Natureza != "M")
                            return 0;
                        if (produto.Estocavel != "S")
                            return 0;

                        saldo = produto.Saldo;
                    }
                    catch (Exception ex)
                    {
                        // The message matches the branch overload, so the text alone does not tell
                        // which overload failed.
                        throw new Exception("ProdutoDAL - Falha na busca de saldo de estoque para saída. \n" + ex.Message);
                    }
                }
            }
            return saldo;
        }
        public static decimal GetSaldo(string codProduto, string CodFilial)
        {
            decimal saldo = 0;
            using (SqlConnection s = new SqlConnection(RegraNegocio.Conexao))
            {
                s.Open();
                using (SqlCommand x = s.CreateCommand())
                {
                    x.Connection = s;
                    try
                    {
                        Produto produto = new Produto();
                        produto.Codigo = codProduto;
                        // Loads the product on this command exactly as the single-argument
                        // overload does.
                        ProdutoDAL.Ler(produto, x);
                        if (produto.Natureza != "M")
                            return 0;
                        if (produto.Estocavel != "S")
                            return 0;

                        // The product's overall balance is kept as the result when no branch entry
                        // matches.
                        saldo = produto.Saldo;
                        // AgregarSaldos fills produto.ProdutosFiliais. The loop below depends on
                        // that call having run first.
                        ProdutoDAL.AgregarSaldos(produto, x);
                        foreach (ProdutoFilial pc in produto.ProdutosFiliais)
                        {
                            // Compares case-insensitively and trims only the argument. For
                            // example, " f01 " becomes "F01" and matches an entry coded "F01", but
                            // an entry stored with trailing spaces would not match. The first
                            // match ends the search.
                            if (pc.CodFilial.ToUpper () == CodFilial.ToUpper().Trim())
                            {
                                saldo = pc.Saldo;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoDAL - Falha na busca de saldo de estoque para saída. \n" + ex.Message);
                    }
                }
            }
            return saldo;
        }
		/// <summary>
		/// Works backwards from the current balance: movements dated on or after data are undone.
		/// For example, with Saldo 100, entries of 30 and exits of 10 since the date, the result is
		/// 100 - 30 + 10 = 80.
		/// </summary>
		public static decimal GetSaldoData(string codProduto, DateTime data)
        {
            decimal saldo = 0;
            using (SqlConnection s = new SqlConnection(RegraNegocio.Conexao))
            {
                s.Open();
                using (SqlCommand x = s.CreateCommand())
                {
                    x.Connection = s;
                    string q = " select ";
                    // If no Produtos row matches, the whole expression is NULL. decimal.Parse then
                    // fails on the empty text and the failure is wrapped below.
                    q += " (select Saldo from Produtos  where Produtos.Codigo = @Produto) - ";
                    // Entries, transfer-ins and their variants with MV.Status 'N' and TipoNota
                    // other than 'S' are subtracted, because they raised the current balance.
                    q += " (select coalesce(sum(MVItens.QuantidadeReal), 0) " +
                                  "  from MV (ReadUncommitted), MVItens (ReadUncommitted) \r\n" +
                                  "  where MVItens.Produto = @Produto " +
                                  "    and MV.Seq = MVItens.SeqNota \r\n" +
                                  "    and MV.DataEntSai >= @Data " +
                                  "    and MV.Fato in ('ENT', 'EIN', 'ETF') \r\n" +
                                  "    and MV.Status = 'N' \r\n" +
                                  "    and MV.TipoNota <> 'S' " +
                                  " ) + ";
                    // Exits with the same status and note-type filters are added back, because
                    // they lowered the current balance.
                    q += " (select coalesce(sum(MVItens.QuantidadeReal), 0) " +
                                  "  from MV (ReadUncommitted), MVItens (ReadUncommitted) \r\n" +
                                  "  where MVItens.Produto = @Produto " +
                                  "    and MV.Seq = MVItens.SeqNota \r\n" +
                                  "    and MV.DataEntSai >= @Data " +
                                  "    and MV.Fato in ('SAI', 'SIN', 'STF') \r\n" +
                                  "    and MV.Status = 'N' \r\n" +
                                  "    and MV.TipoNota <> 'S' " +
                                  " ) " +
                                  " as Saldo ";

                    try
                    {
                        x.CommandText = q;
                        x.Parameters.Clear();
                        x.Parameters.Add(new SqlParameter("@Produto", codProduto));
                        // data.Date drops the time, so the >= comparison undoes every movement of
                        // that day as well. The result is the balance at the start of that day.
                        x.Parameters.Add(new SqlParameter("@Data", SqlDbType.DateTime) { Value = data.Date });
                        using (SqlDataReader dr0 = x.ExecuteReader())
                        {
                            if (dr0 != null && dr0.HasRows)
                            {
                                while (dr0.Read())
                                {
                                    saldo = decimal.Parse(dr0["Saldo"].ToString());
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoDAL - Falha na busca de saldo em uma data. \n" + ex.Message);
                    }
                }
            }
            return saldo;
        }
        public static decimal GetASair(string codProduto)
        {
            decimal quantidade = 0;
            using (SqlConnection s = new SqlConnection(RegraNegocio.Conexao))
            {
                s.Open();
                using (SqlCommand x = s.CreateCommand())
                {
                    x.Connection = s;
                    string q = "";
                    q += " select ";
                    // Each line contributes its open quantity times Proporcao. For example, pedida
                    // 10, expedida 3 and cancelada 2 with Proporcao 12 give (10 - 3 - 2) * 12 =
                    // 60.
                    q += " coalesce((sum((PedidosItens.QPedida - PedidosItens.QExpedida - PedidosItens.QCancelada) * PedidosItens.Proporcao)), 0) as Saldo ";
                    q += " from ProdutosCodigos (ReadUncommitted), Pedidos (ReadUncommitted), PedidosItens (ReadUncommitted) ";
                    q += "  where ProdutosCodigos.Codigo = @Produto ";
                    // Items are matched under the principal code behind the given code, so pending
                    // orders recorded under the principal code count when codProduto is any code
                    // that maps to it in ProdutosCodigos.
                    q += "    and PedidosItens.Produto = ProdutosCodigos.CodigoPrincipal ";
                    // Lines already fully shipped or cancelled are excluded, so they cannot pull
                    // the sum down with zero or negative remainders.
                    q += "    and PedidosItens.QPedida > (PedidosItens.QExpedida + PedidosItens.QCancelada) ";
                    q += "    and PedidosItens.Status = 'A' ";
                    q += "    and PedidosItens.Tipo in ('N', 'B') ";
                    q += "    and Pedidos.Numero = PedidosItens.Pedido ";
                    q += "    and Pedidos.Status = 'A' ";
                    // Only active orders whose Fato is one of the exit kinds count as quantity
                    // still to leave.
                    q += "    and Pedidos.Fato in ('SAI', 'SIN', 'STF') ";
                    try
                    {
                        x.CommandText = q;
                        x.Parameters.Add(new SqlParameter("@Produto", codProduto));
                        using (SqlDataReader dr0 = x.ExecuteReader())
                        {
                            if (dr0 != null && dr0.HasRows)
                            {
                                while (dr0.Read())
                                {
                                    quantidade = decimal.Parse(dr0["Saldo"].ToString());
                                    // The sum is rounded to 4 decimal places through
                                    // Util.Arredondar.
                                    quantidade = Util.Arredondar(quantidade, 4);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoDAL - Falha no cálculo da quantidade a sair. \n" + ex.Message);
                    }
                }
            }
            return quantidade;
        }
        public static decimal GetAChegar(string codProduto)
        {
            decimal quantidade = 0;
            using (SqlConnection s = new SqlConnection(RegraNegocio.Conexao))
            {
                s.Open();
                using (SqlCommand x = s.CreateCommand())
                {
                    x.Connection = s;
                    string q = "";
                    q += " select ";
                    // Uses the same open-quantity formula as GetASair, applied to incoming orders.
                    q += " coalesce((sum((PedidosItens.QPedida - PedidosItens.QExpedida - PedidosItens.QCancelada) * PedidosItens.Proporcao)), 0) as Saldo ";
                    q += " from ProdutosCodigos (ReadUncommitted), Pedidos (ReadUncommitted), PedidosItens (ReadUncommitted) ";
                    q += "  where ProdutosCodigos.Codigo = @Produto ";
                    // Unlike GetASair, items are matched by the given code itself, not by its
                    // principal code.
                    q += "    and PedidosItens.Produto = ProdutosCodigos.Codigo ";
                    q += "    and PedidosItens.QPedida > (PedidosItens.QExpedida + PedidosItens.QCancelada) ";
                    q += "    and PedidosItens.Status = 'A' ";
                    q += "    and PedidosItens.Tipo in ('N', 'B') ";
                    q += "    and Pedidos.Numero = PedidosItens.Pedido ";
                    q += "    and Pedidos.Status = 'A' ";
                    // Only orders with Fato 'ENT' count as quantity to arrive. This result is not
                    // rounded.
                    q += "    and Pedidos.Fato = 'ENT' ";
                    try
                    {
                        x.CommandText = q;
                        x.Parameters.Add(new SqlParameter("@Produto", codProduto));
                        using (SqlDataReader dr0 = x.ExecuteReader())
                        {
                            if (dr0 != null && dr0.HasRows)
                            {
                                while (dr0.Read())
                                {
                                    quantidade = decimal.Parse(dr0["Saldo"].ToString());
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoDAL - Falha no cálculo da quantidade a chegar. \n" + ex.Message);
                    }
                }
            }
            return quantidade;
        }
        public static decimal GetSolicitadas(string codProduto)
        {
            decimal quantidade = 0;
            using (SqlConnection s = new SqlConnection(RegraNegocio.Conexao))
            {
                s.Open();
                using (SqlCommand x = s.CreateCommand())
                {
                    x.Connection = s;
                    string q = "";
                    q += " select coalesce(sum(Quantidade), 0) as Quantidade ";
                    q += "   from ComprasSolicitacoes (ReadUncommitted)";
                    q += "  where Produto = @Produto ";
                    // Only requests with no PedidoItem, meaning requests not yet linked to an
                    // order item, are summed.
                    q += "    and PedidoItem is null ";
                    try
                    {
                        x.CommandText = q;
                        x.Parameters.Add(new SqlParameter("@Produto", codProduto));
                        using (SqlDataReader dr0 = x.ExecuteReader())
                        {
                            if (dr0 != null && dr0.HasRows)
                            {
                                while (dr0.Read())
                                {
                                    quantidade = decimal.Parse(dr0["Quantidade"].ToString());
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoDAL - Falha no cálculo da quantidade solicitada. \n" + ex.Message);
                    }
                }
            }
            return quantidade;
        }
        public static decimal GetSolicitadas(string codProduto, string codFilial)
        {
            decimal quantidade = 0;
            using (SqlConnection s = new SqlConnection(RegraNegocio.Conexao))
            {
                s.Open();
                using (SqlCommand x = s.CreateCommand())
                {
                    x.Connection = s;
                    // Requests are tied to a branch through their cost center: each request's
                    // CCusto must belong to a CCustos row whose Filial is codFilial.
                    string q = "select coalesce(sum(Quantidade), 0) as Quantidade " +
                               "  from ComprasSolicitacoes (ReadUncommitted), CCustos (ReadUncommitted) " +
                               " where Produto = @Produto " +
                               "   and PedidoItem is null " +
                               "   and CCustos.Codigo = ComprasSolicitacoes.CCusto" +
                               "   and CCustos.Filial = @Filial";
                    try
                    {
                        x.CommandText = q;
                        x.Parameters.Add(new SqlParameter("@Produto", codProduto));
                        x.Parameters.Add(new SqlParameter("@Filial", codFilial));
                        using (SqlDataReader dr0 = x.ExecuteReader())
                        {
                            if (dr0 != null && dr0.HasRows)
                            {
                                while (dr0.Read())
                                {
                                    quantidade = decimal.Parse(dr0["Quantidade"].ToString());
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoDAL - Falha no cálculo da quantidade solicitada. \n" + ex.Message);
                    }
                }
            }
            return quantidade;
        }
        public static decimal GetSaidas(string codProduto, DateTime dataInf, DateTime dataSup)
        {
            decimal quantidade = 0;
            using (SqlConnection s = new SqlConnection(RegraNegocio.Conexao))
            {
                s.Open();
                using (SqlCommand x = s.CreateCommand())
                {
                    x.Connection = s;
                    string q = "";
                    q += " select ";
                    // Quantity is scaled by Proporcao, as in the order queries, before summing.
                    q += " coalesce(sum(MVItens.Quantidade * MVItens.Proporcao), 0) as Quantidade ";
                    q += " from ProdutosCodigos (ReadUncommitted), MV (ReadUncommitted), MVItens  (ReadUncommitted)";
                    q += "  where ProdutosCodigos.Codigo = @Produto ";
                    // Only movements recorded under the exact given code count, because the join
                    // uses ProdutosCodigos.Codigo rather than CodigoPrincipal.
                    q += "    and MVItens.Produto = ProdutosCodigos.Codigo ";
                    q += "    and MV.Seq = MVItens.SeqNota ";
                    q += "    and MV.Status = 'N' ";
                    q += "    and MV.TipoNota in ('N', 'R') ";
                    // Counts only 'SAI' and 'SIN'. Unlike the other exit queries in this class,
                    // 'STF' is not included.
                    q += "    and MV.Fato in ('SAI', 'SIN') ";
                    // Converting DataEmissao to date makes both bounds inclusive whole days. For
                    // example, dataInf and dataSup on the same day cover every movement issued on
                    // that day.
                    q += "    and (convert(date, MV.DataEmissao) between @DataInf and @DataSup) ";
                    try
                    {
                        x.CommandText = q;
                        x.Parameters.Add(new SqlParameter("@Produto", codProduto));
                        // The parameters are typed Date, and .Date strips any time from the
                        // arguments, to match the converted column.
                        x.Parameters.Add(new SqlParameter("@DataInf", SqlDbType.Date) { Value = dataInf.Date });
                        x.Parameters.Add(new SqlParameter("@DataSup", SqlDbType.Date) { Value = dataSup.Date });
                        using (SqlDataReader dr0 = x.ExecuteReader())
                        {
                            if (dr0 != null && dr0.HasRows)
                            {
                                while (dr0.Read())
                                {
                                    quantidade = decimal.Parse(dr0["Quantidade"].ToString());
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoDAL - Falha no cálculo da quantidade de saída. \n" + ex.Message);
                    }
                }
            }
            return quantidade;
        }
    }
}
