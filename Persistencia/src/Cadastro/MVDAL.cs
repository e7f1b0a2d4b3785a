/*
 * Loads one invoice from MV and its child tables into a caller-owned MV object, using one
 * connection, one reused command and one SQL string across a fixed sequence of blocks. The header
 * comes first because it settles the Seq that every later query filters by. The agent blocks
 * precede the items because each item copies the invoice salesperson, and the items precede taxes,
 * lots, pieces and serials, which attach to items by Seq. Each block wraps its own failure in a
 * message naming that part. When all blocks succeed, GetTotaisValores from the same class rebuilds
 * the value and tax totals.
 */
using FiscalBr.EFDFiscal;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Persistencia;
using Persistencia.Fiscal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Persistencia.Cadastro
{
    public partial class MVDAL
    {
        /// <summary>
        /// Fills the passed invoice in place from MV and its child tables, found by Seq, NF-e key
        /// or branch, series, number and Fato. It returns an error text, or a not-found message,
        /// and throws on any read failure.
        /// </summary>
        public static string Ler(MV nota)
        {
            // Erro is first assigned by the sub-lookups at the end of the header block. Later
            // blocks only append it to their error messages, and whatever it holds after the last
            // block is what Ler returns.
            string Erro = "";
            // Sql is shared by every block. Each block either resets it to an empty string and
            // appends, or assigns a whole new text, so no clause from an earlier query survives
            // into the next one.
            string Sql = "";
            
            // The installments are cleared up front so that a lookup that finds nothing returns
            // with no installments left over from a previous read.
            nota.Parcelas.Clear();

            // One connection and one command serve every query in sequence. Each reader is
            // disposed before the next ExecuteReader, because the connection allows only one open
            // reader at a time.
            using (SqlConnection Con = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection is opened before the outer try, so a failure to connect reaches
                // the caller as the raw SqlClient exception, without any of the MVDAL messages
                // that wrap failures inside the try.
                Con.Open();
                // This single command serves every query below. Each block sets its own
                // CommandText and calls Parameters.Clear before adding its parameters, so a name
                // left over from an earlier block, such as @SeqCar or @NumeroDI, never reaches the
                // next query.
                SqlCommand Qry = Con.CreateCommand();
                Qry.Connection = Con;

                // A failure in any block stops the read there, and the blocks after it do not run.
                // Because nota is changed in place, the caller's object can then hold some parts
                // already refreshed and others still holding values from before the call.
                try
                {
                    // Cabec
                    try
                    {
                        // "top 1" keeps a single header even when the Fato-based key or the NF-e
                        // key matches more than one row.
                        Sql = " select top 1   ";
                        Sql += "    Seq,     ";
                        Sql += "    Fato,     ";
                        // FatoNome maps the six known Fato codes to display names. Any other code,
                        // including a null Fato, yields an empty string rather than a fallback
                        // name.
                        Sql += "    case     ";
                        Sql += "      when Fato = 'SAI' then 'Saída'     ";
                        Sql += "      when Fato = 'SIN' then 'Saída Interna'     ";
                        Sql += "      when Fato = 'STF' then 'Saída Transf'     ";
                        Sql += "      when Fato = 'ENT' then 'Entrada'     ";
                        Sql += "      when Fato = 'EIN' then 'Entrada Interna'     ";
                        Sql += "      when Fato = 'ETF' then 'Entrada Transf'     ";
                        Sql += "      else ''     ";
                        Sql += "    end as FatoNome,     ";
                        Sql += "    case     ";
                        Sql += "      when Fato = 'SAI' or Fato = 'SIN' or Fato = 'STF' then 'S'     ";
                        Sql += "      when Fato = 'ENT' or Fato = 'EIN' or Fato = 'ETF' then 'E'     ";
                        // An unknown Fato is treated as an outgoing note ("S"). The other CASE
                        // columns below also fall back to a default name, so the name fields are
                        // never null.
                        Sql += "      else 'S'     ";
                        Sql += "    end as FatoES,     ";
                        Sql += "    Filial,     ";
                        Sql += "    Serie,     ";
                        Sql += "    Numero,     ";
                        Sql += "    Operacao,     ";
                        Sql += "    DataEmissao,     ";
                        // DataEntSai and DataDigitacao fall back to 1900-01-01, so DateTime.Parse
                        // never sees an empty string for them. The other date columns have no such
                        // fallback and will throw on null.
                        Sql += "    coalesce (DataEntSai, '1900-01-01') as DataEntSai,   ";
                        Sql += "    DataCompetencia,     ";
                        Sql += "    coalesce (DataDigitacao, '1900-01-01') as DataDigitacao,   ";
                        Sql += "    Status,     ";
                        // StatusNome shows 'Cancelada' only for 'C'. 'N', any other code and null
                        // all show 'Normal', so the name alone cannot distinguish an unknown
                        // status from a normal one; the raw Status is kept beside it.
                        Sql += "    case     ";
                        Sql += "      when Status = 'N' then 'Normal'     ";
                        Sql += "      when Status = 'C' then 'Cancelada'     ";
                        Sql += "      else 'Normal'     ";
                        Sql += "    end as StatusNome,     ";
                        // An invoice without a payment condition gets an empty CPG code, and that
                        // empty code is what CPGDAL.Ler receives at the end of this block.
                        Sql += "    coalesce (CPG, '') as CPG,     ";
                        Sql += "    Valor,     ";
                        Sql += "    VrMercadoria,     ";
                        Sql += "    VrServico,     ";
                        Sql += "    Destinacao,     ";
                        // A null or unknown Destinacao shows 'Revenda', the same name as 'R',
                        // while the raw Destinacao column keeps the stored code.
                        Sql += "    case     ";
                        Sql += "      when Destinacao = 'C' then 'Consumo'     ";
                        Sql += "      when Destinacao = 'R' then 'Revenda'     ";
                        Sql += "      when Destinacao = 'I' then 'Industrialização'     ";
                        Sql += "      when Destinacao = 'A' then 'Ativo'     ";
                        Sql += "      else 'Revenda'     ";
                        Sql += "    end as DestinacaoNome,     ";
                        Sql += "    TipoNota,     ";
                        // 'N' and any unknown TipoNota both show 'Normal'; only 'R' and 'S' get
                        // their own names.
                        Sql += "    case     ";
                        Sql += "      when TipoNota = 'N' then 'Normal'            ";
                        Sql += "      when TipoNota = 'R' then 'Remessa'     ";
                        Sql += "      when TipoNota = 'S' then 'Simbólica'     ";
                        Sql += "      else 'Normal'     ";
                        Sql += "    end as TipoNotaNome,     ";
                        Sql += "    CiFob,     ";
                        // A null or unknown CiFob shows 'FOB', the same as 'F', so only the raw
                        // CiFob value tells the two apart.
                        Sql += "    case     ";
                        Sql += "      when CiFob = 'C' then 'CIF'     ";
                        Sql += "      when CiFob = 'F' then 'FOB'     ";
                        Sql += "      else 'FOB'     ";
                        Sql += "    end as CiFobNome,     ";
                        Sql += "    ComissaoVr,     ";
                        Sql += "    ComissaoPerc,     ";
                        Sql += "    FlagEmissao,     ";
                        // An unknown FlagEmissao is shown as 'Própria', but the import-declaration
                        // check near the end tests the raw FlagEmissao against "P". A flag
                        // displayed as 'Própria' can therefore still skip the DI read.
                        Sql += "    case     ";
                        Sql += "      when FlagEmissao = 'P' then 'Própria'     ";
                        Sql += "      when FlagEmissao = 'T' then 'Terceiros'     ";
                        Sql += "      else 'Própria'     ";
                        Sql += "    end as FlagEmissaoNome,     ";
                        Sql += "    Desconto,     ";
                        Sql += "    Deducoes,     ";
                        Sql += "    DespesaDentro,     ";
                        Sql += "    DespesaFora,     ";
                        Sql += "    Razao,     ";
                        Sql += "    Tic,     ";
                        Sql += "    Natureza,     ";
                        Sql += "    Subserie,     ";
                        Sql += "    EspecieNota,     ";
                        Sql += "    coalesce (CodMunicPrestServ, '') as CodMunicPrestServ,     ";
                        Sql += "    SubstitutoTributario,     ";
                        Sql += "    ProtocoloNFE,     ";
                        Sql += "    ChaveNFE,     ";
                        Sql += "    FlagIntegracao,     ";
                        Sql += "    NFEFinalidade,     ";
                        Sql += "    NFEFormaEmissao,     ";
                        Sql += "    NFEResultado,     ";
                        Sql += "    NFEMotivo,     ";
                        // ContigenciaDataHora is copied as text rather than parsed, so a null
                        // value becomes an empty string instead of failing like the date columns
                        // that are parsed.
                        Sql += "    ContigenciaDataHora,     ";
                        Sql += "    ContigenciaJustificativa,     ";
                        Sql += "    DespesaComercial,     ";
                        Sql += "    ImpostoPresumido,     ";
                        Sql += "    StatusMotivo,     ";
                        Sql += "    coalesce (CCusto, '') as CCusto,     ";
                        Sql += "    Motivo,     ";
                        Sql += "    Presencial,     ";
                        Sql += "    coalesce (NumeroDE, '') as NumeroDE,     ";
                        Sql += "    Qualidade,     ";
                        Sql += "    ComissaoBase,   ";
                        Sql += "    HoraEmissao,   ";
                        Sql += "    CodTextoLivroFiscal,     ";
                        Sql += "    TextoLivroFiscal,     ";
                        Sql += "    CodTextoInfFisco,     ";
                        Sql += "    TextoFiscal,     ";
                        Sql += "    Observacao,";
                        Sql += "    CodNaturezaOperacao,     ";
                        Sql += "    NomeNaturezaOperacao,";
                        Sql += "    Usuario,";
                        // Pedido falls back to 0, so int.Parse below gets "0" for an invoice
                        // without an order instead of an empty string.
                        Sql += "    coalesce(Pedido, 0) as Pedido";
                        Sql += " from MV    ";

                        // Lookup priority: the Seq wins when it is non-zero. Otherwise the NF-e
                        // key is used when it is not blank. Otherwise the natural key of branch,
                        // series, number and Fato is used.
                        if (nota.Seq != 0)
                        {
                            // A lookup by Seq ignores Filial, Serie, Numero, Fato and ChaveNFe in
                            // the WHERE clause, even though their parameters are still sent with
                            // the command.
                            Sql += " where mv.Seq = @Seq ";
                        }
                        else
                        {
                            if (!Modelo._Util.Util.StringVaziaNulaEmBranco(nota.ChaveNFE))
                            {
                                Sql += " where mv.ChaveNFe = @ChaveNFe ";
                            }
                            else
                            {
                                // All four values come from the passed object. A caller looking up
                                // by number must fill Filial.Codigo, Serie.Codigo, Numero and
                                // Fato, and also leave Seq at 0 and ChaveNFE blank, so that
                                // neither of the branches above is taken.
                                Sql += " where mv.Filial = @Filial ";
                                Sql += "   and mv.Serie  = @Serie  ";
                                Sql += "   and mv.Numero = @Numero ";
                                Sql += "   and mv.Fato   = @Fato ";
                            }
                        }

                        // All six parameters are always added, even though the WHERE clause uses
                        // only some of them. This means nota.Filial and nota.Serie must not be
                        // null even when looking up by Seq.
                        Qry.CommandText = Sql;
                        Qry.Parameters.Clear();
                        Qry.Parameters.Add(new SqlParameter("@Seq",     nota.Seq));
                        Qry.Parameters.Add(new SqlParameter("@Filial",  nota.Filial.Codigo));
                        Qry.Parameters.Add(new SqlParameter("@Serie",   nota.Serie.Codigo));
                        Qry.Parameters.Add(new SqlParameter("@Numero",  nota.Numero));
                        Qry.Parameters.Add(new SqlParameter("@Fato",    nota.Fato));
                        Qry.Parameters.Add(new SqlParameter("@ChaveNFe",nota.ChaveNFE));

                        // Achou records whether the reader returned a row. The items, deductions
                        // and expenses are cleared before that is known, so this flag is the only
                        // thing that separates a found invoice from an empty one.
                        bool Achou = false;
                        using (SqlDataReader Dr = Qry.ExecuteReader())
                        {
                            // These lists are cleared before the header is known to exist. A
                            // lookup that finds nothing still leaves the passed object with empty
                            // items, deductions and expenses.
                            nota.Itens.Clear();
                            nota.Deducoes.Clear();
                            nota.Despesas.Clear();

                            // With top 1 this loop runs at most once, and it fills every header
                            // field of nota from that single row.
                            while (Dr.Read())
                            {
                                Achou = true;
                                // The header is read with the invariant-free Parse over
                                // ToString(). Any null numeric column produces an empty string and
                                // makes the whole read fail with the header message.
                                nota.Seq = int.Parse(Dr["Seq"].ToString());
                                // Fato is trimmed because the internal-agent block compares it
                                // with Equals against "SIN" and "EIN". A padded value would fail
                                // those tests, and the cost centre would never become the agent.
                                nota.Fato = Dr["Fato"].ToString().Trim();
                                nota.FatoNome = Dr["FatoNome"].ToString();
                                // The branch and series codes read from the row replace the ones
                                // used for the lookup. They feed both NotaCompleta below and
                                // FilialDAL.Ler at the end of this block.
                                nota.Filial.Codigo = Dr["Filial"].ToString().Trim();
                                nota.Serie.Codigo = Dr["Serie"].ToString().Trim();
                                nota.Numero = int.Parse(Dr["Numero"].ToString());
                                // Only the operation's Id is set here. OperacaoDAL.Ler fills the
                                // rest of it once this reader has been disposed.
                                nota.Operacao.Id = Dr["Operacao"].ToString().Trim();
                                nota.DataEmissao = DateTime.Parse(Dr["DataEmissao"].ToString());
                                nota.DataEntSai = DateTime.Parse(Dr["DataEntSai"].ToString());
                                nota.DataCompetencia = DateTime.Parse(Dr["DataCompetencia"].ToString());
                                nota.DataDigitacao = DateTime.Parse(Dr["DataDigitacao"].ToString());
                                nota.Status = Dr["Status"].ToString().Trim();
                                nota.StatusNome = Dr["StatusNome"].ToString();
                                nota.CPG.Codigo = Dr["CPG"].ToString().Trim();
                                // Valor is kept as stored, but GetTotaisValores at the end of Ler
                                // truncates it to two decimals, so a stored 150.257 comes back as
                                // 150.25.
                                nota.Valor = decimal.Parse(Dr["Valor"].ToString());
                                // These two figures are overwritten whenever Ler completes.
                                // GetTotaisValores resets them and sums item values by product
                                // Natureza, "M" into VrMercadoria and "S" into VrServico.
                                nota.VrMercadoria = decimal.Parse(Dr["VrMercadoria"].ToString());
                                nota.VrServico = decimal.Parse(Dr["VrServico"].ToString());
                                nota.Destinacao = Dr["Destinacao"].ToString().Trim();
                                nota.DestinacaoNome = Dr["DestinacaoNome"].ToString();
                                nota.TipoNota = Dr["TipoNota"].ToString().Trim();
                                nota.TipoNotaNome = Dr["TipoNotaNome"].ToString();
                                nota.CifFob = Dr["CiFob"].ToString().Trim();
                                nota.CifFobNome = Dr["CiFobNome"].ToString();
                                // The commission value comes from the ComissaoVr column, while the
                                // percentage and base are copied exactly as stored. None of the
                                // three is recomputed by Ler.
                                nota.Comissao = decimal.Parse(Dr["ComissaoVr"].ToString());
                                nota.ComissaoPerc = decimal.Parse(Dr["ComissaoPerc"].ToString());
                                nota.ComissaoBase = decimal.Parse(Dr["ComissaoBase"].ToString());
                                nota.FlagEmissao = Dr["FlagEmissao"].ToString().Trim();
                                nota.FlagEmissaoNome = Dr["FlagEmissaoNome"].ToString();
                                nota.Desconto = decimal.Parse(Dr["Desconto"].ToString());
                                // VrDeducoes is the header's stored deduction total. It is
                                // separate from the nota.Deducoes list filled later from
                                // MVDeducoes, and Ler does not check that the list adds up to it.
                                nota.VrDeducoes = decimal.Parse(Dr["Deducoes"].ToString());
                                // These two expense values are inputs to CalculoRazao.
                                // GetTotaisValores also truncates both to two decimals at the end
                                // of Ler.
                                nota.VrDespesaDentro = decimal.Parse(Dr["DespesaDentro"].ToString());
                                nota.VrDespesaFora = decimal.Parse(Dr["DespesaFora"].ToString());
                                // Razao is taken as stored. Ler never calls CalculoRazao, so the
                                // factor read here can differ from what that method would derive
                                // from the expenses and value just read.
                                nota.Razao = decimal.Parse(Dr["Razao"].ToString());
                                nota.Tic = Dr["Tic"].ToString().Trim();
                                nota.Natureza.Id = Dr["Natureza"].ToString().Trim();
                                nota.SubSerie = Dr["SubSerie"].ToString().Trim();
                                nota.EspecieNota = Dr["EspecieNota"].ToString().Trim();
                                nota.CodMunicipioPrestServ = Dr["CodMunicPrestServ"].ToString().Trim();
                                nota.SubstitutoTributario = Dr["SubstitutoTributario"].ToString().Trim();
                                nota.ProtocoloNFe = Dr["ProtocoloNFE"].ToString().Trim();
                                nota.ChaveNFE = Dr["ChaveNFE"].ToString().Trim().Trim();
                                nota.FlagIntegracao = Dr["FlagIntegracao"].ToString().Trim();
                                nota.NFeFinalidade = Dr["NFEFinalidade"].ToString().Trim();
                                nota.NFeFormaEmissao = Dr["NFEFormaEmissao"].ToString().Trim();
                                nota.NFeResultado = Dr["NFeResultado"].ToString().Trim();
                                nota.NFeMotivo = Dr["NFEMotivo"].ToString().Trim();
                                nota.ContigenciaDataHora = Dr["ContigenciaDataHora"].ToString();
                                nota.ContingenciaJustificativa = Dr["ContigenciaJustificativa"].ToString().Trim();
                                nota.DespesaComercial = decimal.Parse(Dr["DespesaComercial"].ToString());
                                nota.ImpostoPresumido = decimal.Parse(Dr["ImpostoPresumido"].ToString());
                                nota.StatusMotivo = Dr["StatusMotivo"].ToString().Trim();
                                nota.CodCCusto = Dr["CCusto"].ToString().Trim();
                                nota.Presencial = Dr["Presencial"].ToString().Trim();
                                // The reader matches column names without regard to case, so
                                // "NUmeroDE" finds NumeroDE.
                                nota.NumeroDE = Dr["NUmeroDE"].ToString().Trim();
                                // Qualidade is parsed as a decimal with no null fallback, so a
                                // null quality fails the header read.
                                nota.Qualidade = decimal.Parse(Dr["Qualidade"].ToString());
                                nota.HoraEmissao = DateTime.Parse(Dr["HoraEmissao"].ToString());
                                nota.CodTextoLivroFiscal = Dr["CodTextoLivroFiscal"].ToString().Trim();
                                nota.TextoLivroFiscal = Dr["TextoLivroFiscal"].ToString().Trim();
                                nota.CodTextoFiscal = Dr["CodTextoInfFisco"].ToString().Trim();
                                nota.TextoFiscal = Dr["TextoFiscal"].ToString().Trim();
                                nota.Observacao = Dr["Observacao"].ToString().Trim();
                                nota.CodNaturezaOperacao = Dr["CodNaturezaOperacao"].ToString().Trim();
                                nota.NomeNaturezaOperacao = Dr["NomeNaturezaOperacao"].ToString().Trim();
                                nota.CodUsuario = Dr["Usuario"].ToString().Trim();
                                nota.IdPedido = int.Parse(Dr["Pedido"].ToString());

                                // NotaCompleta is a display string in the form Seq[branch series
                                // number], for example "1234[01 1 567]".
                                nota.NotaCompleta = nota.Seq.ToString() + "[" + 
                                    nota.Filial.Codigo.Trim() + " " + 
                                    nota.Serie.Codigo.Trim() + " " + 
                                    nota.Numero.ToString() + "]";
                            }
                        }

                        // This returns a message instead of throwing. When the lookup was by key
                        // or by number, the Seq in the message is the 0 that was passed in.
                        if (!Achou)
                        {
                            return "Não existe nota " + nota.Seq.ToString(); 
                        }

                        // Each call overwrites Erro, so only CPGDAL.Ler's result is kept and
                        // returned at the end.
                        Erro = FilialDAL.Ler(nota.Filial);
                        Erro = OperacaoDAL.Ler(nota.Operacao);
                        Erro = CPGDAL.Ler(nota.CPG);
                    }
                    catch (Exception ex)
                    {
                        // Each block wraps its failure in a message naming the part being read.
                        // The outer catch then adds a general prefix, so a caller sees both lines.
                        throw new Exception("MVDAL - Falha na leitura de cabeçalho de nota \n" + ex.Message);
                    }

                    // Parcelas
                    try
                    {
                        // The installment list is cleared again at the start of its own block, so
                        // it ends up holding only the accounts loaded below.
                        nota.Parcelas.Clear();
                        Sql = "";
                        Sql += " select ";
                        Sql += " Numero ";
                        // Installments are the Contas rows whose SeqNota equals the invoice Seq.
                        // Only their Numero is selected here, and ContaDAL.Ler loads the rest of
                        // each account.
                        Sql += "from Contas where SeqNota = @SeqCar ";
                        Qry.CommandText = Sql;
                        Qry.Parameters.Clear();
                        // The parameter name differs from the @Seq used elsewhere, but it carries
                        // the same invoice Seq.
                        Qry.Parameters.Add(new SqlParameter("@SeqCar", nota.Seq));

                        // TotalTaxa sums the values of the accounts that ContaDAL.Ler read without
                        // error, and it is the base for each installment's percentage share below.
                        decimal TotalTaxa = 0;
                        List<int> Contas = new();

                        using (SqlDataReader Dr = Qry.ExecuteReader())
                        {
                            while (Dr.Read())
                            {
                                // A null account number would reach int.Parse as an empty string
                                // and fail the whole installment block.
                                Contas.Add(int.Parse(Dr["Numero"].ToString()));
                            }
                        }

                        // The account numbers are collected into a list first and read one by one
                        // only after the reader above is disposed. ContaDAL.Ler runs its own
                        // query, and the installments are read only after this command's reader is
                        // closed.
                        foreach (int NumeroConta in Contas)
                        {
                            // Each account starts as a new object that holds only its number,
                            // which ContaDAL.Ler uses to load everything else.
                            Conta C = new();
                            C.Numero = NumeroConta;
                            // An account is added only when ContaDAL.Ler returns an empty string.
                            // Any account it fails to read is skipped without a message, and its
                            // value is left out of the total used for the shares.
                            if (Persistencia.Financeiro.ContaDAL.Ler(C) == "")
                            {
                                // Each installment is given the invoice user code read from the
                                // header, overriding any user code ContaDAL.Ler may have set.
                                C.CodUsuario = nota.CodUsuario;
                                nota.Parcelas.Add(C);
                                TotalTaxa = TotalTaxa + C.Valor;
                            }
                        }

                        // Recalcula a taxa do financeiro
                        if (TotalTaxa > 0)
                        {
                            // This block runs only when the total is positive. With a zero total,
                            // for example when every account is worth 0, the division below is
                            // skipped, and each Taxa keeps whatever ContaDAL.Ler gave it.
                            decimal TotalTaxaGeral = 0;
                            foreach (var P in nota.Parcelas)
                            {
                                // Each installment's share is its value over the sum of the
                                // installments read, as a percentage rounded to two places. For
                                // example, values 100, 100 and 100 give 33.33 each, which adds up
                                // to 99.99.
                                P.Taxa = Math.Round((P.Valor / TotalTaxa) * 100, 2);
                                TotalTaxaGeral += P.Taxa;
                            }

                            // Rounding can leave the shares short of or over 100. The difference
                            // always goes to the first installment, so in the example above it
                            // becomes 33.34 and the shares add up to exactly 100.
                            if (TotalTaxaGeral != 100)
                            {
                                // Parcelas[0] always exists here, because TotalTaxa can be
                                // positive only after at least one account has been added to the
                                // list.
                                nota.Parcelas[0].Taxa += 100 - TotalTaxaGeral;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A parse failure on an account number, or any exception from
                        // ContaDAL.Ler, ends up here and stops the rest of the read.
                        throw new Exception("MVDAL - Falha na leitura de parcela de nota \n" + ex.Message);
                    }

                    // Agente principal da nota.
                    try
                    {
                        Sql = "";
                        Sql += " select ";
                        // The columns give the commercial agent, salesperson, promoter,
                        // intermediary and a full delivery address, all taken from the invoice's
                        // MVClifor row.
                        Sql += " MVClifor.Clifor, ";
                        Sql += " MVClifor.Vendedor, ";
                        Sql += " MVClifor.Equipe, ";
                        // Promotor and Intermediador fall back to an empty string, so their codes
                        // are empty when the invoice has none.
                        Sql += " coalesce (MVClifor.Promotor, '') as Promotor,  ";
                        Sql += " coalesce (MVClifor.Intermediador, '') as Intermediador,  ";
                        Sql += " MVClifor.Logradouro, ";
                        Sql += " MVClifor.Numero, ";
                        Sql += " MVClifor.Complemento, ";
                        Sql += " MVClifor.Bairro, ";
                        Sql += " MVClifor.Cidade, ";
                        Sql += " MVClifor.CEP, ";
                        Sql += " MVClifor.Estado, ";
                        Sql += " MVClifor.Pais, ";
                        Sql += " MVClifor.PontoReferencia, ";
                        Sql += " MVClifor.Distrito, ";
                        Sql += " MVClifor.CodigoMunicipio, ";
                        Sql += " MVClifor.HorarioEntrega, ";
                        Sql += " MVClifor.Contato, ";
                        Sql += " MVClifor.Telefone, ";
                        Sql += " MVClifor.Rota ";
                        Sql += " from MVClifor ";
                        Sql += " where MVClifor.SeqNota = @Seq ";
                        Qry.CommandText = Sql;
                        Qry.Parameters.Clear();
                        Qry.Parameters.Add(new SqlParameter("@Seq", nota.Seq));

                        using (SqlDataReader DR = Qry.ExecuteReader())
                        {
                            // An invoice with no MVClifor row leaves nota.Agente, nota.Vendedor
                            // and nota.EnderecoEntrega as they were before the call.
                            while (DR.Read())
                            {
                                // Agente Comercial ( Vendedor, Compradro, Fornecedor )
                                CliFor c = new CliFor();
                                // The clifor code is not trimmed, either here or when copied to
                                // Agente.Codigo below, unlike most codes in this method.
                                c.Codigo = DR["Clifor"].ToString();
                                Persistencia.Cadastro.CliforDAL.Ler(c);
                                // The agent is rebuilt for every row, so with several MVClifor
                                // rows the last one wins. CliforDAL.Ler's return value is ignored.
                                nota.Agente = new Agente(c);

                                // Codigo do clifor eh os sequenciais da MV OeS
                                nota.Agente.Codigo = DR["Clifor"].ToString();
                                // The salesperson code is trimmed before VendedorDAL.Ler loads it.
                                nota.Vendedor.Codigo = DR["Vendedor"].ToString().Trim();
                                nota.CodPromotor = DR["Promotor"].ToString().Trim();
                                nota.CodIntermediador = DR["Intermediador"].ToString().Trim();
                                // VendedorDAL.Ler fills the name and type that the item block
                                // later copies to every item. Its return value is ignored, so a
                                // salesperson that fails to load leaves those fields as they were.
                                VendedorDAL.Ler(nota.Vendedor);

                                // Entrega
                                nota.EnderecoEntrega.Logradouro = DR["Logradouro"].ToString().Trim();
                                // int.Parse fails on an empty or non-numeric house number. The
                                // exception is wrapped by the catch below and stops the whole
                                // read.
                                nota.EnderecoEntrega.Numero = int.Parse(DR["Numero"].ToString().Trim());
                                nota.EnderecoEntrega.Complemento = DR["Complemento"].ToString().Trim();
                                nota.EnderecoEntrega.Bairro = DR["Bairro"].ToString().Trim();
                                nota.EnderecoEntrega.Cidade = DR["Cidade"].ToString().Trim();
                                nota.EnderecoEntrega.CEP = DR["CEP"].ToString().Trim();
                                nota.EnderecoEntrega.Estado = DR["Estado"].ToString().Trim();
                                nota.EnderecoEntrega.Pais = DR["Pais"].ToString().Trim();
                                nota.EnderecoEntrega.PontoReferencia = DR["PontoReferencia"].ToString().Trim();
                                nota.EnderecoEntrega.Distrito = DR["Distrito"].ToString().Trim();
                                nota.EnderecoEntrega.CodigoMunicipio = DR["CodigoMunicipio"].ToString().Trim();
                                nota.EnderecoEntrega.HorarioEntrega = DR["HorarioEntrega"].ToString().Trim();
                                nota.EnderecoEntrega.Contato = DR["Contato"].ToString().Trim();
                                nota.EnderecoEntrega.Telefone = DR["telefone"].ToString().Trim();
                                // Only the route Id is set here. Unlike the transfer block, this
                                // block does not load the route through RotaDAL.
                                nota.EnderecoEntrega.Rota.Id = DR["Rota"].ToString().Trim();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVDAL - Falha na leitura de agente de clifor \n" + ex.Message);
                    }

                    // Agente principal da nota ( Transf )
                    try
                    {
                        // Because this block runs after MVClifor, a transfer row replaces the
                        // clifor agent. The internal block that follows can in turn replace this
                        // one for SIN and EIN notes, so the last matching block decides
                        // nota.Agente.
                        Sql = "";
                        Sql += " select ";
                        Sql += "       MVTransferencias.Filial,    ";
                        Sql += "       MVTransferencias.Rota    ";
                        Sql += "  from MVTransferencias ";
                        Sql += " where MVTransferencias.SeqNota = @Seq ";
                        Qry.CommandText = Sql;
                        Qry.Parameters.Clear();
                        Qry.Parameters.Add(new SqlParameter("@Seq", nota.Seq));

                        using (SqlDataReader DR = Qry.ExecuteReader())
                        {
                            while (DR.Read())
                            {
                                // Agente Comercial-  Pode ser para filial
                                Filial c = new Filial();
                                // The branch code is trimmed and loaded with FilialDAL.Ler before
                                // it is wrapped as the agent. The return value of that call is
                                // ignored.
                                c.Codigo = DR["Filial"].ToString().Trim();
                                FilialDAL.Ler(c);

                                // This runs on the agent left by the MVClifor block, or on the one
                                // the caller passed in, before that agent is replaced on the next
                                // line.
                                nota.Agente.EnderecoEntrega.Rota.Id = DR["Rota"].ToString().Trim();

                                // A transfer row replaces the agent built from MVClifor with one
                                // built from the branch. The delivery address then becomes the
                                // branch's own address object, so later changes to
                                // nota.EnderecoEntrega also change nota.Agente.EnderecoEntrega.
                                nota.Agente = new Agente(c);
                                nota.EnderecoEntrega = nota.Agente.EnderecoEntrega;
                                // The route is set again on the shared address object, after it
                                // was taken from the new agent, and then loaded by RotaDAL.
                                nota.EnderecoEntrega.Rota.Id = DR["Rota"].ToString().Trim();
                                // After the swap above, the delivery fields read from MVClifor are
                                // no longer reachable through nota.EnderecoEntrega. RotaDAL.Ler
                                // fills the route on the shared branch address.
                                Persistencia.Comercial.RotaDAL.Ler(nota.EnderecoEntrega.Rota);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVDAL - Falha na leitura de agente de transferência \n" + ex.Message);
                    }

                    // Agente principal da nota - (Entrada e Saida Internas)
                    try
                    {
                        Sql = "";
                        Sql += " select ";
                        // CCusto has no coalesce. A null value becomes an empty string through
                        // ToString and is passed to CCustoDAL.Ler as it is.
                        Sql += " MVInternos.CCusto,    ";
                        // The coalesces turn missing links into 0 or an empty string, so the
                        // int.Parse calls below do not fail on null.
                        Sql += " coalesce (MVInternos.SeqMvCompra, 0) as SeqMVCompra,    ";
                        Sql += " coalesce (MVInternos.SeqFase, 0) as SeqFase,    ";
                        Sql += " coalesce (MVInternos.SeqMvProducao, 0) as SeqMVProducao,   ";
                        Sql += " coalesce (MVInternos.TipoProducao, '') as TipoProducao  ";
                        Sql += " from MVInternos ";
                        Sql += " where MVInternos.SeqNota = @Seq ";
                        Qry.CommandText = Sql;
                        Qry.Parameters.Clear();
                        Qry.Parameters.Add(new SqlParameter("@Seq", nota.Seq));

                        using (SqlDataReader DR = Qry.ExecuteReader())
                        {
                            while (DR.Read())
                            {
                                // Agente interno - Centro de custo
                                CCusto c = new CCusto();
                                // The cost-centre code is not trimmed before CCustoDAL.Ler is
                                // called.
                                c.Codigo = DR["CCusto"].ToString();
                                CCustoDAL.Ler(c);

                                // The cost centre becomes the agent only for internal notes (SIN,
                                // EIN). For any other Fato, the MVInternos row only fills the
                                // production and purchase links below.
                                if (nota.Fato.Equals("SIN") || nota.Fato.Equals("EIN")) nota.Agente = new Agente(c);
                                // The purchase, phase and production links are copied for any
                                // Fato. With several MVInternos rows, the last row's values are
                                // the ones kept.
                                nota.SeqMVCompra = int.Parse(DR["SeqMVCompra"].ToString());
                                nota.SeqFase = int.Parse(DR["SeqFase"].ToString());
                                nota.SeqMVProducao = int.Parse(DR["SeqMVProducao"].ToString());
                                // TipoProducao is kept untrimmed and falls back to an empty string
                                // through the query's coalesce.
                                nota.TipoProducao = DR["TipoProducao"].ToString();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVDAL - Falha na leitura de interno de nota \n" + ex.Message);
                    }

                    // Deduções
                    try
                    {
                        // After this clear, the list holds exactly the MVDeducoes rows of this
                        // Seq, in the order the server returns them.
                        nota.Deducoes.Clear();

                        Sql = "";
                        Sql += " select ";
                        Sql += " Tipo,    ";
                        Sql += " Valor,    ";
                        Sql += " Operacao,    ";
                        Sql += " case ";
                        // For deductions, 'N' means the amount does not subtract and '-' means it
                        // does. Any other code is shown as it is.
                        Sql += " when Operacao = 'N' then 'Não Subtrai' ";
                        Sql += " when Operacao = '-' then 'Subtrai' ";
                        Sql += " else Operacao ";
                        Sql += " end as OperacaoNome, ";
                        Sql += " Base,    ";
                        Sql += " Aliquota    ";
                        Sql += " from MVDeducoes ";
                        Sql += " where MVDeducoes.SeqNota = @Seq ";
                        Qry.CommandText = Sql;
                        Qry.Parameters.Clear();
                        Qry.Parameters.Add(new SqlParameter("@Seq", nota.Seq));

                        using (SqlDataReader Dr = Qry.ExecuteReader())
                        {
                            while (Dr.Read())
                            {
                                MVDeducao D = new MVDeducao();
                                D.Tipo = Dr["Tipo"].ToString().Trim();
                                // Each deduction keeps both the raw operation code and its name.
                                // Only the name comes from the CASE above.
                                D.Operacao = Dr["Operacao"].ToString().Trim();
                                D.OperacaoNome = Dr["OperacaoNome"].ToString().Trim();
                                // Valor, Base and Aliquota have no null fallback, so a null amount
                                // makes decimal.Parse fail the deduction block.
                                D.Valor = decimal.Parse(Dr["Valor"].ToString());
                                D.VrBase = decimal.Parse(Dr["Base"].ToString());
                                D.Aliquota = decimal.Parse(Dr["Aliquota"].ToString());
                                nota.Deducoes.Add(D);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVDAL - Falha na leitura de dedução de nota \n" + ex.Message);
                    }

                    // Referenciadas
                    try
                    {
                        // This is the only place the referenced list is cleared. A not-found
                        // return from the header block leaves it holding the Seqs from whatever
                        // was loaded into the object before.
                        nota.NotasReferenciadas.Clear();

                        Sql = "";
                        Sql += " select ";
                        Sql += " SeqNotaReferenciada    ";
                        Sql += " from MVReferenciadas ";
                        Sql += " where MVReferenciadas.SeqNota = @Seq ";
                        Qry.CommandText = Sql;
                        Qry.Parameters.Clear();
                        Qry.Parameters.Add(new SqlParameter("@Seq", nota.Seq));

                        using (SqlDataReader Dr = Qry.ExecuteReader())
                        {
                            while (Dr.Read())
                            {
                                // Each referenced note is stored only as its Seq. Nothing about
                                // those notes is loaded here.
                                int x = int.Parse(Dr["SeqNotaReferenciada"].ToString());
                                nota.NotasReferenciadas.Add(x);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVDAL - Falha na leitura de notas referenciadas \n" + ex.Message);
                    }

                    // Despesas
                    try
                    {
                        // The expense list is cleared again here, so it holds only the rows read
                        // below.
                        nota.Despesas.Clear();

                        Sql = "";
                        Sql += " select ";
                        Sql += " MVDespesas.Codigo,    ";
                        Sql += " MVDespesas.Valor,    ";
                        Sql += " MVDespesas.FlagDentroFora,    ";
                        Sql += " case ";
                        // 'N' means the expense is outside the invoice value and 'S' means inside.
                        // Any other flag is shown as it is.
                        Sql += " when MVDespesas.FlagDentroFora = 'N' then 'Fora' ";
                        Sql += " when MVDespesas.FlagDentroFora = 'S' then 'Dentro' ";
                        Sql += " else MVDespesas.FlagDentroFora ";
                        Sql += " end as FlagDentroForaNome, ";
                        Sql += " MVDespesas.Texto,    ";
                        // A null supplier becomes an empty string, and it is trimmed again when
                        // copied to CodFornecedor.
                        Sql += " coalesce(MVDespesas.Fornecedor, '') as Fornecedor, ";
                        Sql += " MVDespesas.FlagComercial,   ";
                        // Tipo comes from the Despesas catalogue rather than from MVDespesas,
                        // which is why the join on Codigo is needed.
                        Sql += " Despesas.Tipo   ";
                        Sql += " from MVDespesas ";
                        // The inner join drops any expense whose code has no row in Despesas.
                        Sql += " inner join Despesas on Despesas.Codigo = MVDespesas.Codigo ";
                        Sql += " where MVDespesas.SeqNota = @Seq ";
                        Qry.CommandText = Sql;
                        Qry.Parameters.Clear();
                        Qry.Parameters.Add(new SqlParameter("@Seq", nota.Seq));

                        using (SqlDataReader Dr = Qry.ExecuteReader())
                        {
                            while (Dr.Read())
                            {
                                MVDespesa D = new MVDespesa();
                                // The expense code and Texto are kept untrimmed, while the flags
                                // and the supplier code are trimmed.
                                D.Codigo = Dr["Codigo"].ToString();
                                D.Valor = decimal.Parse(Dr["Valor"].ToString());
                                D.FlagDentroFora = Dr["FlagDentroFora"].ToString().Trim();
                                D.FlagDentroForaNome = Dr["FlagDentroForaNome"].ToString().Trim();
                                D.Texto = Dr["Texto"].ToString();
                                D.CodFornecedor = Dr["Fornecedor"].ToString().Trim();
                                D.FlagComercial = Dr["FlagComercial"].ToString().Trim();
                                // Tipo is converted with the helper instead of ToString, which is
                                // the only column in this block read that way.
                                D.TipoDespesa = Modelo._Util.Util.ConverteParaString(Dr["Tipo"]);

                                nota.Despesas.Add(D);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVDAL - Falha na leitura de despesa de nota \n" + ex.Message);
                    }

                    // Itens
                    try
                    {
                        // Desconto is zeroed so that the item loop can rebuild it. If the item
                        // block fails partway, the caller's object is left holding the partial
                        // sum.
                        nota.Desconto = 0;
                        nota.Itens.Clear();
                        // The two correlated subqueries fetch the order number and the order
                        // line's Item for the item's PedidoItem. Coalesce turns a missing link
                        // into 0, so the parses below see "0". The left join keeps items whose
                        // salesperson has no Vendedores row.
                        Sql =
"select  \r\n" +
"  MVItens.Seq,  \r\n" +
"  MVItens.SeqNota,  \r\n" +
"  MVItens.Item,  \r\n" +
"  MVItens.Produto,  \r\n" +
"  MVItens.CodAlternativo,\r\n" +
"  MVItens.Nome,  \r\n" +
"  MVItens.Unidade,  \r\n" +
"  MVItens.Proporcao,  \r\n" +
"  MVItens.Quantidade, \r\n" +
"  MVItens.QuantidadeReal, \r\n" +
"  MVItens.PrecoUnit,  \r\n" +
"  MVItens.Valor,  \r\n" +
"  MVItens.Bonificacao,  \r\n" +
"  coalesce(MVItens.PedidoItem, 0) as PedidoItem, \r\n" +
"  coalesce((select PedidosItens.Pedido from PedidosItens where PedidosItens.Seq = MVItens.PedidoItem), 0) as Pedido, \r\n" +
"  coalesce((select PedidosItens.Item from PedidosItens where PedidosItens.Seq = MVItens.PedidoItem), 0) as PedidoItemItem, \r\n" +
"  MVItens.Peso,  \r\n" +
"  MVItens.Volume,  \r\n" +
"  MVItens.CFOP,  \r\n" +
"  MVItens.CCT,\r\n" +
"  MVItens.Destinacao,  \r\n" +
"  MVItens.Propriedade,  \r\n" +
"  MVItens.Desconto,  \r\n" +
"  MVItens.DescontoPartePerc,  \r\n" +
"  MVItens.DescontoParteValor,  \r\n" +
"  MVItens.CustoMedioAnterior,  \r\n" +
"  MVItens.CustoMedioAtual,  \r\n" +
"  MVItens.Custo,  \r\n" +
"  MVItens.CustoVenda,  \r\n" +
"  MVItens.Vendedor,  \r\n" +
"  coalesce(Vendedores.Nome, '') as VendedorNome,  \r\n" +
"  coalesce(Vendedores.Tipo, 'I') as VendedorTipo,  \r\n" +
"  MVItens.PrecoUnitTabela,  \r\n" +
"  MVItens.NomeExtra,  \r\n" +
"  MVItens.Texto,  \r\n" +
"  MVItens.CustoMedioImportado,  \r\n" +
"  MVItens.CustoUnitImp,  \r\n" +
"  MVItens.ImpostoPresumido,  \r\n" +
"  MVItens.Cest,  \r\n" +
"  MVItens.Qualidade  \r\n" +
"from MVItens \r\n" +
"     left join Vendedores \r\n" +
"       on Vendedores.Codigo = MVItens.Vendedor \r\n" +
"where SeqNota = @Seq   ";

                        Qry.CommandText = Sql;
                        Qry.Parameters.Clear();
                        Qry.Parameters.Add(new SqlParameter("@Seq", nota.Seq));

                        using (SqlDataReader Dr = Qry.ExecuteReader())
                        {
                            while (Dr.Read())
                            {
                                MVItem MvItem = new MVItem();
                                // Seq is trimmed before parsing. It is the key that taxes, lots,
                                // pieces and serials match against when they are attached below.
                                MvItem.Seq = int.Parse(Dr["Seq"].ToString().Trim());
                                MvItem.Item = int.Parse(Dr["Item"].ToString());
                                MvItem.CodSecundario = Dr["CodAlternativo"].ToString().Trim();
                                MvItem.Produto.Codigo = Dr["Produto"].ToString().Trim();
                                MvItem.Nome = Dr["Nome"].ToString().Trim();
                                MvItem.Unidade = Dr["Unidade"].ToString().Trim();
                                MvItem.Proporcao = decimal.Parse(Dr["Proporcao"].ToString());
                                MvItem.Quantidade = decimal.Parse(Dr["Quantidade"].ToString());
                                MvItem.QuantidadeReal = decimal.Parse(Dr["QuantidadeReal"].ToString());
                                MvItem.VrUnit = decimal.Parse(Dr["PrecoUnit"].ToString());
                                MvItem.Valor = decimal.Parse(Dr["Valor"].ToString());
                                MvItem.Bonificacao = Dr["Bonificacao"].ToString().Trim();
                                // SeqNota is taken from the invoice rather than from the column.
                                // The WHERE clause makes the two equal.
                                MvItem.SeqNota = nota.Seq;
                                // SeqPedido and SeqPedidoItem rely on the coalesces in the query,
                                // so an item with no order link gets 0 for both.
                                MvItem.SeqPedido = int.Parse(Dr["Pedido"].ToString().Trim());
                                MvItem.SeqPedidoItem = int.Parse(Dr["PedidoItem"].ToString().Trim());
                                // PedidoItemItem is the Item column of the linked order line, or 0
                                // when there is none. It is parsed as a decimal even though it
                                // comes from an item number.
                                MvItem.PedidoItemAtendido = decimal.Parse(Dr["PedidoItemItem"].ToString().Trim());
                                // Both weights come from the single Peso column, so an item's net
                                // and gross weight read here are always equal.
                                MvItem.PesoLiquido = decimal.Parse(Dr["Peso"].ToString());
                                MvItem.PesoBruto = decimal.Parse(Dr["Peso"].ToString());
                                MvItem.Volume = decimal.Parse(Dr["Volume"].ToString());
                                // The CFOP code is trimmed, so the StartsWith("3") test in the DI
                                // check sees the real first digit of the first item's CFOP.
                                MvItem.CFOP.Codigo = Dr["CFOP"].ToString().Trim();
                                MvItem.CCT.Id = Dr["CCT"].ToString().Trim();
                                MvItem.Destinacao = Dr["Destinacao"].ToString().Trim();
                                MvItem.Propriedade = Dr["Propriedade"].ToString().Trim();
                                // The item discount read here is also added to the invoice
                                // Desconto at the end of each pass through this loop.
                                MvItem.Desconto = decimal.Parse(Dr["Desconto"].ToString());
                                MvItem.DescontoParteValor = decimal.Parse(Dr["DescontoParteValor"].ToString());
                                MvItem.DescontoPartePerc = decimal.Parse(Dr["DescontoPartePerc"].ToString());
                                MvItem.CustoMedioAnterior = decimal.Parse(Dr["CustoMedioAnterior"].ToString());
                                MvItem.CustoMedioAtual = decimal.Parse(Dr["CustoMedioAtual"].ToString());
                                MvItem.Custo = decimal.Parse(Dr["Custo"].ToString());
                                MvItem.CustoVenda = decimal.Parse(Dr["CustoVenda"].ToString());
                                // Every item gets the invoice-level salesperson loaded from
                                // MVClifor, not the item's Vendedor column. This is why
                                // VendedorNome and VendedorTipo from the join are not used, and
                                // why this block has to run after the agent block.
                                MvItem.CodVendedor = nota.Vendedor.Codigo;
                                MvItem.NomeVendedor = nota.Vendedor.Nome;
                                MvItem.TipoVendedor = nota.Vendedor.Tipo;
                                MvItem.PrecoUnitTabela = decimal.Parse(Dr["PrecoUnitTabela"].ToString());
                                MvItem.NomeExtra = Dr["NomeExtra"].ToString().Trim();
                                MvItem.Texto = Dr["Texto"].ToString().Trim();
                                MvItem.CustoMedioImportado = decimal.Parse(Dr["CustoMedioImportado"].ToString());
                                MvItem.CustoUnitImp = decimal.Parse(Dr["CustoUnitImp"].ToString());
                                MvItem.ImpostoPresumido = decimal.Parse(Dr["ImpostoPresumido"].ToString());
                                MvItem.Cest = Dr["Cest"].ToString().Trim();
                                MvItem.Qualidade = decimal.Parse(Dr["Qualidade"].ToString());
                                // ProdutoDAL.Ler fills the product. GetTotaisValores at the end of
                                // Ler reads its Natureza to split goods from services, and
                                // GetTotaisTransp uses its PesoBruto, Peso and Volume.
                                ProdutoDAL.Ler(MvItem.Produto);
                                // These loads run for every item while the item reader is still
                                // open, so there are three extra calls per item. Their return
                                // values are ignored.
                                CFOPDAL.Ler(MvItem.CFOP);
                                CCTDAL.Ler(MvItem.CCT);

                                // The invoice discount is rebuilt as the sum of the item
                                // discounts. This overrides the header Desconto read earlier,
                                // which is why it was zeroed before the loop.
                                nota.Desconto = nota.Desconto + MvItem.Desconto;
                                // IdPedido is overwritten by each item, so it ends with the order
                                // of the last item read. When there are no items, it keeps the
                                // header's Pedido value.
                                nota.IdPedido = MvItem.SeqPedido;
                                // Items are added in the order the server returns them. The query
                                // has no ORDER BY, and the DI check later looks only at
                                // nota.Itens[0].
                                nota.Itens.Add(MvItem);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVDAL - Falha na leitura de item de nota \n" + ex.Message);
                    }

                    // Totais de imposto zera os valores
                    try
                    {
                        // The totals are reset to zero here because they are only ever added to or
                        // subtracted from below. Calling Ler again on the same object therefore
                        // rebuilds them instead of adding to the old figures.
                        nota.IPI = 0;
                        // FCP and Difal are reset and summed only in this block. GetTotaisValores
                        // at the end of Ler resets the other seven totals again and rebuilds them
                        // from every tax attached to an item, whatever its FlagSomaNota. Their
                        // final values therefore do not come from the sums below.
                        nota.ICMS = 0;
                        nota.ST = 0;
                        nota.ISS = 0;
                        nota.PIS = 0;
                        nota.COFINS = 0;
                        nota.II = 0;
                        nota.FCP = 0;
                        nota.Difal = 0;

                        // Imposto
                        Sql = "";
                        // SeqItem is the column that attaches each tax row to an item below; Seq
                        // identifies the tax row itself.
                        Sql += "  select Seq,    ";
                        Sql += "  SeqItem,    ";
                        Sql += "  Imposto,    ";
                        Sql += "  VrBase,    ";
                        Sql += "  Valor,    ";
                        Sql += "  Aliquota,    ";
                        Sql += "  PercRedBase,    ";
                        Sql += "  PercAgregado,    ";
                        Sql += "  DestacaNF,    ";
                        Sql += "  case    ";
                        Sql += "    when DestacaNF = 'N' then 'Não'    ";
                        Sql += "    when DestacaNF = 'S' then 'Sim'    ";
                        Sql += "  else DestacaNF    ";
                        Sql += "  end as DestacaNFNome,  ";
                        // FlagCredDeb is selected twice. The reader returns the first column with
                        // that name, and both copies hold the same value.
                        Sql += "  FlagCredDeb,    ";
                        Sql += "  FlagSomaNota,    ";
                        Sql += "  case    ";
                        Sql += "    when FlagSomaNota = 'N' then 'Não'    ";
                        Sql += "    when FlagSomaNota = '+' then '+ Nota'    ";
                        Sql += "    when FlagSomaNota = '-' then '- Nota'    ";
                        // '&' and '#' name item-level additions and subtractions. The totalling
                        // below reacts only to '+' and '-'.
                        Sql += "    when FlagSomaNota = '&' then '+ Item'    ";
                        Sql += "    when FlagSomaNota = '#' then '- Item'    ";
                        Sql += "  else ''    ";
                        Sql += "  end as FlagSomaNotaNome,  ";
                        Sql += "  FlagCredDeb,    ";
                        Sql += "  case    ";
                        Sql += "    when FlagCredDeb = 'N' then 'Neutro'    ";
                        Sql += "    when FlagCredDeb = 'C' then 'Crédito'    ";
                        Sql += "    when FlagCredDeb = 'D' then 'Débito'    ";
                        Sql += "  else ''    ";
                        Sql += "  end as FlagCredDebNome,  ";
                        Sql += "  FlagSomaRed, ";
                        Sql += "  VrRedBase, ";
                        Sql += "  VrAgregado, ";
                        Sql += "  VrRedImposto, ";
                        Sql += "  VrDesoneracao, ";
                        Sql += "  RegraFiscal,    ";
                        Sql += "  PercAproveitamento,    ";
                        Sql += "  Regra, ";
                        Sql += "  ModalidadeBC,    ";
                        Sql += "  OrigemFiscal,    ";
                        Sql += "  CST,    ";
                        Sql += "  STFlagDevido,    ";
                        Sql += "  FlagDifal,    ";
                        Sql += "  FlagFCP,    ";
                        Sql += "  CodEnquadramentoIPI,    ";
                        Sql += "  MotivoDesoneraICMS,    ";
                        Sql += "  VrStRetidoEntrada   ";
                        Sql += "  from MVImpostos ";
                        // Taxes, lots, pieces and serials are selected through the invoice's item
                        // Seqs, since those tables are keyed only by item.
                        Sql += "  where MVImpostos.SeqItem in (select Seq from MVItens where SeqNota = @Seq) ";
                        Qry.CommandText = Sql;
                        Qry.Parameters.Clear();
                        Qry.Parameters.Add(new SqlParameter("@Seq", nota.Seq));


                        using (SqlDataReader Dr = Qry.ExecuteReader())
                        {
                            while (Dr.Read())
                            {
                                MVImposto I = new MVImposto();
                                I.Seq = int.Parse(Dr["Seq"].ToString());
                                I.SeqItem = int.Parse(Dr["SeqItem"].ToString());
                                I.CodImposto = Dr["Imposto"].ToString().Trim();
                                I.VrBase = decimal.Parse(Dr["VrBase"].ToString());
                                I.Valor = decimal.Parse(Dr["Valor"].ToString());
                                I.Aliquota = decimal.Parse(Dr["Aliquota"].ToString());
                                // The reader matches PercRedbase to the PercRedBase column without
                                // regard to case.
                                I.PercReducao = decimal.Parse(Dr["PercRedbase"].ToString());
                                // The MVA percentage comes from the PercAgregado column, and its
                                // value counterpart VrAgregado is read further down.
                                I.MVA = decimal.Parse(Dr["PercAgregado"].ToString());
                                // DestacaNF is stored untrimmed, unlike the other flags of the tax
                                // row.
                                I.DestacaNF = Dr["DestacaNF"].ToString();
                                I.DestacaNFNome = Dr["DestacaNFNome"].ToString();
                                I.FlagSomaNota = Dr["FlagSomaNota"].ToString().Trim();
                                I.FlagSomaNotaNome = Dr["FlagSomaNotaNome"].ToString().Trim();
                                I.FlagCredDeb = Dr["FlagCredDeb"].ToString().Trim();
                                I.FlagCredDebNome = Dr["FlagCredDebNome"].ToString().Trim();
                                I.FlagSomaRed = Dr["FlagSomaRed"].ToString().Trim();
                                I.VrRedBase = decimal.Parse(Dr["VrRedBase"].ToString());
                                I.VrAgregado = decimal.Parse(Dr["VrAgregado"].ToString());
                                I.VrRedImposto = decimal.Parse(Dr["VrRedImposto"].ToString());
                                I.VrDesoneracao = decimal.Parse(Dr["VrDesoneracao"].ToString());
                                I.CodRegraFiscal = Dr["RegraFiscal"].ToString().Trim();
                                I.PercAproveitamento = decimal.Parse(Dr["PercAproveitamento"].ToString());
                                I.CodRegra = Dr["Regra"].ToString().Trim();
                                I.ModalidadeBC = Dr["ModalidadeBC"].ToString().Trim();
                                I.OrigemFiscal = Dr["OrigemFiscal"].ToString().Trim();
                                I.CodCST = Dr["CST"].ToString().Trim();
                                I.STFlagDevido = Dr["STFlagDevido"].ToString().Trim();
                                I.FlagDifal = Dr["FlagDifal"].ToString().Trim();
                                I.FlagFCP = Dr["FlagFCP"].ToString().Trim();
                                I.CodEnquadramentoIPI = Dr["CodEnquadramentoIPI"].ToString().Trim();
                                I.MotivoDesoneracao = Dr["MotivoDesoneraICMS"].ToString().Trim();

                                // Each tax row is attached by matching SeqItem against the item's
                                // Seq. This requires the items to be read before the taxes. A row
                                // whose item is not in nota.Itens is still counted in the invoice
                                // totals below.
                                for (int i = 0; i < nota.Itens.Count; i++)
                                {
                                    // A tax row is added to each item whose Seq equals its
                                    // SeqItem, and to none when no item matches.
                                    if (nota.Itens[i].Seq.Equals(I.SeqItem)) nota.Itens[i].Impostos.Add(I);
                                }

                                // Totaliza a Nota
                                if (I.FlagSomaNota == "+")
                                {
                                    // The codes are compared case-sensitively after trimming,
                                    // except FCP and DIFAL, which are upper-cased first. A row
                                    // stored as "icms" is attached to its item but never counted
                                    // in the totals.
                                    if (I.CodImposto.Trim() == "IPI") nota.IPI = nota.IPI + I.Valor;
                                    if (I.CodImposto.Trim() == "ICMS") nota.ICMS = nota.ICMS + I.Valor;
                                    // The substitution total nota.ST is fed by the code "ICMR",
                                    // not "ST".
                                    if (I.CodImposto.Trim() == "ICMR") nota.ST = nota.ST + I.Valor;
                                    if (I.CodImposto.Trim() == "ISS") nota.ISS = nota.ISS + I.Valor;
                                    if (I.CodImposto.Trim() == "PIS") nota.PIS = nota.PIS + I.Valor;
                                    if (I.CodImposto.Trim() == "COFINS") nota.COFINS = nota.COFINS + I.Valor;
                                    if (I.CodImposto.Trim() == "II") nota.II = nota.II + I.Valor;
                                    if (I.CodImposto.Trim().ToUpper() == "FCP") nota.FCP = nota.FCP + I.Valor;
                                    if (I.CodImposto.Trim().ToUpper() == "DIFAL") nota.Difal = nota.Difal + I.Valor;
                                }

                                // Only '+' adds and '-' subtracts. Rows flagged 'N', '&' or '#'
                                // are attached to their item but change none of the totals built
                                // in this block.
                                if (I.FlagSomaNota.Equals("-"))
                                {
                                    // A '-' row subtracts its value. For example, a '+' ICMS of
                                    // 18.00 and a '-' ICMS of 3.00 on the same invoice leave
                                    // nota.ICMS at 15.00 at this point.
                                    if (I.CodImposto.Trim() == "IPI") nota.IPI = nota.IPI - I.Valor;
                                    if (I.CodImposto.Trim() == "ICMS") nota.ICMS = nota.ICMS - I.Valor;
                                    if (I.CodImposto.Trim() == "ICMR") nota.ST = nota.ST - I.Valor;
                                    if (I.CodImposto.Trim() == "ISS") nota.ISS = nota.ISS - I.Valor;
                                    if (I.CodImposto.Trim() == "PIS") nota.PIS = nota.PIS - I.Valor;
                                    if (I.CodImposto.Trim() == "COFINS") nota.COFINS = nota.COFINS - I.Valor;
                                    if (I.CodImposto.Trim() == "II") nota.II = nota.II - I.Valor;
                                    if (I.CodImposto.Trim().ToUpper() == "FCP") nota.FCP = nota.FCP - I.Valor;
                                    if (I.CodImposto.Trim().ToUpper() == "DIFAL") nota.Difal = nota.Difal - I.Valor;
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVDAL - Falha na leitura de imposto de nota \n" + ex.Message);
                    }

                    // Lote
                    try
                    {
                        // The lots of every item are read in one query through the item Seq
                        // subquery, rather than with one query per item.
                        Sql = "";
                        Sql += "  select ";
                        Sql += "  MVLotes.SeqItem, ";
                        Sql += "  MVLotes.Lote, ";
                        Sql += "  MVLotes.Produto, ";
                        Sql += "  MVLotes.Quantidade, ";
                        Sql += "  MVLotes.VaiParaNFe   ";
                        Sql += "  from MVLotes ";
                        Sql += "  where MVLotes.SeqItem in (select Seq from MVItens where SeqNota = @Seq) ";
                        Qry.CommandText = Sql;
                        Qry.Parameters.Clear();
                        Qry.Parameters.Add(new SqlParameter("@Seq", nota.Seq));


                        using (SqlDataReader Dr = Qry.ExecuteReader())
                        {
                            while (Dr.Read())
                            {
                                MVLote L = new MVLote();
                                // SeqItem is parsed as an integer here, so the match below
                                // compares numbers.
                                L.SeqItem = int.Parse(Dr["SeqItem"].ToString());
                                // The Produto column is selected, but the lot is tied to its item
                                // only through SeqItem.
                                L.CodLote = Dr["Lote"].ToString().Trim();
                                L.Quantidade = decimal.Parse(Dr["Quantidade"].ToString());
                                // VaiParaNFe is kept as the trimmed raw flag, with no name column.
                                L.VaiParaNFe = Dr["VaiParaNFe"].ToString().Trim();

                                for (int i = 0; i < nota.Itens.Count; i++)
                                {
                                    // A lot whose SeqItem matches no loaded item is read and then
                                    // dropped.
                                    if (nota.Itens[i].Seq == L.SeqItem) nota.Itens[i].Lotes.Add(L);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVDAL - Falha na leitura de lote de nota \n" + ex.Message);
                    }

                    // Peças
                    try
                    {
                        // Pieces are selected through the same item Seq subquery as taxes and
                        // lots.
                        Sql = "";
                        Sql += "  select ";
                        Sql += "  MVPecas.SeqItem,    ";
                        Sql += "  MVPecas.Medida1,    ";
                        Sql += "  MVPecas.Medida2,    ";
                        Sql += "  MVPecas.Medida3,    ";
                        Sql += "  MVPecas.Quantidade  ";
                        Sql += "  from MVPecas ";
                        Sql += "  where MVPecas.SeqItem in (select Seq from MVItens where SeqNota = @Seq) ";
                        Qry.CommandText = Sql;
                        Qry.Parameters.Clear();
                        Qry.Parameters.Add(new SqlParameter("@Seq", nota.Seq));

                        using (SqlDataReader Dr = Qry.ExecuteReader())
                        {
                            while (Dr.Read())
                            {
                                MVPeca P = new MVPeca();
                                P.SeqItem = Dr["SeqItem"].ToString().Trim();
                                // The three measures and the quantity have no null fallback, so a
                                // null measure fails the piece block.
                                P.Medida1 = decimal.Parse(Dr["Medida1"].ToString());
                                P.Medida2 = decimal.Parse(Dr["Medida2"].ToString());
                                P.Medida3 = decimal.Parse(Dr["Medida3"].ToString());
                                P.Quantidade = decimal.Parse(Dr["Quantidade"].ToString());

                                for (int i = 0; i < nota.Itens.Count; i++)
                                {
                                    // Pieces and serials match items by comparing Seq as text,
                                    // because the SeqItem here is held as a trimmed string. Lots
                                    // and taxes compare it as an integer.
                                    if (nota.Itens[i].Seq.ToString() == P.SeqItem) nota.Itens[i].Pecas.Add(P);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVDAL - Falha na leitura de peça de nota \n" + ex.Message);
                    }

                    // Series
                    try
                    {
                        // Serials are read through the item Seq subquery and held as plain
                        // strings.
                        Sql = "";
                        Sql += "  select \r\n" +
"   MVSeries.SeqItem, \r\n" +
"   MVSeries.Serie  \r\n" +
" from MVSeries \r\n" +
"where MVSeries.SeqItem in (select Seq from MVItens where SeqNota = @Seq)";

                        Qry.CommandText = Sql;
                        Qry.Parameters.Clear();
                        Qry.Parameters.Add(new SqlParameter("@Seq", nota.Seq));

                        using (SqlDataReader Dr = Qry.ExecuteReader())
                        {
                            while (Dr.Read())
                            {
                                string SeqItem = Dr["SeqItem"].ToString().Trim();
                                string Serie = Dr["Serie"].ToString().Trim();

                                for (int i = 0; i < nota.Itens.Count; i++)
                                {
                                    // One item can receive many serials, one per MVSeries row,
                                    // appended in the order the server returns them.
                                    if (nota.Itens[i].Seq.ToString() == SeqItem) nota.Itens[i].Series.Add(Serie);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // This message and the next two also append Erro after the "\nn"
                        // separator. At this point Erro holds the text returned by CPGDAL.Ler.
                        throw new Exception("MVDAL Falha na leitura de série de nota \n" + ex.Message + "\nn" + Erro);
                    }

                    // Servico
                    try
                    {
                        Sql = "";
                        Sql += "  select \r\n" +
                            "   IdNota, \r\n" +
                            "   Serie,\r\n" +
                            "   NumeroRPS,\r\n" +
                            "   MunicipioPrestacaoServico,\r\n" +
                            "   Descricao,\r\n" +
                            "   CodServicoMunicipal,\r\n" +
                            "   CodServicoNacional,\r\n" +
                            "   RegimeTributario,\r\n" +
                            "   NaturezaOperacao,\r\n" +
                            "   IncentivadorCultural,\r\n" +
                            "   Status,\r\n" +   
                            "   CNAE\r\n" +
                            " from MVServicos \r\n" +
                            "where IdNota = @IdNota";

                        Qry.CommandText = Sql;
                        Qry.Parameters.Clear();
                        // MVServicos is keyed by IdNota, which holds the invoice Seq.
                        Qry.Parameters.Add(new SqlParameter("@IdNota", nota.Seq));

                        using (SqlDataReader Dr = Qry.ExecuteReader())
                        {
                            while (Dr.Read())
                            {
                                // A new service object is made for each row, so the last
                                // MVServicos row wins. When there are no rows, whatever
                                // nota.Servico held before is kept.
                                nota.Servico = new();

                                nota.Servico.IdNota = int.Parse(Dr["IdNota"].ToString());
                                nota.Servico.SerieRPS = Dr["Serie"].ToString().Trim();
                                // NumeroRPS and IdNota are parsed as integers with no fallback, so
                                // a null RPS number fails the service block.
                                nota.Servico.NumeroRPS = int.Parse(Dr["NumeroRPS"].ToString());
                                nota.Servico.MunicipioPrestacaoServico = Dr["MunicipioPrestacaoServico"].ToString().Trim();
                                nota.Servico.Descricao = Dr["Descricao"].ToString().Trim();
                                nota.Servico.CodServicoMunicipal = Dr["CodServicoMunicipal"].ToString().Trim();
                                nota.Servico.CodServicoNacional = Dr["CodServicoNacional"].ToString().Trim();
                                nota.Servico.RegimeTributario = Dr["RegimeTributario"].ToString().Trim();
                                nota.Servico.NaturezaOperacao = Dr["NaturezaOperacao"].ToString().Trim();
                                nota.Servico.IncentivadorCultural = Dr["IncentivadorCultural"].ToString().Trim();
                                nota.Servico.Status = Dr["Status"].ToString().Trim();
                                nota.Servico.CNAE = Dr["CNAE"].ToString().Trim();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVDAL Falha na leitura de serviço de nota \n" + ex.Message + "\nn" + Erro);
                    }


                    // Transportadora
                    try
                    {
                        // Nothing on nota.Transportadora is reset first, so an invoice with no
                        // carrier row keeps whatever the object already held.
                        Sql = "";
                        // "top 1" ensures that at most one carrier row fills the invoice's single
                        // carrier.
                        Sql += "  select top 1 ";
                        Sql += "  MVTransportadoras.Codigo, ";
                        Sql += "  MVTransportadoras.Nome, ";
                        Sql += "  MVTransportadoras.Placa, ";
                        Sql += "  MVTransportadoras.Endereco, ";
                        Sql += "  MVTransportadoras.Municipio, ";
                        Sql += "  MVTransportadoras.Estado, ";
                        Sql += "  MVTransportadoras.Pais, ";
                        Sql += "  MVTransportadoras.Via, ";
                        Sql += "  MVTransportadoras.Tipo, ";
                        Sql += "  MVTransportadoras.PesoLiquido, ";
                        Sql += "  MVTransportadoras.PesoBruto, ";
                        Sql += "  MVTransportadoras.Cubagem, ";
                        Sql += "  MVTransportadoras.Conhecimento, ";
                        Sql += "  MVTransportadoras.CNPJ, ";
                        Sql += "  MVTransportadoras.Inscricao, ";
                        Sql += "  MVTransportadoras.Volumes, ";
                        Sql += "  MVTransportadoras.DataPrevEntrega, ";
                        Sql += "  MVTransportadoras.MarcaVolume, ";
                        Sql += "  MVTransportadoras.EspecieVolume, ";
                        Sql += "  MVTransportadoras.NumeracaoVolume ";
                        Sql += "  from MVTransportadoras ";
                        Sql += "  where MVTransportadoras.SeqNota = @Seq ";
                        Qry.CommandText = Sql;
                        Qry.Parameters.Clear();
                        Qry.Parameters.Add(new SqlParameter("@Seq", nota.Seq));

                        using (SqlDataReader Dr = Qry.ExecuteReader())
                        {
                            while (Dr.Read())
                            {
                                nota.Transportadora.Codigo = Dr["Codigo"].ToString().Trim();
                                nota.Transportadora.Nome = Dr["Nome"].ToString().Trim();
                                nota.Transportadora.Placa = Dr["Placa"].ToString().Trim();
                                // The carrier's address is kept in Variante. Only street, city,
                                // state and country are filled from this table.
                                nota.Transportadora.Variante.Logradouro = Dr["Endereco"].ToString().Trim();
                                nota.Transportadora.Variante.Cidade = Dr["Municipio"].ToString().Trim();
                                nota.Transportadora.Variante.Estado = Dr["Estado"].ToString().Trim();
                                nota.Transportadora.Variante.Pais = Dr["Pais"].ToString().Trim();
                                nota.Transportadora.Via = Dr["Via"].ToString().Trim();
                                nota.Transportadora.TipoFrete = Dr["Tipo"].ToString().Trim();
                                // Weights and cubage are taken as stored. GetTotaisTransp can
                                // rebuild them from the items, but Ler does not call it.
                                nota.Transportadora.PesoLiquido = decimal.Parse(Dr["PesoLiquido"].ToString());
                                nota.Transportadora.PesoBruto = decimal.Parse(Dr["PesoBruto"].ToString());
                                nota.Transportadora.Cubagem = decimal.Parse(Dr["Cubagem"].ToString());
                                nota.Transportadora.Conhecimento = Dr["Conhecimento"].ToString().Trim();
                                nota.Transportadora.CNPJ = Dr["CNPJ"].ToString().Trim();
                                nota.Transportadora.InscEst = Dr["Inscricao"].ToString().Trim();
                                // Volumes is parsed as an integer, so a null or fractional value
                                // fails the carrier block.
                                nota.Transportadora.Volumes = int.Parse(Dr["Volumes"].ToString());
                                // DataPrevEntrega has no null fallback in the query, so a null
                                // date makes the carrier read fail.
                                nota.Transportadora.DataPrevEntrega = DateTime.Parse(Dr["DataPrevEntrega"].ToString());
                                nota.Transportadora.MarcaVolume = Dr["MarcaVolume"].ToString().Trim();
                                nota.Transportadora.EspecieVolume = Dr["EspecieVolume"].ToString().Trim();
                                nota.Transportadora.NumeracaoVolume = Dr["NumeracaoVolume"].ToString().Trim();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVDAL Falha na leitura de transportadora de nota \n" + ex.Message + "\nn" + Erro);
                    }

                    // DI - Só para CFOP's de importação
                    if (nota.Itens.Count > 0)
                    {
                        // The import declaration and its additions are read only for invoices with
                        // FlagEmissao "P" whose first item has a CFOP starting with "3". Only the
                        // first item is checked, and an invoice with no items never gets here.
                        if (nota.FlagEmissao == "P" && nota.Itens[0].CFOP.Codigo.StartsWith("3"))
                        {
                            try
                            {
                                // The DI fields are overwritten only when MVDI returns a row.
                                // Otherwise nota.DI keeps what it held before the call, including
                                // its NumeroDI.
                                Sql = "";
                                Sql += " select ";
                                Sql += " MVDI.SeqNota,  ";
                                Sql += " MVDI.NumeroDI,";
                                Sql += " MVDI.TipoDI,";
                                Sql += " MVDI.DataDI,";
                                Sql += " MVDI.LocalDesembaraco,";
                                Sql += " MVDI.UFDesembaraco,";
                                Sql += " MVDI.DataDesembaracao,";
                                Sql += " MVDI.CodigoExportador,";
                                Sql += " MVDI.ValorServico,";
                                Sql += " MVDI.ValorBasePIS,";
                                Sql += " MVDI.ValorPIS,";
                                Sql += " MVDI.DataPagPIS,";
                                Sql += " MVDI.ValorBaseCOFINS,";
                                Sql += " MVDI.ValorCOFINS,";
                                Sql += " MVDI.DataPagCOFINS,";
                                Sql += " MVDI.LocalExecucaoServico,";
                                Sql += " MVDI.Drawback,";
                                Sql += " MVDI.Carimbo,";
                                Sql += " MVDI.RegimeEspecial,";
                                Sql += " MVDI.ViaTransp,";
                                Sql += " MVDI.ValorAFRMM,";
                                Sql += " MVDI.FormaIntermediacao,";
                                Sql += " MVDI.CNPJAdquirente,";
                                Sql += " MVDI.UFAdquirente ";
                                Sql += " FROM MVDI ";
                                Sql += "where SeqNota = @Seq ";

                                Qry.CommandText = Sql;
                                Qry.Parameters.Clear();
                                Qry.Parameters.Add(new SqlParameter("@Seq", nota.Seq));


                                using (SqlDataReader Dr = Qry.ExecuteReader())
                                {
                                    while (Dr.Read())
                                    {
                                        // When MVDI has several rows for the invoice, each row
                                        // overwrites the previous one, so the last row read wins.
                                        // The additions are appended to nota.DI.Adicoes and the
                                        // list is never cleared here.
                                        nota.DI.NumeroDI = long.Parse(Dr["NumeroDI"].ToString().Trim());
                                        nota.DI.TipoDI = Dr["TipoDI"].ToString().Trim();
                                        // The DI dates have no null fallback in the query, so a
                                        // null DataDI, DataDesembaracao or payment date fails the
                                        // DI block.
                                        nota.DI.DataDI = DateTime.Parse(Dr["DataDI"].ToString().Trim());
                                        nota.DI.LocalDesembaraco = Dr["LocalDesembaraco"].ToString().Trim();
                                        nota.DI.UfDesembaraco = Dr["UFDesembaraco"].ToString().Trim();
                                        nota.DI.DataDesembaraco = DateTime.Parse(Dr["DataDesembaracao"].ToString().Trim());
                                        nota.DI.CodigoExportador = Dr["CodigoExportador"].ToString().Trim();
                                        nota.DI.ValorServico = decimal.Parse(Dr["ValorServico"].ToString().Trim());
                                        nota.DI.ValorBasePis = decimal.Parse(Dr["ValorBasePIS"].ToString().Trim());
                                        nota.DI.ValorPis = decimal.Parse(Dr["ValorPIS"].ToString().Trim());
                                        nota.DI.DataPagPis = DateTime.Parse(Dr["DataPagPIS"].ToString().Trim());
                                        nota.DI.ValorBaseCofins = decimal.Parse(Dr["ValorBaseCOFINS"].ToString().Trim());
                                        nota.DI.ValorCofins = decimal.Parse(Dr["ValorCOFINS"].ToString().Trim());
                                        nota.DI.DataPagCofins = DateTime.Parse(Dr["DataPagCOFINS"].ToString().Trim());
                                        nota.DI.LocalExecucaoServico = Dr["LocalExecucaoServico"].ToString().Trim();
                                        nota.DI.DrawBack = Dr["Drawback"].ToString().Trim();
                                        nota.DI.Carimbo = Dr["Carimbo"].ToString().Trim();
                                        nota.DI.RegimeEspecial = Dr["RegimeEspecial"].ToString().Trim();
                                        nota.DI.ViaTransp = Dr["ViaTransp"].ToString().Trim();
                                        // ValorAFRMM is parsed as a decimal, like the PIS and
                                        // COFINS amounts, with no null fallback.
                                        nota.DI.ValorAFRMM = decimal.Parse(Dr["ValorAFRMM"].ToString().Trim());
                                        nota.DI.FormaIntermediacao = Dr["FormaIntermediacao"].ToString().Trim();
                                        nota.DI.CnpjAdquirente = Dr["CNPJAdquirente"].ToString().Trim();
                                        nota.DI.UfAdquirente = Dr["UfAdquirente"].ToString().Trim();
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                throw new Exception("MVDAL - Falha na leitura DI \n" + ex.Message);
                            }

                            try
                            {
                                // Additions are selected by both the invoice Seq and the DI
                                // number, so only those belonging to the DI read above are
                                // returned.
                                Sql = "";
                                Sql += " select ";
                                Sql += " MVDIAdicao.SeqNota,  ";
                                Sql += " MVDIAdicao.NumeroDI,";
                                Sql += " MVDIAdicao.NumeroAdicao,";
                                Sql += " MVDIAdicao.Item,";
                                Sql += " MVDIAdicao.CodigoFabricante,";
                                Sql += " MVDIAdicao.ValorDesconto";
                                Sql += " FROM MVDIAdicao ";
                                Sql += "where MVDIAdicao.SeqNota = @Seq ";
                                // This filters by the NumeroDI set by the loop above. If MVDI had
                                // no row for this invoice, the number is whatever nota.DI already
                                // held when Ler was called.
                                Sql += "and MVDIAdicao.NumeroDI = @NumeroDI ";

                                Qry.CommandText = Sql;
                                Qry.Parameters.Clear();
                                Qry.Parameters.Add(new SqlParameter("@Seq", nota.Seq));
                                // NumeroDI is sent as the long value parsed above. It must match
                                // the stored number exactly for any addition to be found.
                                Qry.Parameters.Add(new SqlParameter("@NumeroDI", nota.DI.NumeroDI));

                                using (SqlDataReader Dr = Qry.ExecuteReader())
                                {
                                    while (Dr.Read())
                                    {
                                        // Each addition stores its number, item, manufacturer code
                                        // and discount. The invoice Seq and DI number it was
                                        // selected by are not kept on it.
                                        MVDIAdicao L = new MVDIAdicao();

                                        L.NumeroAdicao = int.Parse(Dr["NumeroAdicao"].ToString().Trim());
                                        L.Item = int.Parse(Dr["Item"].ToString().Trim());
                                        L.CodFabricante = Dr["CodigoFabricante"].ToString().Trim();
                                        L.ValorDesconto = decimal.Parse(Dr["ValorDesconto"].ToString().Trim());

                                        nota.DI.Adicoes.Add(L);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                throw new Exception("MVDAL - Falha na leitura de Adição da DI \n" + ex.Message);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A return from inside the header block skips this catch. Only exceptions are
                    // wrapped here.
                    throw new Exception("MVDAL - Falha na leitura de nota. \n" + ex.Message);
                }

                // The totals are computed only after every part above has loaded, because they
                // need the items, taxes and expenses already attached to the invoice.
                GetTotaisValores(nota);

                // Reaching this line means every block loaded and the totals were rebuilt. The
                // returned text is the value CPGDAL.Ler left in Erro.
                return Erro;
            }
        }
    }
}
