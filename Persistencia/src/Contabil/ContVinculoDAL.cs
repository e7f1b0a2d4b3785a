/*
 * Reads and maintains rows of ContContasVinculadas, each tying a species (such as CLIFOR, BEM,
 * CCAIXA, CCUSTO, FILIAL or NATUREZA) and an agent code within an accounting plan to an analytic
 * account and its synthetic parent. Every public method is static and opens its own SqlConnection
 * from RegraNegocio.Conexao, so no state is shared between calls. Existe wraps Ler, and Incluir
 * and Alterar run Consistir and then Existe before writing through the parameters that
 * Parametrizar fills. LerVinculada finds the link for a synthetic account and, when none exists,
 * creates the analytic account in ContContas and then the link. Failures are rethrown as a plain
 * Exception whose message is prefixed with the class name.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Contabil;
using Persistencia.Cadastro;
using Modelo.Cadastro;
using Modelo.Configuracao;


namespace Persistencia.Contabil
{
    public class ContVinculoDAL
    {
        

        /// <summary>
        /// Looks up one link by species, plan and agent and copies its columns onto the given
        /// object. Returns "" when a row is found and "Não Existe" when none is, in which case the
        /// object keeps the values the caller set.
        /// </summary>
        public static string Ler(ContVinculo vinculo)
        {
            // Testar se existe o vinculo em questão
            // e carregar informação da tabela

            string ret = "";

            string com = "";

            using (SqlConnection conecta = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conecta.Open();
                SqlCommand command = conecta.CreateCommand();
                command.Connection = conecta;
                try
                {
                    command.CommandText = com;
                    // Both ContContas joins are inner joins, so a link whose analytic or synthetic
                    // code has no account row in the same plan reads as absent. Nome resolves the
                    // agent's display name per species, with NATUREZA matched on Id, and any other
                    // species falls back to the agent code itself.
                    com = "  select top 1 \r\n      ContContasVinculadas.Especie, \r\n      ContContasVinculadas.Plano, \r\n      ContContasVinculadas.Agente, \r\n      ContContasVinculadas.Conta,  \r\n      ContAnaliticas.Nome as ContaNome, \r\n      case \r\n        when ContContasVinculadas.Especie = 'CLIFOR'   then (select top 1 Clifor.Nome       from Clifor        where Clifor.Codigo      = ContContasVinculadas.Agente) \r\n        when ContContasVinculadas.Especie = 'BEM'      then (select top 1 PatBens.Descricao from PatBens       where PatBens.Codigo     = ContContasVinculadas.Agente) \r\n        when ContContasVinculadas.Especie = 'CCAIXA'   then (select top 1 CaixaContas.Nome  from CaixaContas   where CaixaContas.Codigo = ContContasVinculadas.Agente) \r\n        when ContContasVinculadas.Especie = 'CCUSTO'   then (select top 1 CCustos.Nome      from CCustos       where CCustos.Codigo     = ContContasVinculadas.Agente) \r\n        when ContContasVinculadas.Especie = 'FILIAL'   then (select top 1 Filiais.Nome      from Filiais       where Filiais.Codigo     = ContContasVinculadas.Agente) \r\n        when ContContasVinculadas.Especie = 'NATUREZA' then (select top 1 Naturezas.Nome    from Naturezas     where Naturezas.Id       = ContContasVinculadas.Agente) \r\n      else ContContasVinculadas.Agente\r\n      end as Nome,  \r\n      ContContasVinculadas.ContaSintetica,  \r\n      ContSinteticas.Nome as ContaSinteticaNome \r\n  from ContContasVinculadas, ContContas ContAnaliticas, ContContas ContSinteticas\r\n where ContContasVinculadas.Especie = @Especie \r\n   and ContContasVinculadas.Plano   = @Plano \r\n   and ContContasVinculadas.Agente  = @Agente \r\n   and ContAnaliticas.Codigo        = ContContasVinculadas.Conta \r\n   and ContAnaliticas.Plano         = ContContasVinculadas.Plano\r\n   and ContSinteticas.Codigo        = ContContasVinculadas.ContaSintetica\r\n   and ContSinteticas.Plano         = ContContasVinculadas.Plano";
                    command.CommandText = com;


                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Especie", vinculo.CodEspecie));
                    command.Parameters.Add(new SqlParameter("@Plano", vinculo.CodPlano));
                    command.Parameters.Add(new SqlParameter("@Agente", vinculo.CodAgente));

                    bool leu = false;

                    using (SqlDataReader myReader = command.ExecuteReader())
                    {
                        // top 1 allows at most one pass, and every value is trimmed, so codes
                        // stored with padding come back without trailing spaces.
                        while (myReader.Read())
                        {
                            leu = true;
                            vinculo.CodEspecie = myReader["Especie"].ToString().Trim();
                            vinculo.CodPlano = myReader["Plano"].ToString().Trim();
                            vinculo.CodAgente = myReader["Agente"].ToString().Trim();
                            vinculo.NomeAgente = myReader["Nome"].ToString().Trim();
                            vinculo.CodConta = myReader["Conta"].ToString().Trim();
                            vinculo.NomeConta = myReader["ContaNome"].ToString().Trim();
                            vinculo.CodContaSintetica = myReader["ContaSintetica"].ToString().Trim();
                            vinculo.NomeContaSintetica = myReader["ContaSinteticaNome"].ToString().Trim();
                        }
                    }
                    if (!leu) { ret = "Não Existe"; }
                }
                catch (Exception ex)
                {
                    // By this point com holds the full query, so the error message carries the SQL
                    // text as well as the driver's message.
                    throw new Exception("ContVinculoDAL - Falha na leitura de conta vinculada. " + ex.Message + "\n" + com);
                }

                return ret;
            }
        }


        /// <summary>
        /// Builds a throwaway ContVinculo keyed on the three codes and treats Ler's empty reply as
        /// found; the filled-in object is discarded.
        /// </summary>
        public static Boolean Existe(string especie, string plano, string agente)
        {
            ContVinculo vinculo = new ContVinculo();
            vinculo.CodEspecie = especie;
            vinculo.CodPlano = plano;
            vinculo.CodAgente = agente;
            string raz = Ler(vinculo);
            if (raz == "")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the analytic account linked to the species, plan, agent and synthetic account,
        /// creating both the account and the link when none is found. It returns "" and stops early
        /// when the synthetic account does not exist in the plan.
        /// </summary>
        public static string LerVinculada(ContVinculo vinculo)
        {
            string ret = "";

            string com = "";

            using (SqlConnection conecta = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conecta.Open();
                SqlCommand command = conecta.CreateCommand();
                command.Connection = conecta;
                try
                {
                    if (!ContContaDAL.Existe(vinculo.CodPlano, vinculo.CodContaSintetica.Trim()))
                    {
                        return "";
                    }

                    // coalesce turns a NULL Conta into "", so a row with no account still counts
                    // as read and makes the method return "".
                    com = " select top 1 \r\n       coalesce(Conta, '') as Conta\r\n  from ContContasVinculadas\r\n where Especie = @Especie \r\n   and Plano   = @Plano \r\n   and Agente  = @Agente\r\n   and ContaSintetica = @Sintetica";

                    command.CommandText = com;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Especie", vinculo.CodEspecie));
                    command.Parameters.Add(new SqlParameter("@Plano", vinculo.CodPlano));
                    command.Parameters.Add(new SqlParameter("@Agente", vinculo.CodAgente));
                    command.Parameters.Add(new SqlParameter("@Sintetica", vinculo.CodContaSintetica.Trim()));

                    bool leu = false;

                    using (SqlDataReader myReader = command.ExecuteReader())
                    {
                        while (myReader.Read())
                        {
                            leu = true;
                            vinculo.CodConta = myReader["Conta"].ToString().Trim();
                            ret = vinculo.CodConta;
                        }
                    }
                    if (!leu)
                    {
                        // Automatic account creation takes one of two paths. When ContabVinculo is
                        // "C", the species is CLIFOR and the agent's CNPJ field holds at least the
                        // nine characters the code is cut from, the detail code is derived from
                        // it. Otherwise (a foreign supplier's field is blank) the next code after
                        // the highest existing child of the synthetic account is used.
                        Modelo.Cadastro.CliFor clifor = new CliFor();
                        clifor.Codigo = vinculo.CodAgente;
                        // The conditions short-circuit from left to right, so CliforDAL.Ler runs
                        // only for species CLIFOR under setting "C", and CNPJ is read only after
                        // that call has been given clifor. The Length >= 9 test on the untrimmed
                        // value keeps both Substring calls within bounds.
                        if (RegraNegocio.ContabVinculo == "C" && vinculo.CodEspecie == "CLIFOR" && CliforDAL.Ler(clifor) == "" && clifor.CNPJ.Length >= 9)
                        {

                            // Takes the account suffix from the first characters of the CNPJ
                            // field: 8 when the trimmed value is longer than 11 characters,
                            // otherwise 9. For example, synthetic "2.1.01" with a CNPJ beginning
                            // "12345678" gives "2.1.01.12345678".
                            if (clifor.CNPJ.Trim().Length > 11)
                            {
                                vinculo.CodConta = vinculo.CodContaSintetica + "." + clifor.CNPJ.Substring(0, 8).Trim();
                            }
                            else
                            {
                                vinculo.CodConta = vinculo.CodContaSintetica + "." + clifor.CNPJ.Substring(0, 9).Trim();
                            }

                        }
                        else
                        {
                            // Recupera próxima analítica
                            com = " select coalesce(MAX(Codigo), '') as Conta from ContContas where ContaSuperior = @Sintetica ";
                            command.CommandText = com;

                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Sintetica", vinculo.CodContaSintetica));

                            // coalesce makes a synthetic account with no children return ""
                            // instead of DBNull, so the cast to string holds.
                            vinculo.CodConta = (string)command.ExecuteScalar();

                            // With no children, the seed is the synthetic code plus ".00000"; for
                            // example "2.1.01" gives "2.1.01.00000" before Aproximar runs.
                            if (vinculo.CodConta.Trim() == "")
                            {
                                vinculo.CodConta = vinculo.CodContaSintetica + ".00000";
                            }

                            // On this path, the result of Util.Aproximar becomes the new analytic
                            // code.
                            vinculo.CodConta = Modelo._Util.Util.Aproximar(vinculo.CodConta);

                        }

                        // The account row has to exist before Incluir runs at the end, because
                        // Consistir inside Incluir rejects a CodConta that is missing from the
                        // plan.
                        ContConta conta = new ContConta();
                        conta.Codigo = vinculo.CodConta;
                        conta.CodPlano = vinculo.CodPlano;
                        ret = ContContaDAL.Ler(conta);

                        // A non-empty reply from ContContaDAL.Ler is the cue to insert the
                        // account; an empty reply leaves the existing row as it is.
                        if (ret != "")
                        {
                            conta.Essencia = vinculo.DebCred;
                            conta.Nome = vinculo.NomeAgente;
                            conta.CodContaSuperior = vinculo.CodContaSintetica;
                            // Grau counts the dots in the code: "2.1.01.12345678" splits into four
                            // parts, which gives 3.
                            conta.Grau = vinculo.CodConta.Split('.').Length - 1;
                            // Natureza "2" and Tipo "A" are fixed for every account created here.
                            // The account takes the agent's name as its name and the caller's
                            // DebCred as its essence.
                            conta.Natureza = "2";
                            conta.Tipo = "A";
                            ContContaDAL.Incluir(conta);
                        }
                      
                        // Incluir validates and inserts the link. It throws if a link already
                        // exists for the same species, plan and agent, even one under a different
                        // synthetic account.
                        Incluir(vinculo);
                        ret = vinculo.CodConta;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure inside the try, including ones raised by Incluir or
                    // ContContaDAL, is rewrapped with this prefix, and the SQL text is not
                    // included.
                    throw new Exception("ContVinculoDAL - Falha na leitura de conta sintética vinculada. "+ex.Message);
                }

                // On the automatic path, ret holds the new account code, as in vinculo.CodConta.
                return ret;
            }
        }



        /// <summary>
        /// Inserts a link only after Consistir returns no messages and no link exists for the same
        /// species, plan and agent, then logs INCL keyed on species and agent. It returns "",
        /// because any validation message has already been thrown.
        /// </summary>
        public static string Incluir(ContVinculo vinculo)
        {
            string ret = Consistir(vinculo);
            if (ret != "")
            {
                throw new Exception("ContVinculoDAL - Erros detectados.\n" + ret);
            }

            if (Existe(vinculo.CodEspecie, vinculo.CodPlano, vinculo.CodAgente))
            {
                throw new Exception("ContVinculoDAL - Já existe o vínculo: " + vinculo.CodEspecie.Trim() + " " + vinculo.CodPlano.Trim() + " " + vinculo.CodAgente.Trim());
            }

            using (SqlConnection conecta = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand command = conecta.CreateCommand())
            {
                conecta.Open();
                try
                {


                    string com = "insert into ContContasVinculadas ( \r\n  Especie,\r\n  Plano,\r\n  Agente, \r\n  Conta,\r\n  ContaSintetica\r\n) values ( \r\n  @Especie, \r\n  @Plano, \r\n  @Agente, \r\n  @Conta,\r\n  @ContaSintetica\r\n) ";
                    command.CommandText = com;
                    // Parametrizar also supplies @ContaSintetica, which it derives from CodConta
                    // through ContContaDAL.GetCodigoSuperior rather than taking it from
                    // vinculo.CodContaSintetica.
                    Parametrizar(command, vinculo);
                    command.ExecuteNonQuery();

                    LoggDAL.Incluir("ContVinculo", vinculo.CodEspecie.Trim() + " " + vinculo.CodAgente.Trim(), "INCL", "");

                }
                catch (Exception ex)
                {
                    throw new Exception("ContVinculoDAL - Falha na inclusão de conta vinculada. " + ex.Message);
                }

                return ret;
            }
        }



        /// <summary>
        /// Rewrites Conta and ContaSintetica of an existing link, found by species, agent and plan,
        /// so the three key values themselves cannot change here. Validation and the existence
        /// check both run before the connection opens.
        /// </summary>
        public static string Alterar(ContVinculo vinculo)
        {
            string ret = Consistir(vinculo);
            if (!ret.Equals(""))
            {
                throw new Exception("ContVinculiDAL - Erros detectados.\n" + ret);
            }

            if (!Existe(vinculo.CodEspecie, vinculo.CodPlano, vinculo.CodAgente))
            {
                throw new Exception("ContVinculiDAL - Não existe o vínculo.");
            }

            using (SqlConnection conecta = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand command = conecta.CreateCommand())
            {
                conecta.Open();
                try
                {

                    string com = "update ContContasVinculadas set \r\n  Conta = @Conta,\r\n  ContaSintetica = @ContaSintetica\r\nwhere Especie = @Especie \r\n  and Agente  = @Agente\r\n  and Plano   = @Plano ";
                    command.CommandText = com;
                    command.Connection = conecta;
                    Parametrizar(command, vinculo);

                    command.ExecuteNonQuery();

                    LoggDAL.Incluir("ContVinculo", vinculo.CodEspecie.Trim() + " " + vinculo.CodAgente.Trim(), "ALTE", "");

                }
                catch (Exception ex)
                {
                    throw new Exception("ContVinculoDAL - Falha na alteração de conta vinculada. " + ex.Message);
                }

                return ret;
            }
        }


        /// <summary>
        /// Deletes the link by its three key codes after confirming it exists. No Consistir check
        /// runs first, and the log entry is keyed on the agent code alone.
        /// </summary>
        public static string Excluir(ContVinculo vinculo)
        {

            string ret = "";

            if (!Existe(vinculo.CodEspecie, vinculo.CodPlano, vinculo.CodAgente))
            {
                throw new Exception("ContVinculoDAL - Não existe o vínculo.");
            }

            using (SqlConnection conecta = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand command = conecta.CreateCommand())
            {
                conecta.Open();
                try
                {
                    command.CommandText = " delete from ContContasVinculadas ";
                    command.CommandText += " where Especie = @Especie  ";
                    command.CommandText += "   and Plano   = @Plano  ";
                    command.CommandText += "   and Agente  = @Agente ";

                    // Parametrizar fills all five parameters, but only the three key ones appear
                    // in this statement.
                    Parametrizar(command, vinculo);

                    command.ExecuteNonQuery();

                    LoggDAL.Incluir("ContVinculo", vinculo.CodAgente, "EXCL", "");

                }
                catch (Exception ex)
                {
                    throw new Exception("ContVinculoDAL - Falha na exclusão de conta vinculada. " + ex.Message);
                }

                return ret;
            }
        }




        /// <summary>
        /// Concatenates the messages from the plan, agent, species and account checks, one line
        /// each, and an empty result means every check passed. Each check queries the database
        /// through another DAL.
        /// </summary>
        public static string Consistir(ContVinculo vinculo)
        {
            string ret = "";

            try
            {
                ret += ConsistirPlano(vinculo.CodPlano);
                ret += ConsistirAgente(vinculo.CodEspecie, vinculo.CodAgente);
                ret += ConsistirEspecie(vinculo.CodEspecie);
                ret += ConsistirConta(vinculo.CodPlano, vinculo.CodConta);
                return ret;
            }
            catch (Exception ex)
            {
                throw new Exception("ContVinculoDAL - Falha na consistência de conta vinculada. " + ex.Message);
            }
        }

        public static string ConsistirPlano(string x)
        {
            string ret = "";

            if (!ContPlanoDAL.Existe(x)) ret = " Plano inválido.  " + x + System.Environment.NewLine;

            return ret;
        }



        /// <summary>
        /// Checks the agent code against the table for its species. A species outside the six
        /// tested here adds no message and is left to ConsistirEspecie, and the species comparison
        /// is exact and case-sensitive.
        /// </summary>
        public static string ConsistirAgente(string especie, string x)
        {
            string ret = "";

            if (especie.Equals("BEM"))
            {
                // PatBemDAL.Existe returns text here, and any non-empty text marks the asset as
                // invalid.
                if (!Persistencia.Patrimonio.PatBemDAL.Existe(x).Equals("")) ret = " Bem inválido.  " + x + System.Environment.NewLine;
            }

            if (especie.Equals("CCAIXA"))
            {
                if (!Persistencia.Financeiro.CaixaDAL.Existe(x)) ret = " Conta Caixa inválida.  " + x + System.Environment.NewLine;
            }

            if (especie.Equals("CLIFOR"))
            {
                if (!Persistencia.Cadastro.CliforDAL.Existe(x)) ret = "Clifor inválido.  " + x + System.Environment.NewLine;
            }

            if (especie.Equals("CCUSTO"))
            {
                if (!Persistencia.Cadastro.CCustoDAL.Existe(x)) ret = " C Custo inválido.  " + x + System.Environment.NewLine;
            }

            if (especie.Equals("FILIAL"))
            {
                if (!Persistencia.Cadastro.FilialDAL.Existe(x)) ret = " Filial inválido.  " + x + System.Environment.NewLine;
            }

            if (especie.Equals("NATUREZA"))
            {
                if (!Persistencia.Cadastro.NaturezaDAL.Existe(x)) ret = "Natureza inválida.  " + x + System.Environment.NewLine;
            }

            return ret;
        }


        public static string ConsistirEspecie(string x)
        {
            string ret = "";

            // ConsistirFaixa is given the allowed set ContVinculo.Especies, and any non-empty
            // reply rejects the species.
            if (!Modelo._Util.Util.ConsistirFaixa(x, ContVinculo.Especies).Equals("")) ret = "Espécie de vinculo inválido.  " + x + System.Environment.NewLine;

            return ret;
        }


        public static string ConsistirConta(string plano, string x)
        {
            string ret = "";

            // The account must exist in the same plan as the link, not just in any plan.
            if (!ContContaDAL.Existe(plano, x)) ret = " Conta Inválida " + x + System.Environment.NewLine;

            return ret;
        }

    






        public static void Parametrizar(SqlCommand command, ContVinculo vinculo)
        {

            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Plano", vinculo.CodPlano));
            command.Parameters.Add(new SqlParameter("@Agente", vinculo.CodAgente));
            command.Parameters.Add(new SqlParameter("@Especie", vinculo.CodEspecie));
            command.Parameters.Add(new SqlParameter("@Conta", vinculo.CodConta));
            command.Parameters.Add(new SqlParameter("@ContaSintetica", ContContaDAL.GetCodigoSuperior(vinculo.CodConta)));
        }




        /// <summary>
        /// Builds, but does not run, a listing query for one species, leaving execution to the
        /// caller. The species is upper-cased and trimmed and has its single quotes doubled before
        /// it goes into the literal, so "clifor" becomes 'CLIFOR'.
        /// </summary>
        public static string Mostragem(string vinculo)
        {

            // ReadUncommitted hints allow dirty reads so the list does not wait on locks. The join
            // to ContContas matches on plan as well as code.
            string com = "select \r\n   ContContasVinculadas.Plano, \r\n   ContContasVinculadas.Agente, \r\n   case \r\n     when ContContasVinculadas.Especie = 'CLIFOR' then (select Clifor.Nome from Clifor where Clifor.Codigo = ContContasVinculadas.Agente) \r\n     when ContContasVinculadas.Especie = 'BEM' then (select PatBens.Descricao from PatBens where PatBens.Codigo = ContContasVinculadas.Agente) \r\n     when ContContasVinculadas.Especie = 'CCAIXA' then (select CaixaContas.Nome from CaixaContas where CaixaContas.Codigo = ContContasVinculadas.Agente) \r\n     when ContContasVinculadas.Especie = 'CCUSTO' then (select CCustos.Nome from CCustos where CCustos.Codigo = ContContasVinculadas.Agente) \r\n     when ContContasVinculadas.Especie = 'FILIAL' then (select Filiais.Nome from Filiais where Filiais.Codigo = ContContasVinculadas.Agente) \r\n     when ContContasVinculadas.Especie = 'NATUREZA' then (select Naturezas.Nome from Naturezas where Naturezas.Id = ContContasVinculadas.Agente) \r\n   else ContContasVinculadas.Agente  \r\n   end as 'AgenteNome', \r\n   ContContasVinculadas.Conta,  \r\n   ContContas.Nome as 'ContaNome'\r\nfrom ContContasVinculadas (ReadUncommitted), ContContas (ReadUncommitted) ";
            // For example, the input a'b ends up as 'A''B' inside the SQL.
            com = com + " where ContContasVinculadas.Especie = '" + vinculo.ToUpper().Trim().Replace("'", "''") + "' ";
            com += "   and ContContas.Codigo            = ContContasVinculadas.Conta ";
            com += "   and ContContas.Plano             = ContContasVinculadas.Plano ";

            return com;
        }



        /// <summary>
        /// Returns a four-slot array in which only slot 0 is set. It holds the highest Conta linked
        /// for the species and plan, or "" when there are none, and slots 1 to 3 stay null.
        /// </summary>
        public static string[] GetProximo(string especie, string plano, string codigo)
        {

            string[] ret = new string[4];
            string com = "";

            using (SqlConnection conecta = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conecta.Open();
                using (SqlCommand command = conecta.CreateCommand())
                {
                    command.Connection = conecta;
                    try
                    {
                        // MAX compares the codes as text, and coalesce turns the NULL from an
                        // empty set into "". Because this is an aggregate, the query yields one
                        // row even when nothing matches.
                        com = " select coalesce(max(ContContasVinculadas.Conta), '') as Conta ";
                        com += "   from ContContasVinculadas (ReadUncommitted) ";
                        com += "  where ContContasVinculadas.Especie = @Especie ";
                        com += "    and ContContasVinculadas.Plano = @Plano ";
                        command.CommandText = com;

                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Plano", plano));
                        command.Parameters.Add(new SqlParameter("@Especie", especie));

                        using (SqlDataReader myReader = command.ExecuteReader())
                        {
                            if (myReader == null) ret[0] = "";
                            else
                            {
                                while (myReader.Read())
                                {
                                    // With a single aggregate row, this assignment happens exactly
                                    // once, and the value is not trimmed, unlike the values read
                                    // in Ler.
                                    ret[0] = myReader["Conta"].ToString();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Wrapping here keeps the driver's message but drops the SQL text that com
                        // holds.
                        throw new Exception("ContVinculoDAL - Falha na leitura de seguinte. \n" + ex.Message);
                    }
                }

                return ret;
            }
        }





    }
}
