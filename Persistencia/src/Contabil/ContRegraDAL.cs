/*
 * Generates accounting entries from invoices. For each invoice sequence, Classificar reads the
 * invoice and asks RegrasDaNota for the matching rules and their generators. Then, in one
 * transaction per invoice, it deletes the invoice's previous MV entries and inserts one entry per
 * generator with a non-zero amount. ValorDoTipo picks the amount, and Conta resolves the debit and
 * credit accounts: either the rule's fixed account, or one linked through ContVinculoDAL to the
 * invoice's agent, nature, branch or CodCCusto. Contem applies the same list-or-wildcard test to
 * each rule field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Contabil;
using Persistencia.Cadastro;
using Util = Modelo._Util.Util;

namespace Persistencia.Contabil
{
    /// <summary>
    /// Accounting classification of invoices: each posting rule (ContRegras) whose lists match the
    /// invoice turns its generators (ContRegrasGeradores) into entries of ContLancamentos, with
    /// origin "MV" and the invoice Seq as SeqOrigem.
    /// </summary>
    public class ContRegraDAL
    {
        /// <summary>
        /// Classifies each invoice in seqNotas again: its earlier entries are deleted first, so a
        /// second run does not duplicate them. Operation "E" (exclusion) only deletes.
        /// </summary>
        public static void Classificar(string operacao, IList<int> seqNotas)
        {
            // Invoices are handled one by one, each committed on its own. A failure on one rolls
            // back only that invoice and stops the loop, leaving earlier invoices committed and
            // later ones untouched.
            foreach (int seq in seqNotas)
            {
                MV nota = new MV();
                nota.Seq = seq;
                string msg = MVDAL.Ler(nota);
                // A read message aborts the whole call before any delete for this invoice.
                if (msg != "")
                    throw new Exception("ContRegraDAL - Nota não encontrada para contabilização. " + seq + "\n" + msg);

                // Rules are loaded on a separate connection before this invoice's transaction
                // opens. With "E" none are loaded, so the transaction only deletes.
                List<ContRegra> regras = operacao == "E" ? new List<ContRegra>() : RegrasDaNota(nota);

                using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    conexao.Open();
                    SqlTransaction transacao = conexao.BeginTransaction();
                    SqlCommand command = conexao.CreateCommand();
                    command.Transaction = transacao;
                    try
                    {
                        // Deleting first makes a rerun replace the invoice's entries rather than
                        // add to them. The delete happens even when no rule matches, so an invoice
                        // that stops matching loses its entries.
                        command.CommandText = "delete from ContLancamentos where Origem = 'MV' and SeqOrigem = @SeqOrigem ";
                        command.Parameters.Add(new SqlParameter("@SeqOrigem", seq));
                        command.ExecuteNonQuery();

                        foreach (ContRegra regra in regras)
                        {
                            foreach (ContRegraGerador gerador in regra.Geradores)
                            {
                                decimal valor = ValorDoTipo(nota, gerador.TipoValor);
                                // A zero amount produces no entry; negative amounts are posted as
                                // they are.
                                if (valor == 0)
                                    continue;

                                // For linked species, each call goes through
                                // ContVinculoDAL.LerVinculada, once for the debit side and once
                                // for the credit side.
                                string debito = Conta(gerador.CodPlano, gerador.DebEspecie, gerador.DebConta, nota, "D");
                                string credito = Conta(gerador.CodPlano, gerador.CredEspecie, gerador.CredConta, nota, "C");

                                command.CommandText = @"insert into ContLancamentos (
  Plano, Data, ContaDebito, ContaCredito, Valor, Historico, TipoValor, Regra, Tic, Origem, SeqOrigem, Usuario, Edicao
) values (
  @Plano, @Data, @ContaDebito, @ContaCredito, @Valor, @Historico, @TipoValor, @Regra, @Tic, 'MV', @SeqOrigem, @Usuario, getdate()
) ";
                                // The command is reused across generators and still holds the
                                // delete's @SeqOrigem, so the parameters are cleared before each
                                // insert.
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@Plano", gerador.CodPlano ?? ""));
                                command.Parameters.Add(new SqlParameter("@Data", nota.DataEmissao));
                                command.Parameters.Add(new SqlParameter("@ContaDebito", debito));
                                command.Parameters.Add(new SqlParameter("@ContaCredito", credito));
                                command.Parameters.Add(new SqlParameter("@Valor", valor));
                                // Example: historic "Venda NF" and invoice number 123 give "Venda
                                // NF 123"; an empty historic gives just "123".
                                command.Parameters.Add(new SqlParameter("@Historico", ((gerador.Historico ?? "") + " " + nota.Numero).Trim()));
                                command.Parameters.Add(new SqlParameter("@TipoValor", gerador.TipoValor ?? ""));
                                command.Parameters.Add(new SqlParameter("@Regra", regra.Codigo));
                                command.Parameters.Add(new SqlParameter("@Tic", nota.Tic ?? ""));
                                command.Parameters.Add(new SqlParameter("@SeqOrigem", seq));
                                command.Parameters.Add(new SqlParameter("@Usuario", Comum.CodUsuario ?? ""));
                                command.ExecuteNonQuery();
                            }
                        }
                        transacao.Commit();
                    }
                    catch (Exception erro)
                    {
                        // Rolling back also restores the entries the delete removed, so a failed
                        // run leaves the invoice's entries as they were.
                        transacao.Rollback();
                        throw new Exception("ContRegraDAL - Falha na contabilização da nota " + seq + ". \n" + erro.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The rules, in Ordem, whose fact, branch, nature, note type and TIC lists hold the
        /// invoice's value or are "*", each with its generators.
        /// </summary>
        private static List<ContRegra> RegrasDaNota(MV nota)
        {
            // Rule filtering happens in C# over all ContRegras rows, read in Ordem then Codigo
            // order. Every matching rule is kept, not just the first.
            List<ContRegra> regras = new List<ContRegra>();
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.CommandText = "select Codigo, FatoLista, FilialLista, NaturezaLista, TipoNotaLista from ContRegras order by Ordem, Codigo ";
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (Contem(reader["FatoLista"], nota.Fato)
                            && Contem(reader["FilialLista"], nota.Filial.Codigo)
                            && Contem(reader["NaturezaLista"], nota.Natureza.Id)
                            && Contem(reader["TipoNotaLista"], nota.TipoNota))
                            regras.Add(new ContRegra { Codigo = Util.ConverteParaString(reader["Codigo"]) });
                    }
                }

                // Generators are loaded only for matched rules, in Id order, on the same command.
                // Each reader is closed by its using block before the next ExecuteReader, since a
                // SqlConnection by default allows only one open reader.
                command.CommandText = "select Id, TipoValor, Plano, DebEspecie, DebConta, CredEspecie, CredConta, Historico from ContRegrasGeradores where Regra = @Regra order by Id ";
                foreach (ContRegra regra in regras)
                {
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Regra", regra.Codigo));
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            regra.Geradores.Add(new ContRegraGerador
                            {
                                Regra = regra.Codigo,
                                Id = Util.ConverteParaString(reader["Id"]),
                                TipoValor = Util.ConverteParaString(reader["TipoValor"]),
                                CodPlano = Util.ConverteParaString(reader["Plano"]),
                                DebEspecie = Util.ConverteParaString(reader["DebEspecie"]),
                                DebConta = Util.ConverteParaString(reader["DebConta"]),
                                CredEspecie = Util.ConverteParaString(reader["CredEspecie"]),
                                CredConta = Util.ConverteParaString(reader["CredConta"]),
                                Historico = Util.ConverteParaString(reader["Historico"]),
                            });
                        }
                    }
                }
            }
            return regras;
        }

        /// <summary>
        /// True when the comma-separated list is blank or "*", or holds the value.
        /// </summary>
        private static bool Contem(object lista, string valor)
        {
            // Unlike the SQL match in RegraCFOPDAL, entries are trimmed here, so the list "01, 02"
            // holds "02". The test is case-sensitive, and a null value is looked up as "".
            string texto = Util.ConverteParaString(lista);
            if (texto == "" || texto == "*")
                return true;
            return texto.Split(',').Select(x => x.Trim()).Contains((valor ?? "").Trim());
        }

        /// <summary>
        /// The amount of the invoice that a generator's value type names (codes of ContRegra.Valores);
        /// a type the invoice does not carry gives 0.
        /// </summary>
        private static decimal ValorDoTipo(MV nota, string tipoValor)
        {
            // Codes are trimmed but case-sensitive. "VALOR" and "NOTA" both give the invoice
            // total, "ICMR" gives the ST amount, and an unknown or blank code gives 0, which
            // Classificar skips.
            switch ((tipoValor ?? "").Trim())
            {
                case "VALOR":
                case "NOTA": return nota.Valor;
                case "MERCAD": return nota.VrMercadoria;
                case "SERVICO": return nota.VrServico;
                case "DESCONTO": return nota.Desconto;
                case "ISS": return nota.ISS;
                case "ICMS": return nota.ICMS;
                case "ICMR": return nota.ST;
                case "IPI": return nota.IPI;
                case "PIS": return nota.PIS;
                case "COF": return nota.COFINS;
                case "DIFAL": return nota.Difal;
                case "COMISSAO": return nota.Comissao;
                default: return 0;
            }
        }

        /// <summary>
        /// The account to post to: the rule's own account for species "CONTA"; for the other
        /// species, the analytic account linked to the invoice's agent of that species under the
        /// rule's synthetic account (created by ContVinculoDAL.LerVinculada when missing).
        /// </summary>
        private static string Conta(string plano, string especie, string conta, MV nota, string debCred)
        {
            // Example: species "FILIAL" with synthetic account "1.1.03" builds a link for the
            // invoice's branch code under "1.1.03" and returns the CodConta that LerVinculada
            // sets. Species "CONTA", a blank species or an unknown one returns the generator's
            // account unchanged.
            string agente;
            switch ((especie ?? "").Trim())
            {
                case "CLIFOR": agente = nota.Agente.Codigo; break;
                case "NATUREZA": agente = nota.Natureza.Id; break;
                case "FILIAL": agente = nota.Filial.Codigo; break;
                case "CCUSTO": agente = nota.CodCCusto; break;
                default: return conta ?? "";
            }

            ContVinculo vinculo = new ContVinculo();
            vinculo.CodPlano = plano;
            vinculo.CodEspecie = especie.Trim();
            vinculo.CodAgente = agente;
            // Only CLIFOR has a separate name; for the other species the code doubles as the name.
            vinculo.NomeAgente = especie.Trim() == "CLIFOR" ? nota.Agente.Nome : agente;
            vinculo.CodContaSintetica = conta ?? "";
            vinculo.DebCred = debCred;
            ContVinculoDAL.LerVinculada(vinculo);
            // If LerVinculada leaves CodConta null, the entry gets an empty account.
            return vinculo.CodConta ?? "";
        }
    }
}
