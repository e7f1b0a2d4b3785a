/*
 * Keeps the Textos table of coded text bodies, with read, existence check, insert, update, delete
 * and list operations that follow the same connection-per-call, Existe check and LoggDAL logging
 * pattern as the territory code; the Texto column is exposed as the model's Corpo. The Inserir
 * overloads form a separate template step. The TextoInsercao version replaces the placeholders #01
 * to #39 in its Texto with the values of its fields. The overloads taking an MV, a
 * Modelo.Contabil.ContRegra or a Modelo.Financeiro.Conta copy fields from those objects into a new
 * TextoInsercao, run that substitution and return the resulting string.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
namespace Persistencia.Cadastro
{
    public class TextoDAL
    {
        /// <summary>
        /// Fills Codigo and Corpo on the passed object and returns an empty string when the code
        /// exists, or returns "Não existe texto" plus the code. Texto is aliased to Corpo so the
        /// reader column name matches the property it fills. The code is sent untrimmed here,
        /// unlike in Existe.
        /// </summary>
        public static string Ler(Modelo.Cadastro.Texto texto)
        {
            string mensagem = "";
            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                cn.Open();
                Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string sql = "";
                    sql = @"select top 1  
      Codigo, 
      Texto as Corpo 
 from Textos 
where Codigo = @Codigo ";
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", texto.Codigo));
                    bool achou = false;
                    using (Microsoft.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            achou = true;
                            texto.Codigo = dr["Codigo"].ToString();
                            texto.Corpo = dr["Corpo"].ToString();
                        }
                    }
                    if (achou == false)
                    {
                        mensagem = "Não existe texto " + texto.Codigo;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TextoDAL - Falha na leitura de texto. \n" + ex.Message);
                }

                return mensagem;

            }

        }
        /// <summary>
        /// Trims the code before counting, so " CAB " checks for "CAB".
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool ret = true;
            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                cn.Open();
                Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    cmd.CommandText = "select count(*) from Textos where Codigo = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", codigo.Trim()));
                    int i = (int)cmd.ExecuteScalar();
                    if (i == 0)
                    {
                        ret = false;
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("TextoDAL - Falha em ver se existe de texto. \n" + ex.Message);
                }
                finally
                {
                    // The explicit Close is followed by the using block's Dispose; closing an
                    // already closed SqlConnection is harmless.
                    if (cn != null)
                    {
                        cn.Close();
                    }
                }
                return ret;

            }
        }
        /// <summary>
        /// Validates, rejects an existing code through Existe, then writes Corpo into the Texto
        /// column and logs INCL under "Texto". Returns an empty string on success and throws on any
        /// failure. Existe compares the trimmed code, but the insert stores Codigo as it is.
        /// </summary>
        public static string Incluir(Modelo.Cadastro.Texto texto)
        {
            string erro = Consistir(texto);

            if (erro.Equals("") == false)
            {
                throw new Exception("TextoDAL - Erros detectados \n" + erro);
            }

            if (Existe(texto.Codigo))
            {
                throw new Exception("TextoDAL - Já existe o texto.");
            }

            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string sSQL = "";
                        sSQL = sSQL + " insert into Textos (  ";
                        sSQL = sSQL + " Codigo, ";
                        sSQL = sSQL + " Texto ";
                        sSQL = sSQL + "  ) values ( ";
                        sSQL = sSQL + " @Codigo, ";
                        sSQL = sSQL + " @Texto ";
                        sSQL = sSQL + " ) ";
                        cmd.CommandText = sSQL;
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", texto.Codigo));
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Texto", texto.Corpo));
                        cmd.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("Texto", texto.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("TextoDAL - Falha na inclusão de texto. \n" + ex.Message);
                    }

                    return "";
                }
            }
        }
        /// <summary>
        /// Replaces only the body of an existing text, keyed by Codigo, and logs ALTE. The returned
        /// erro is empty, because a non-empty one threw earlier.
        /// </summary>
        public static string Alterar(Modelo.Cadastro.Texto texto)
        {
            string erro = Consistir(texto);

            if (erro.Equals("") == false)
            {
                throw new Exception("TextoDAL - Erros detectados \n" + erro);
            }

            if (Existe(texto.Codigo) == false)
            {
                throw new Exception("TextoDAL - Não existe o texto.");
            }

            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string sSQL = "";
                        sSQL = sSQL + " update Textos set  ";
                        sSQL = sSQL + " Texto = @Texto ";
                        sSQL = sSQL + " where Codigo = @Codigo ";
                        cmd.CommandText = sSQL;

                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", texto.Codigo));
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Texto", texto.Corpo));
                        cmd.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("Texto", texto.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("TextoDAL - Falha na alteração de texto. \n" + ex.Message);
                    }

                    return erro;

                }

            }

        }
        /// <summary>
        /// Deletes by code after Existe confirms it, without running Consistir, and logs EXCL.
        /// </summary>
        public static string Excluir(Modelo.Cadastro.Texto testo)
        {
            string erro = "";
            if (Existe(testo.Codigo) == false)
            {
                throw new Exception("TextoDAL - Não existe o texto.");
            }

            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        cmd.CommandText = " delete from Textos where Codigo = @Codigo ";
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", testo.Codigo));
                        cmd.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("Texto", testo.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("TextoDAL - Falha na exclusão de texto. \n" + ex.Message);
                    }

                    return erro;

                }
            }

        }
        /// <summary>
        /// Joins the two checks; an empty result means valid, otherwise it holds one message line
        /// per failed field.
        /// </summary>
        public static string Consistir(Modelo.Cadastro.Texto local)
        {
            string ret = "";
            ret = ret + ConsistirCodigo(local.Codigo);
            ret = ret + ConsistirCorpo(local.Corpo);
            return ret;

        }

        public static string ConsistirCodigo(string codigo)
        {
            string ret = "";
            // The trimmed code must be 1 to 6 uppercase ASCII letters or digits: "CAB01" passes,
            // while "cab01" and the seven-character "CABEC01" fail. This is stricter than the
            // territory rule, which allows lowercase and up to 16 characters.
            if (System.Text.RegularExpressions.Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,6}$)") == false)
            {
                ret = "Código inválido.. " + codigo + System.Environment.NewLine;
            }
            return ret;
        }
        public static string ConsistirCorpo(string corpo)
        {
            string ret = "";
            // Any non-empty result from ConsistirAlfa with a limit of 6000 becomes one fixed
            // message, so the specific reason it gave isn't passed on.
            if (Modelo._Util.Util.ConsistirAlfa(corpo, 6000) != "") ret = "Corpo do texto inválido. " + System.Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Lists all texts ordered by code; rTrim removes trailing spaces from each body before it
        /// reaches Corpo.
        /// </summary>
        public static IList<Modelo.Cadastro.Texto> GetTable()
        {
            IList<Modelo.Cadastro.Texto> Lista = new List<Modelo.Cadastro.Texto>();
            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                cn.Open();
                Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string sql = @"select
     Codigo,  
     rTrim(Texto) as Corpo  
from Textos 
order by Codigo";
                    cmd.CommandText = sql;
                    using (Microsoft.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Modelo.Cadastro.Texto texto = new Modelo.Cadastro.Texto();
                            texto.Codigo = dr["Codigo"].ToString();
                            texto.Corpo = dr["Corpo"].ToString();
                            Lista.Add(texto);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TextoDAL - Falha na coleta de Textos. \n" + ex.Message);
                }

                return Lista;

            }
        }
        /// <summary>
        /// Substitutes placeholders in texto.Texto in place, and the caller reads the result back
        /// from the same object. The tokens are # plus two digits, replaced in order from #01 to
        /// #39, so a value that itself contains a later token is substituted again: a Documento of
        /// "#05" ends up as the Historico value. Where a field is null the placeholder is removed,
        /// since String.Replace treats a null new value as empty; a null Texto throws.
        /// </summary>
        public static void Inserir(TextoInsercao texto)
        {
            texto.Texto = texto.Texto.Replace("#01", texto.Documento);
            texto.Texto = texto.Texto.Replace("#02", texto.DataDocumento);
            texto.Texto = texto.Texto.Replace("#03", texto.NomeCarteira);
            texto.Texto = texto.Texto.Replace("#04", texto.NomeAgente);
            texto.Texto = texto.Texto.Replace("#05", texto.Historico);
            texto.Texto = texto.Texto.Replace("#06", texto.Observacao);
            texto.Texto = texto.Texto.Replace("#07", texto.Nota);
            texto.Texto = texto.Texto.Replace("#08", texto.BaseIPI);
            texto.Texto = texto.Texto.Replace("#09", texto.ValorIPI);
            texto.Texto = texto.Texto.Replace("#10", texto.ValorCOFINS);
            texto.Texto = texto.Texto.Replace("#11", texto.NotaSimbolica);
            texto.Texto = texto.Texto.Replace("#12", texto.DataNotaSimbolica);
            texto.Texto = texto.Texto.Replace("#13", texto.ValorNotaSimbolica);
            texto.Texto = texto.Texto.Replace("#14", texto.CampoDigitavel1);
            texto.Texto = texto.Texto.Replace("#15", texto.CampoDigitavel2);
            texto.Texto = texto.Texto.Replace("#16", texto.CampoDigitavel3);
            texto.Texto = texto.Texto.Replace("#17", texto.CampoDigitavel4);
            texto.Texto = texto.Texto.Replace("#18", texto.NomeProduto);
            texto.Texto = texto.Texto.Replace("#19", texto.NomeVendedor);
            // #20 takes NomeAgente, the same value as #04.
            texto.Texto = texto.Texto.Replace("#20", texto.NomeAgente);
            texto.Texto = texto.Texto.Replace("#21", texto.NomeFornecedor);
            texto.Texto = texto.Texto.Replace("#22", texto.NomeNatureza);
            texto.Texto = texto.Texto.Replace("#23", texto.NomeCCusto);
            texto.Texto = texto.Texto.Replace("#24", texto.STEntrada);
            texto.Texto = texto.Texto.Replace("#25", texto.ValorImpostoPresumido);
            texto.Texto = texto.Texto.Replace("#26", texto.BaseICMS);
            texto.Texto = texto.Texto.Replace("#27", texto.ValorICMS);
            texto.Texto = texto.Texto.Replace("#28", texto.AliquotaICMS);
            texto.Texto = texto.Texto.Replace("#29", texto.ValorDesoneracaoICMS);
            texto.Texto = texto.Texto.Replace("#30", texto.BaseFCP);
            texto.Texto = texto.Texto.Replace("#31", texto.ValorFCP);
            texto.Texto = texto.Texto.Replace("#32", texto.AliquotaFCP);
            texto.Texto = texto.Texto.Replace("#33", texto.BaseFCPST);
            texto.Texto = texto.Texto.Replace("#34", texto.ValorFCPST);
            texto.Texto = texto.Texto.Replace("#35", texto.AliquotaFCPST);
            texto.Texto = texto.Texto.Replace("#36", texto.CodEnderecoEntrega);
            texto.Texto = texto.Texto.Replace("#37", texto.BaseSimplesCredNacional);
            texto.Texto = texto.Texto.Replace("#38", texto.ValorSimplesCredNacional);
            texto.Texto = texto.Texto.Replace("#39", texto.AliquotaSimplesCredNacional);
        }

        /// <summary>
        /// Totals VrBase and Valor of every MVImposto on every item of the MV, grouped by
        /// CodImposto. It copies those totals and header fields into a new TextoInsercao and
        /// returns the text after substitution. Entries with any other CodImposto are ignored.
        /// </summary>
        public static string Inserir(string texto, MV nota)
        {
            decimal ipiBase = 0;
            decimal ipiValor = 0;
            decimal icmsBase = 0;
            decimal icmsValor = 0;
            decimal icmsAliquota = 0;
            decimal cofinsBase = 0;
            decimal cofinsValor = 0;
            decimal icmrBase = 0;
            decimal icmrValor = 0;
            decimal pisBase = 0;
            decimal pisValor = 0;
            decimal ssnBase = 0;
            decimal ssnValor = 0;
            decimal ssnAliquota = 0;
            foreach (MVItem item in nota.Itens)
            {
                foreach (MVImposto imposto in item.Impostos)
                {
                    // SIMPLES entries count only when the trimmed CodCST is 101 or 201; their base
                    // and value are summed, and the Aliquota kept is the one from the last such
                    // entry, not an average.
                    if (imposto.CodImposto == "SIMPLES")
                    {
                        if (imposto.CodCST.Trim() == "101" || imposto.CodCST.Trim() == "201")
                        {
                            ssnBase = ssnBase + imposto.VrBase;
                            ssnValor = ssnValor + imposto.Valor;
                            ssnAliquota = imposto.Aliquota;
                        }
                    }
                    else if (imposto.CodImposto == "ICMS")
                    {
                        icmsBase = icmsBase + imposto.VrBase;
                        icmsValor = icmsValor + imposto.Valor;
                        // The ICMS Aliquota kept is the last positive one: entries (base 100,
                        // Aliquota 18, value 18) and (base 50, Aliquota 0, value 0) give base 150,
                        // value 18 and Aliquota 18.
                        if (imposto.Aliquota > 0) icmsAliquota = imposto.Aliquota;
                    }
                    else if (imposto.CodImposto == "ICMR")
                    {
                        icmrBase = icmrBase + imposto.VrBase;
                        icmrValor = icmrValor + imposto.Valor;
                    }
                    else if (imposto.CodImposto == "IPI")
                    {
                        ipiBase = ipiBase + imposto.VrBase;
                        ipiValor = ipiValor + imposto.Valor;
                    }
                    else if (imposto.CodImposto == "PIS")
                    {
                        pisBase = pisBase + imposto.VrBase;
                        pisValor = pisValor + imposto.Valor;
                    }
                    else if (imposto.CodImposto == "COFINS")
                    {
                        cofinsBase = cofinsBase + imposto.VrBase;
                        cofinsValor = cofinsValor + imposto.Valor;
                    }
                }
            }
            TextoInsercao textoInsercao = new TextoInsercao();
            textoInsercao.Texto = texto;
            textoInsercao.Documento = nota.Numero.ToString();
            // Dates are written as day/month/year. The decimals below are formatted by ToString
            // with the current culture and no rounding, so their scale carries through: 100.00
            // plus 50 prints as 150.00 or 150,00 depending on culture.
            textoInsercao.DataDocumento = nota.DataEmissao.ToString("dd/MM/yyyy");
            // Agente, Vendedor and Natureza are dereferenced, so each must be set on the MV.
            textoInsercao.NomeAgente = nota.Agente.Nome;
            textoInsercao.BaseIPI = ipiBase.ToString();
            textoInsercao.ValorIPI = ipiValor.ToString();
            textoInsercao.ValorCOFINS = cofinsValor.ToString();
            textoInsercao.NomeVendedor = nota.Vendedor.Nome;
            textoInsercao.NomeAgente = nota.Agente.Nome;
            // #22 gets the Natureza's Id here, while the Conta overload uses its Nome.
            textoInsercao.NomeNatureza = nota.Natureza.Id;
            textoInsercao.NomeCCusto = nota.CodCCusto;
            textoInsercao.BaseICMS = icmsBase.ToString();
            textoInsercao.ValorICMS = icmsValor.ToString();
            textoInsercao.AliquotaICMS = icmsAliquota.ToString();
            textoInsercao.BaseSimplesCredNacional = ssnBase.ToString();
            textoInsercao.ValorSimplesCredNacional = ssnValor.ToString();
            textoInsercao.AliquotaSimplesCredNacional = ssnAliquota.ToString();
            Inserir(textoInsercao);
            return textoInsercao.Texto;
        }

        /// <summary>
        /// Fills only the number, date, agent name, nature and cost-centre codes and Historico
        /// (#05) from regra, then substitutes; no tax placeholder gets a value from this overload.
        /// </summary>
        public static string Inserir(string texto, Modelo.Contabil.ContRegra regra)
        {
            TextoInsercao textoInsercao = new TextoInsercao();
            textoInsercao.Texto = texto;
            textoInsercao.Documento = regra.Numero.ToString();
            textoInsercao.DataDocumento = regra.Data.ToString("dd/MM/yyyy");
            textoInsercao.NomeAgente = regra.AgenteNome;
            textoInsercao.NomeNatureza = regra.CodNatureza;
            textoInsercao.NomeCCusto = regra.CodCCusto;
            textoInsercao.Historico = regra.Historico;
            Inserir(textoInsercao);
            return textoInsercao.Texto;
        }

        /// <summary>
        /// Fills the number, emission date, the Clifor name (as both NomeAgente and NomeCliente),
        /// the vendor name and the Natureza and CCusto names before substituting. Clifor, Natureza
        /// and CCusto must be non-null because their Nome is read.
        /// </summary>
        public static string Inserir(string texto, Modelo.Financeiro.Conta conta)
        {
            TextoInsercao textoInsercao = new TextoInsercao();
            textoInsercao.Texto = texto;
            textoInsercao.Documento = conta.Numero.ToString();
            textoInsercao.DataDocumento = conta.DataEmissao.ToString("dd/MM/yyyy");
            textoInsercao.NomeAgente = conta.Clifor.Nome;
            textoInsercao.NomeCliente = conta.Clifor.Nome;
            textoInsercao.NomeVendedor = conta.NomeVendedor;
            textoInsercao.NomeNatureza = conta.Natureza.Nome;
            textoInsercao.NomeCCusto = conta.CCusto.Nome;
            Inserir(textoInsercao);
            return textoInsercao.Texto;
        }
    }
}
