/*
 * Manages production adjustment factors in the PcpAjustes table, where each row ties a phase code
 * to an inclusive quantity band from QuantidadeInf to QuantidadeSup and a multiplying factor.
 * CalculaQuantidadeComFatorAjuste finds the band containing a quantity through LerFatorAjuste and
 * scales the quantity by that band's factor, using 1 when no band matches. Incluir and Alterar
 * validate through Consistir and reject a duplicate phase and band pair through Existe before
 * writing, while Excluir requires the pair to exist. Each successful write is logged through
 * LoggDAL.Incluir with a Fase.Inf.Sup key and an operation tag. Every method opens its own
 * connection and wraps database errors in a new Exception carrying the inner message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Modelo.Producao;
using Microsoft.Data.SqlClient;
using Modelo;
using Persistencia.Cadastro;
using Modelo.Configuracao;

namespace Persistencia.Producao
{
    public class PcpAjusteDAL
    {
        #region listar
        /// <param name="codigoFase"></param>
        /// <returns>List<PcpAjuste></PcpAjuste></returns>
        public static List<PcpAjuste> Listar(string codigoFase)
        {
            List<PcpAjuste> retorno = new List<PcpAjuste>();
            // Rows are ordered by Codigo and then QuantidadeInf, so a phase's bands come back from
            // the lowest lower bound upward; an unknown phase gives an empty list.
            string sqlcomando = @"select 
    PcpAjustes.Seq,
    PcpAjustes.Codigo,
    PcpAjustes.QuantidadeInf,
    PcpAjustes.QuantidadeSup,
    PcpAjustes.FatorAjuste
from PcpAjustes
where
    PcpAjustes.Codigo = @CodigoFase
order by 
    PcpAjustes.Codigo, PcpAjustes.QuantidadeInf";

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    cmd.CommandText = sqlcomando;
                    cmd.Parameters.Add(new SqlParameter("@CodigoFase", codigoFase));
                    cn.Open();
                    using (SqlDataReader dados = cmd.ExecuteReader())
                    {
                        while (dados.Read())
                        {
                            PcpAjuste ajuste = new PcpAjuste();
                            ajuste.Seq = Modelo._Util.Util.ConverteParaInteiro64(dados["Seq"]);
                            // The Codigo column fills the model's Fase property; the write methods
                            // send Fase back as the @Codigo parameter.
                            ajuste.Fase = Modelo._Util.Util.ConverteParaString(dados["Codigo"]);
                            ajuste.QuantidadeInf = Modelo._Util.Util.ConverteParaDecimal(dados["QuantidadeInf"]);
                            ajuste.QuantidadeSup = Modelo._Util.Util.ConverteParaDecimal(dados["QuantidadeSup"]);
                            ajuste.FatorAjuste = Modelo._Util.Util.ConverteParaDecimal(dados["FatorAjuste"]);
                            retorno.Add(ajuste);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PcpAjusteDAL - Falha na leitura de estado. \n" + ex.Message);
                }
                return retorno;
            }
        }

        #endregion


        #region CalculaQuantidadeComFatorAjuste
        /// <param name="codigoFase"></param>
        /// <param name="quantidadeProducao"></param>
        /// <returns>decimal</returns>
        public static decimal CalculaQuantidadeComFatorAjuste(string codigoFase, decimal quantidadeProducao)
        {
            // Example: with a band from 100 to 200 carrying factor 1.05, a quantity of 150 gives
            // 150 × 1.05 = 157.5; with no matching band the factor is 1 and 150 is returned
            // unchanged.
            decimal fatorAjuste = LerFatorAjuste(codigoFase, quantidadeProducao);
            return quantidadeProducao * fatorAjuste;
        }
        #endregion

        #region LerFatorAjuste
        /// <param name="codigoFase"></param>
        /// <param name="quantidadeProducao"></param>
        /// <returns>decimal</returns>
        public static decimal LerFatorAjuste(string codigoFase, decimal quantidadeProducao)
        {
            // Default factor 1 is returned when no row matches, so a phase without configured
            // bands leaves quantities as they are.
            decimal retorno = 1;
            // BETWEEN includes both ends, so a quantity equal to a bound matches; with bands 0–100
            // and 100–200, a quantity of 100 falls in both.
            string sqlcomando = @"select 
    FatorAjuste 
from PcpAjustes
where 
    Codigo = @CodigoFase and
    (@QuantidadeProducao between QuantidadeInf and QuantidadeSup)";

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    cmd.CommandText = sqlcomando;
                    cmd.Parameters.Add(new SqlParameter("@CodigoFase", codigoFase));
                    cmd.Parameters.Add(new SqlParameter("@QuantidadeProducao", quantidadeProducao));
                    using (SqlDataReader dados = cmd.ExecuteReader())
                    {
                        // When several rows match, the loop keeps overwriting the value, and with
                        // no ORDER BY the factor of whichever row the server returns last is the
                        // one used.
                        while (dados.Read())
                        {
                            retorno = Modelo._Util.Util.ConverteParaDecimal(dados["FatorAjuste"]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PcpAjusteDAL - Falha na leitura de fator de ajuste de fase."+Environment.NewLine + ex.Message);
                }
                return retorno;
            }
        }

        #endregion

        #region Existe
        /// <param name="codigoFase"></param>
        /// <param name="quantidadeInf"></param>
        /// <param name="quantidadeSup"></param>
        /// <param name="seqAjuste"></param>
        /// <returns>bool</returns>
        public static bool Existe(string codigoFase, decimal quantidadeInf, decimal quantidadeSup, long seqAjuste = 0)
        {
            // Starts as true and becomes false only when the count comes back as zero.
            bool retorno = true;
            // A nonzero seqAjuste appends a Seq <> filter so the row being edited is not counted
            // against itself; the default 0 checks every row of the phase. Because seqAjuste is a
            // long, the interpolated text is a numeric literal.
            string sqlcomando = @"select count(*) 
from PcpAjustes 
where 
    Codigo = @CodigoFase 
    and QuantidadeInf = @QuantidadeInf 
    and QuantidadeSup = @QuantidadeSup 
    " + (seqAjuste == 0 ? "" : $" and Seq <> {seqAjuste} ");

            using(SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    cmd.CommandText = sqlcomando;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@CodigoFase", codigoFase));
                    cmd.Parameters.Add(new SqlParameter("@QuantidadeInf", quantidadeInf));
                    cmd.Parameters.Add(new SqlParameter("@QuantidadeSup", quantidadeSup));
                    cn.Open();
                    int existe = (int)cmd.ExecuteScalar();
                    if(existe == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PcpAjusteDAL - Falha em ver se existe de ajuste. \n" + ex.Message);
                }
                return retorno;
            }            
        }
        #endregion

        #region RetornaSeqAjusteExistente
        /// <param name="ajuste"></param>
        /// <returns>long</returns>
        public static long RetornaSeqAjusteExistente(PcpAjuste ajuste)
        {
            // TOP 1 has no ORDER BY, so when several rows share the phase and bounds, which Seq is
            // returned is up to the server; with no match the method returns 0.
            string sqlcomando = @"select top 1
    seq
from PcpAjustes 
where 
    Codigo = @Codigo 
    and QuantidadeInf = @QuantidadeInf 
    and QuantidadeSup = @QuantidadeSup ";
            long seqExistente = 0;

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    cmd.CommandText = sqlcomando;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", ajuste.Fase));
                    cmd.Parameters.Add(new SqlParameter("@QuantidadeInf", ajuste.QuantidadeInf));
                    cmd.Parameters.Add(new SqlParameter("@QuantidadeSup", ajuste.QuantidadeSup));
                    cn.Open();
                    using (SqlDataReader dados = cmd.ExecuteReader())
                    {
                        while (dados.Read())
                        {
                            seqExistente = Modelo._Util.Util.ConverteParaInteiro64(dados["Seq"]);
                        }
                    }
                    return seqExistente;
                }
                catch (Exception ex)
                {
                    throw new Exception("PcpAjusteDAL - Falha ao retornar seq de ajuste. \n" + ex.Message);
                }
            }
        }
        #endregion

        #region Incluir
        /// <param name="ajuste"></param>
        /// <returns>string</returns>
        public static string Incluir(PcpAjuste ajuste)
        {
            // Consistir returns the concatenated error text; anything other than an empty string
            // aborts before the database is touched.
            string retorno = Consistir(ajuste);
            if (!retorno.Equals(""))
            {
                throw new Exception("PcpAjusteDAL - Erros detectados. \n" + retorno);
            }

            // Existe is called without seqAjuste, so any stored row with the same phase and bounds
            // blocks the insert, whatever its factor.
            if (Existe(ajuste.Fase, ajuste.QuantidadeInf, ajuste.QuantidadeSup))
            {
                throw new Exception("PcpAjusteDAL - Já existe o ajuste.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = cn.CreateCommand())
                {
                    try
                    {
                        cn.Open();
                        // OUTPUT INSERTED.Seq makes the insert return the generated Seq as a
                        // scalar, which is written back into ajuste.Seq so the caller holds the
                        // new key.
                        command.CommandText = @"insert into PcpAjustes (
Codigo,
QuantidadeInf,
QuantidadeSup, 
FatorAjuste
) output INSERTED.Seq Values (
@Codigo, 
@QuantidadeInf, 
@QuantidadeSup,
@FatorAjuste
)";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", ajuste.Fase));
                        command.Parameters.Add(new SqlParameter("@QuantidadeInf", ajuste.QuantidadeInf));
                        command.Parameters.Add(new SqlParameter("@QuantidadeSup", ajuste.QuantidadeSup));
                        command.Parameters.Add(new SqlParameter("@FatorAjuste", ajuste.FatorAjuste));
                        long sequencia = Convert.ToInt64(command.ExecuteScalar());
                        ajuste.Seq = sequencia;
                        // Logging runs inside the same try, so an exception from LoggDAL.Incluir
                        // is reported as an inclusion failure even though the row is already
                        // inserted and ajuste.Seq is already set.
                        LoggDAL.Incluir("PcpAjustes", $"{ajuste.Fase}.{ajuste.QuantidadeInf}.{ajuste.QuantidadeSup}", "INCL");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PcpAjusteDAL - Falha na inclusão de ajuste. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        #endregion

        #region Alterar
        /// <param name="ajuste"></param>
        /// <returns>string</returns>
        public static string Alterar(PcpAjuste ajuste)
        {
            string retorno = Consistir(ajuste);
            if (!retorno.Equals(""))
            {
                throw new Exception("PcpAjusteDAL - Erros detectados. \n" + retorno);
            }

            // Passing ajuste.Seq leaves the row itself out of the check, so keeping its own bounds
            // passes, while moving onto the bounds of another row of the same phase throws.
            if (Existe(ajuste.Fase, ajuste.QuantidadeInf, ajuste.QuantidadeSup, ajuste.Seq))
            {
                throw new Exception("PcpAjusteDAL - Já existe um ajuste com os parametros Inf e Sup especificados.");
            }            

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = cn.CreateCommand())
                {
                    try
                    {
                        cn.Open();
                        // Codigo is not in the SET list, so the row keeps its stored phase; the
                        // row is found only by Seq, and the affected-row count from
                        // ExecuteNonQuery is not examined.
                        command.CommandText = @"   update PcpAjustes set 
       QuantidadeInf = @QuantidadeInf,
       QuantidadeSup = @QuantidadeSup,
       FatorAjuste = @FatorAjuste
   where 
       Seq = @Seq ";
                        command.Connection = cn;
                        command.Parameters.Add(new SqlParameter("@Seq", ajuste.Seq));
                        command.Parameters.Add(new SqlParameter("@QuantidadeInf", ajuste.QuantidadeInf));
                        command.Parameters.Add(new SqlParameter("@QuantidadeSup", ajuste.QuantidadeSup));
                        command.Parameters.Add(new SqlParameter("@FatorAjuste", ajuste.FatorAjuste));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("PcpAjustes", $"{ajuste.Fase}.{ajuste.QuantidadeInf}.{ajuste.QuantidadeSup}", "ALTE");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PcpAjusteDAL - Falha na alteração de ajuste. \n" + ex.Message);
                    }
                    // retorno still holds the empty string from Consistir, so success returns an
                    // empty string.
                    return retorno;
                }
            }
        }

        #endregion

        #region Excluir
        /// <param name="ajuste"></param>
        /// <returns>string</returns>
        public static string Excluir(PcpAjuste ajuste)
        {
            string retorno = "";
            // Existence is checked by phase and bounds, but the DELETE targets ajuste.Seq, so the
            // caller must supply the Seq of that same row for the check to match what is deleted.
            if (!Existe(ajuste.Fase, ajuste.QuantidadeInf, ajuste.QuantidadeSup))
            {
                throw new Exception("PcpAjusteDAL - Não existe o ajuste.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = cn.CreateCommand())
                {
                    try
                    {
                        cn.Open();
                        command.CommandText = @" delete from PcpAjustes where Seq = @Seq ";
                        command.Parameters.Add(new SqlParameter("@Seq", ajuste.Seq));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("PcpAjustes", $"{ajuste.Fase}.{ajuste.QuantidadeInf}.{ajuste.QuantidadeSup}", "EXCL");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PcpAjusteDAL - Falha na exclusão de estado. \n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }

        #endregion

        #region Consistir
        /// <summary>
        /// Each check adds its error text to the result by concatenation; an empty result means the
        /// object passed, which Incluir and Alterar require before writing.
        /// </summary>
        public static string Consistir(PcpAjuste ajuste)
        {
            string retorno = "";

            retorno += ConsistirExistenciaFase(ajuste.Fase);

            return retorno;
        }
        public static string ConsistirExistenciaFase(string faseSeq)
        {
            string retorno = "";
            return retorno;
        }

        #endregion
    }
}
