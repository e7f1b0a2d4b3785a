/*
 * Keeps a product's third-party balances in sync with a fiscal note, deletes a product together
 * with its dependent rows, and validates a product field by field. AtualizarTerceiros runs on a
 * SqlCommand supplied by the caller, so every read, insert and update it makes joins whatever
 * transaction that command carries. Excluir opens its own connection and transaction, removes
 * child rows before the Produtos row, commits, and only then writes the log. Consistir calls the
 * single-field Consistir* checks and joins their messages; an empty result means the product
 * passed. Consistir also rewrites the caller's PRC alternative codes while it validates.
 */
using System;
using Microsoft.Data.SqlClient;
using Persistencia.Base;
using Persistencia.Cofiguracao;
using Modelo.Cadastro;
using Modelo;
using Modelo._Util;



namespace Persistencia.Cadastro
{
    public partial class ProdutoDAL : PersistenciaBase<Produto>
    {
        /// <summary>
        /// For each item it loads or creates the ProdutoTerceiro row keyed by item.CodSecundario
        /// and the note's agent, adjusts its balances and saves it with Alterar. An output note
        /// ("SAI") lowers Saldo and an entry note ("ENT") raises it. A CANC or EXCL Crud negates
        /// the quantity so the same path reverses an earlier posting. The return value is the text
        /// of the last Ler or Alterar assigned to msg.
        /// </summary>
        public static string AtualizarTerceiros(MV mv, SqlCommand command)
        {
            String msg = "";
            // A TipoNota of "S" skips all balance work and returns an empty string at once.
            if (mv.TipoNota == "S")
            {
                return "";
            }
            
            try
            {
                // The output and entry blocks test Fato separately, so a note whose Fato is
                // neither "SAI" nor "ENT" changes nothing and returns "".
                if (mv.Fato == "SAI")
                {
                    foreach (MVItem item in mv.Itens)
                    {
                        // On output, only items whose Propriedade is "T" or "C" touch
                        // ProdutoTerceiros at all; other items are skipped entirely.
                        if (item.Propriedade == "T" || item.Propriedade == "C")
                        {
                            decimal mult = item.QuantidadeReal;
                            if (mv.Crud == "CANC" || mv.Crud == "EXCL")
                            {
                                mult = decimal.Negate(mult);
                            }
                            ProdutoTerceiro obj = new ProdutoTerceiro();
                            obj.CodProduto = item.CodSecundario;
                            obj.CodClifor = mv.Agente.Codigo;

                            // A non-empty message from Ler is treated as "no row yet". The row is
                            // then created from the item's name, proportion, unit and external
                            // code, so the balance updates below always have a row to save.
                            msg = ProdutoTerceiroDAL.Ler(obj, command);
                            if (msg != "")
                            {
                                obj.Nome = item.Nome;
                                obj.Proporcao = item.Proporcao;
                                obj.Unidade = item.Unidade;
                                obj.CodProdutoTerceiro = item.CodExternoProduto;
                                ProdutoTerceiroDAL.Incluir(obj, command);
                            }
                            if (item.Produto.Estocavel == "S" && item.Produto.Natureza == "M")
                            {
                                if (obj.Saldo >= 0)
                                {
                                    if (mult < 0)
                                    {
                                        obj.SaldoProprio -= item.QuantidadeReal;
                                    }
                                    else
                                    {
                                        obj.SaldoProprio += item.QuantidadeReal;
                                    }
                                }
                                else
                                {
                                    if (mult < 0)
                                    {
                                        obj.SaldoTerceiro -= item.QuantidadeReal;
                                    }
                                    else
                                    {
                                        obj.SaldoTerceiro += item.QuantidadeReal;
                                    }
                                }
                            }
                            // Consignment ("C") items also carry the signed quantity in
                            // SaldoConsignado, in the same direction as Saldo.
                            if (item.Propriedade == "C")
                            {
                                obj.SaldoConsignado -= mult;
                            }
                            obj.Saldo -= mult;
                            // A non-empty external code on the item replaces the stored
                            // CodProdutoTerceiro before saving. An empty one keeps what Ler
                            // loaded.
                            if (item.CodExternoProduto != "")
                            {
                                obj.CodProdutoTerceiro = item.CodExternoProduto;
                            }
                            // msg is overwritten for every item, so only the last item's Alterar
                            // result reaches the caller.
                            msg = ProdutoTerceiroDAL.Alterar(obj, command);
                        }
                    }
                }

            }
            catch (Exception except)
            {
                // Only the inner exception's message text goes into the new exception; the
                // original is not attached as InnerException.
                throw new Exception("ProdutoDAL - Falha na atualização de saldos de clientes a partir da nota. \n" + except.Message);
            }
                        
            try
            {
                // On entry, every item gets a ProdutoTerceiro row and has its external code
                // brought up to date, whatever its Propriedade. Only "T" and "C" items then change
                // balances.
                if (mv.Fato == "ENT")
                {
                    foreach (MVItem item in mv.Itens)
                    {
                        ProdutoTerceiro obj = new ProdutoTerceiro();
                        obj.CodProduto = item.CodSecundario;
                        obj.CodClifor = mv.Agente.Codigo;

                        msg = ProdutoTerceiroDAL.Ler(obj, command);
                        if (msg != "")
                        {
                            obj.Nome = item.Nome;
                            obj.Proporcao = item.Proporcao;
                            obj.Unidade = item.Unidade;
                            obj.CodProdutoTerceiro = item.CodExternoProduto;
                             
                            ProdutoTerceiroDAL.Incluir(obj, command);
                        }
                        // The item's external code is written at once when it is non-empty and
                        // differs from the stored one. The result of this Alterar is not kept in
                        // msg.
                        if (item.CodExternoProduto != obj.CodProdutoTerceiro && item.CodExternoProduto != "")
                        {
                            obj.CodProdutoTerceiro = item.CodExternoProduto;
                            ProdutoTerceiroDAL.Alterar(obj, command);
                        }

                        // From here on, entry mirrors the output block, with Saldo and
                        // SaldoConsignado raised by mult instead of lowered.
                        if (item.Propriedade == "T" || item.Propriedade == "C")
                        {
                            decimal mult = item.QuantidadeReal;
                            if (mv.Crud == "CANC" || mv.Crud == "EXCL")
                            {
                                mult = decimal.Negate(mult);
                            }
                            // As in the "SAI" block above, both Estocavel "S" and Natureza "M" are
                            // needed to move SaldoProprio or SaldoTerceiro.
                            if (item.Produto.Estocavel == "S" && item.Produto.Natureza == "M")
                            {
                                if (obj.Saldo >= 0)
                                {
                                    if (mult < 0)
                                    {
                                        obj.SaldoProprio -= item.QuantidadeReal;
                                    }
                                    else
                                    {
                                        obj.SaldoProprio += item.QuantidadeReal;
                                    }
                                }
                                else
                                {
                                    if (mult < 0)
                                    {
                                        obj.SaldoTerceiro -= item.QuantidadeReal;
                                    }
                                    else
                                    {
                                        obj.SaldoTerceiro += item.QuantidadeReal;
                                    }
                                }
                            }
                            // Example: an EXCL of an entry of 4 consigned units gives mult -4, so
                            // SaldoConsignado and Saldo both drop by 4.
                            if (item.Propriedade == "C")
                            {
                                obj.SaldoConsignado += mult;
                            }
                            obj.Saldo += mult;
                            if (item.CodExternoProduto != "")
                            {
                                obj.CodProdutoTerceiro = item.CodExternoProduto;
                            }
                            msg = ProdutoTerceiroDAL.Alterar(obj, command);
                        }
                    }
                }
            }
            catch (Exception except)
            {
                throw new Exception("ProdutoDAL - Falha na atualização de saldos de fornecedores a partir da nota. \n" + except.Message);
            }
            // The message can come from either block. When both ran, the entry block's last Ler or
            // Alterar wins.
            return msg;
        }

        /// <summary>
        /// The product must exist before a connection is opened; otherwise an exception is thrown
        /// and nothing is touched. All deletes, including the image removal, share one command and
        /// one transaction. A failure before Commit leaves the transaction uncommitted, and
        /// disposing it rolls the work back. The failure is logged as "FALHA" and then rethrown,
        /// wrapped with the original message.
        /// </summary>
        public static String Excluir(Produto produto)
        {
            String msg = "";
            if (!Existe(produto.Codigo))
            {
                throw new Exception("Não existe o produto.");
            }
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.Transaction = trans;
                        try
                        {
                            // Child tables are emptied before the Produtos row, which is deleted
                            // last. Each statement clears and re-adds @Codigo because the reused
                            // command keeps its parameter collection between executions.
                            command.CommandText = " delete from ProdutosFiliais where Produto = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", produto.Codigo));
                            command.ExecuteNonQuery();

                            command.Parameters.Clear();
                            command.CommandText = " delete from ProdutosComposicoes where Produto = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", produto.Codigo));
                            command.ExecuteNonQuery();

                            command.Parameters.Clear();
                            command.CommandText = " delete from ProdutosTerceiros where CodProduto = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", produto.Codigo));
                            command.ExecuteNonQuery();

                            command.Parameters.Clear();
                            command.CommandText = " delete from ProdutosCodigos where CodigoPrincipal = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", produto.Codigo));
                            command.ExecuteNonQuery();

                            command.Parameters.Clear();
                            command.CommandText = " delete from ProdutosCCustos where Produto = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", produto.Codigo));
                            command.ExecuteNonQuery();

                            // ProdutoImagemDAL.Remover receives the same command, so its work sits
                            // inside this transaction. The Clear on the next statement discards
                            // any parameters it left behind.
                            ProdutoImagemDAL.Remover(produto.Codigo, command);

                            command.CommandText = " delete from Produtos where Codigo = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", produto.Codigo));
                            command.ExecuteNonQuery();

                            trans.Commit();

                            // The log entry is written only after Commit succeeds, with the code
                            // and name trimmed. The failure log below records the code untrimmed.
                            LoggDAL.Incluir("Produto", produto.Codigo.Trim(), "EXCL", produto.Nome.Trim());
                        }
                        catch (Exception except)
                        {
                            LoggDAL.Incluir("Produto", produto.Codigo, "FALHA", "Falha na exclusão: " + except.Message);
                            throw new Exception("ProdutoDAL - Falha na exclusão de produto. \n" + except.Message);
                        }
                        // On success the returned message is always empty; all failures surface as
                        // exceptions.
                        return msg;
                    }
                }
            }
        }
        /// <summary>
        /// Each Consistir* check returns "" when valid, or a message that usually ends in a
        /// newline, so the joined msg lists every problem found rather than stopping at the first.
        /// Numeric and date fields are passed as their ToString() text. Any exception, such as one
        /// from a lookup DAL or a null member, is logged as "FALHA" and rethrown wrapped.
        /// </summary>
        public static String Consistir(Produto produto)
        {
            var msg = "";
            try
            {
                msg += ConsistirCodigo(produto.Codigo);
                msg += ConsistirNome(produto.Nome);
                msg += ConsistirNomeExtra(produto.NomeExtra);
                msg += ConsistirUnidade(produto.Unidade);
                msg += ConsistirCusto(produto.Custo.ToString());
                msg += ConsistirUltPrecoEntrada(produto.UltPrecoEntrada.ToString());
                msg += ConsistirCustoVenda(produto.CustoVenda.ToString());
                msg += ConsistirXCustoVenda(produto.XCustoVenda.ToString());
                msg += ConsistirCustoMedio(produto.CustoMedio.ToString());
                msg += ConsistirSaldo(produto.Saldo.ToString());
                msg += ConsistirFornecedor(produto.CodFornecedor);
                msg += ConsistirMarca(produto.CodMarca);
                msg += ConsistirSaldoTransito(produto.SaldoTransito.ToString());
                msg += ConsistirPrazoEntrega(produto.PrazoEntrega.ToString());
                msg += ConsistirPeso(produto.Peso.ToString());
                msg += ConsistirVolume(produto.Volume.ToString());
                msg += ConsistirPrecoVenda1(produto.PrecoVenda1.ToString());
                msg += ConsistirPrecoVenda2(produto.PrecoVenda2.ToString());
                msg += ConsistirPrecoVenda3(produto.PrecoVenda3.ToString());
                msg += ConsistirPrecoVenda4(produto.PrecoVenda4.ToString());
                msg += ConsistirCategoria(produto.Categoria.Id);
                msg += ConsistirCodTributacao(produto.CodTributacao);
                msg += ConsistirCodTributacaoPDV(produto.CodTributacaoPDV);
                msg += ConsistirNCM(produto.NCM.Codigo);
                msg += ConsistirOrigemFiscal(produto.OrigemFiscal);
                msg += ConsistirNatureza(produto.Natureza);
                msg += ConsistirEstocavel(produto.Estocavel);
                msg += ConsistirGrade(produto.Grade);
                msg += ConsistirSerie(produto.Serie);
                msg += ConsistirLote(produto.Lote);
                msg += ConsistirCurvaABC(produto.CurvaABC);
                msg += ConsistirStatus(produto.Status);
                msg += ConsistirTexto(produto.Texto);
                msg += ConsistirXComissao(produto.XComissao.ToString());
                msg += ConsistirDataUltVenda(produto.DataUltVenda.ToString());
                msg += ConsistirDataUltCompra(produto.DataUltCompra.ToString());
                msg += ConsistirPesavel(produto.Pesavel);
                msg += ConsistirFracao(produto.Multiplo.ToString());
                msg += ConsistirDataUltPreco(produto.DataUltPreco.ToString());
                msg += ConsistirPesoBruto(produto.PesoBruto.ToString());
                msg += ConsistirPecas(produto.Pecas);
                msg += ConsistirGTIN(produto.GTIN);
                msg += ConsistirEXTIPI(produto.ExtIPI);
                msg += ConsistirTipo(produto.Tipo);
                msg += ConsistirCodServico(produto.CodServico);
                msg += ConsistirWMS(produto.WMS);
                msg += ConsistirGuelta(produto.Guelta);
                msg += ConsistirDiasValidade(produto.DiasValidade.ToString());
                msg += ConsistirMVA(produto.MVA.ToString());
                msg += ConsistirGrupoPreco(produto.GrupoPreco.Id);
                msg += ConsistirQuantPorEmbalagem(produto.QPorEmbalagem.ToString());
                msg += ConsistirNatRecPISCOFINS(produto.NatRecPISCOFINS);
                msg += ConsistirCustoMedioImp(produto.CustoMedioImp.ToString());
                // CEST is checked only when CodCest is non-empty. The second overload also
                // receives the NCM code.
                if (produto.CodCest != "")
                {
                    msg += ConsistirCest(produto.CodCest);
                    msg += ConsistirCest(produto.CodCest, produto.NCM.Codigo);
                }
                msg += ConsistirCSTPisCofinsEntrada(produto.CodCSTPISCOFINSEntrada);
                msg += ConsistirCSTPisCofinsSaida(produto.CodCSTPISCOFINSSaida);
                msg += ConsistirOrgaoFiscalizador(produto.OrgaoFiscalizador);
                msg += ConsistirIsencaoST(produto.IsencaoST);

                msg += ConsistirFiliaisRestritasLista(produto.FiliaisRestritasLista);

                // Every ProdutosFiliais entry is checked on its own. Endereco and EnderecoDeposito
                // both go through ConsistirEndereco.
                for (int i = 0; i < produto.ProdutosFiliais.Count; i++)
                {
                    msg += ConsistirFilial(produto.ProdutosFiliais[i].CodFilial);
                    msg += ConsistirEndereco(produto.ProdutosFiliais[i].Endereco);
                    msg += ConsistirEndereco(produto.ProdutosFiliais[i].EnderecoDeposito);
                    msg += ConsistirQMinima(produto.ProdutosFiliais[i].QMinima.ToString());
                    msg += ConsistirQMaxima(produto.ProdutosFiliais[i].QMaxima.ToString());
                    msg += ConsistirMarkup(produto.ProdutosFiliais[i].Markup.ToString());
                    msg += ConsistirCodServicoMunicipal(produto.ProdutosFiliais[i].CodServicoMunicipal);
                    msg += ConsistirCodServicoNacional(produto.ProdutosFiliais[i].CodServicoNacional);
                    msg += ConsistirCNAE(produto.ProdutosFiliais[i].CNAE);
                }

                // Each alternative code is validated field by field and then compared with every
                // other entry, trimmed and case-insensitive. A matching pair is reported twice,
                // once from each side. Example: "ab " and "AB" each add a duplicate message. That
                // message has no trailing newline, so it runs into the next one.
                for (int i = 0; i < produto.Secundarios.Count; i++)
                {
                    msg += ConsistirCodigoAlternativo(produto.Secundarios[i].CodigoSecundario);
                    msg += ConsistirAlternativoTipo(produto.Secundarios[i].Tipo);
                    msg += ConsistirAlternativoTipoProporcao(produto.Secundarios[i].TipoProporcao);
                    msg += ConsistirUnidade(produto.Secundarios[i].Unidade);
                    msg += ConsistirNome(produto.Secundarios[i].Nome);
                    msg += ConsistirAlternativoProporcao(produto.Secundarios[i].Proporcao.ToString());
                    msg += ConsistirAlternativoPrecoBase(produto.Secundarios[i].PrecoBase);
                    msg += ConsistirAlternativoProporcaoPreco(produto.Secundarios[i].ProporcaoPreco.ToString());
                    msg += ConsistirAlternativoGrade(produto.Secundarios[i].Tipo, produto.Secundarios[i].CodGrade);
                    msg += ConsistirAlternativoVaiParaPDV(produto.Secundarios[i].VaiParaCupom);
                    msg += ConsistirAlternativoVaiParaPalm(produto.Secundarios[i].VaiParaMobile);
                    msg += ConsistirAlternativoVaiParaECommerce(produto.Secundarios[i].VaiParaECommerce);

                    for (int j = 0; j < produto.Secundarios.Count; j++)
                    {
                        if (i == j)
                            continue;
                        if (produto.Secundarios[i].CodigoSecundario.Trim().ToUpper().Equals(produto.Secundarios[j].CodigoSecundario.Trim().ToUpper()))
                        {
                            msg += "Duplicidade de códigos ProdutosCodigos " + produto.Secundarios[i].CodigoSecundario;
                        }
                    }
                }
                // c counts the alternatives of type PRC. Each PRC entry is overwritten with the
                // product's name, unit and GTIN, proportion 1, TipoProporcao "F", PrecoBase "PV1"
                // and an empty grade. This is a change to the caller's object, made after the
                // per-entry checks above have already run on the old values.
                int c = 0;
                for (int i = 0; i < produto.Secundarios.Count; i++)
                {
                    if (produto.Secundarios[i].Tipo.Trim().ToUpper().Equals("PRC"))
                    {
                        produto.Secundarios[i].Nome = produto.Nome;
                        produto.Secundarios[i].Proporcao = 1;
                        produto.Secundarios[i].TipoProporcao = "F";
                        produto.Secundarios[i].Unidade = produto.Unidade;
                        produto.Secundarios[i].Proporcao = decimal.One;
                        produto.Secundarios[i].PrecoBase = "PV1";
                        produto.Secundarios[i].CodGrade = "";
                        produto.Secundarios[i].GTIN = produto.GTIN;
                        c++;
                    }
                    // The two rules tie the product code to PRC: a PRC entry must carry the
                    // product's own code, and the product's code may appear only on a PRC entry.
                    // Both comparisons trim and ignore case.
                    if (produto.Secundarios[i].Tipo.Trim().ToUpper().Equals("PRC"))
                    {
                        if (!produto.Secundarios[i].CodigoSecundario.Trim().ToUpper().Equals(produto.Codigo.Trim().ToUpper()))
                        {
                            msg += "O código alternativo principal '" + produto.Secundarios[i].CodigoSecundario.Trim() + "' deve ter o mesmo código do produto '" + produto.Codigo + "' " + Environment.NewLine;
                        }
                    }
                    if (produto.Secundarios[i].CodigoSecundario.Trim().ToUpper().Equals(produto.Codigo.Trim().ToUpper()))
                    {
                        if (!produto.Secundarios[i].Tipo.Trim().ToUpper().Equals("PRC"))
                        {
                            msg += "O código principal foi usado como alternativo de tipo diferente de PRC" + Environment.NewLine;
                        }
                    }
                }
                // Exactly one PRC entry is required. An empty Secundarios list gives c = 0 and
                // reports the missing principal code; two PRC entries report more than one.
                if (c < 1) msg += "Falta definir código alternativo principal" + Environment.NewLine;
                if (c > 1) msg += "Mais de um código alternativo principal" + Environment.NewLine;
                return msg;



            }
            catch (System.Exception except)
            {
                LoggDAL.Incluir("Produto", produto.Codigo, "FALHA", "Falha na consistência. " + except.Message);
                throw new Exception("ProdutoDAL - Falha na consistência de produto. \n" + except.Message);
            }

        }
        /// <summary>
        /// Each single-field check below replaces the underlying Util message with its own label
        /// followed by the offending value and a newline. Here Util.ConsistirAlfa is called with
        /// 25.
        /// </summary>
        public static String ConsistirCodigo(string codigo)
        {
            var msg = Util.ConsistirAlfa(codigo, 25);
            if (msg != "")
            {
                msg = "Código inválido. " + codigo + Environment.NewLine;
            }
            return msg;
        }
        public static String ConsistirNome(string x)
        {
            var msg = Util.ConsistirAlfa(x, 120);
            if (msg != "")
                msg = "Nome inválido. " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Unlike ConsistirNome, this calls the ConsistirAlfaBranco variant of Util, again with
        /// 120.
        /// </summary>
        public static String ConsistirNomeExtra(string x)
        {
            var msg = Util.ConsistirAlfaBranco(x, 120);
            if (msg != "")
                msg = "Nome extra inválido. " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Same check as ConsistirNome, differing only in its message text.
        /// </summary>
        public static String ConsistirNomeSecundario(string x)
        {
            var msg = Util.ConsistirAlfa(x, 120);
            if (msg != "")
                msg = "Nome de Código Secundário inválido. " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Special characters are stripped by LimparCaracteres before the UnidadeDAL lookup.
        /// Because x is reassigned, the message shows the cleaned value.
        /// </summary>
        public static String ConsistirUnidade(string x)
        {
            var msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (!UnidadeDAL.Existe(x))
            {
                msg = "Unidade inválida. " + x + Environment.NewLine;
            }
            return msg;
        }
        /// <summary>
        /// Custo, UltPrecoEntrada, CustoVenda, CustoMedio, Saldo and SaldoTransito share the
        /// ConsistirNum arguments 8, -999999999 and 999999999. These are the only checks in this
        /// file whose third argument is negative; the price, weight and volume checks pass 0.
        /// </summary>
        public static String ConsistirCusto(string x)
        {
            var msg = Util.ConsistirNum(x, 8, -999999999, 999999999);
            if (msg != "")
                msg = "Custo inválido. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirUltPrecoEntrada(string x)
        {
            var msg = Util.ConsistirNum(x, 8, -999999999, 999999999);
            if (msg != "")
                msg = "Último preço de entrada inválido. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirCustoVenda(string x)
        {
            var msg = Util.ConsistirNum(x, 8, -999999999, 999999999);
            if (msg != "")
                msg = "Custo Venda inválido. " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// XCustoVenda uses the same arguments as ConsistirIndicePerda: 8, 0 and 9999.
        /// </summary>
        public static String ConsistirXCustoVenda(string x)
        {
            var msg = Util.ConsistirNum(x, 8, 0, 9999);
            if (msg != "")
                msg = "X Custo Venda inválido. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirCustoMedio(string x)
        {
            var msg = Util.ConsistirNum(x, 8, -999999999, 999999999);
            if (msg != "")
                msg = "Custo médio inválido. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirSaldo(string x)
        {
            var msg = Util.ConsistirNum(x, 8, -999999999, 999999999);
            if (msg != "")
                msg = "Saldo inválido. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirSaldoTransito(string x)
        {
            var msg = Util.ConsistirNum(x, 8, -999999999, 999999999);
            if (msg != "")
                msg = "Saldo em trânsito inválido. " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// The third argument here is 0.0001M, where the other checks pass 0.
        /// </summary>
        public static String ConsistirQuantidade(string x)
        {
            var msg = Util.ConsistirNum(x, 8, 0.0001M, 9999999);
            if (msg != "")
                msg = "Quantidade inválida. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirIndicePerda(string x)
        {
            var msg = Util.ConsistirNum(x, 8, 0, 9999);
            if (msg != "")
                msg = "Índice de perda inválido. " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Fornecedor, Marca, Categoria and NCM are looked up through their DAL with no exemption
        /// for blank values. CodTributacao, CodTributacaoPDV and CurvaABC are different: they skip
        /// the check when blank.
        /// </summary>
        public static String ConsistirFornecedor(string x)
        {
            var msg = "";
            if (!CliforDAL.Existe(x))
            {
                msg = "Fornecedor inválido. " + x + Environment.NewLine;
            }
            return msg;
        }
        public static String ConsistirMarca(string x)
        {
            var msg = "";
            if (!ProdutoMarcaDAL.Existe(x))
            {
                msg = "Marca inválida. " + x + Environment.NewLine;
            }
            return msg;
        }
        /// <summary>
        /// PrazoEntrega and Fracao pass 0 as the second argument, where most numeric checks pass 8.
        /// </summary>
        public static String ConsistirPrazoEntrega(string x)
        {
            var msg = Util.ConsistirNum(x, 0, 0, 99999);
            if (msg != "")
                msg = "Prazo de Entrega inválido. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirPeso(string x)
        {
            var msg = Util.ConsistirNum(x, 8, 0, 999999);
            if (msg != "")
                msg = "Peso inválido.  " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirVolume(string x)
        {
            var msg = Util.ConsistirNum(x, 8, 0, 99999);
            if (msg != "")
                msg = "Volume inválido. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirPrecoVenda1(string x)
        {
            var msg = Util.ConsistirNum(x, 8, 0, 999999999);
            if (msg != "")
                msg = "Preço 1 inválido. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirPrecoVenda2(string x)
        {
            var msg = Util.ConsistirNum(x, 8, 0, 999999999);
            if (msg != "")
                msg = "Preço 2 inválido.  " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirPrecoVenda3(string x)
        {
            var msg = Util.ConsistirNum(x, 8, 0, 999999999);
            if (msg != "")
                msg = "Preço 3  inválido. " + x + Environment.NewLine;
            return msg;
        }

        public static String ConsistirPrecoVenda4(string x)
        {
            var msg = Util.ConsistirNum(x, 8, 0, 999999999);
            if (msg != "")
                msg = "Preço 4  inválido. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirCategoria(string x)
        {
            var msg = "";
            if (!ProdutoCategoriaDAL.Existe(x))
            {
                msg = "Categoria inválida. " + x + Environment.NewLine;
            }
            return msg;
        }
        /// <summary>
        /// A blank or whitespace-only code is accepted without a lookup. A non-blank code must pass
        /// TributacaoDAL.SeExiste.
        /// </summary>
        public static String ConsistirCodTributacao(string x)
        {
            var msg = "";
            if (!x.Trim().Equals(""))
            {
                if (!TributacaoDAL.SeExiste(x))
                {
                    msg = "Código de tributação inválido. " + x + Environment.NewLine;
                }
            }
            return msg;
        }
        public static String ConsistirCodTributacaoPDV(string x)
        {
            var msg = "";
            if (x.Trim() != "")
            {
                if (!TributacaoPDVDAL.Existe(x))
                {
                    msg = "Código de tributação PDV inválido. " + x + Environment.NewLine;
                }
            }
            return msg;
        }
        /// <summary>
        /// As with Unidade, LimparCaracteres runs before the NCMDAL lookup, and the cleaned value
        /// is what the message shows.
        /// </summary>
        public static String ConsistirNCM(string x)
        {
            var msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (!NCMDAL.Existe(x))
            {
                msg = "NCM inválido.  " + x + Environment.NewLine;
            }
            return msg;
        }
        /// <summary>
        /// A non-empty result from ConsistirFaixa marks the value as outside the pipe-separated
        /// list; here the list is Produto.OrigensFiscais.
        /// </summary>
        public static String ConsistirOrigemFiscal(string x)
        {
            var msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(x, Produto.OrigensFiscais).Equals(""))
            {
                msg = "Origem fiscal inválida.  " + x + Environment.NewLine;
            }
            return msg;
        }
        public static String ConsistirNatureza(string x)
        {
            var msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(x, Produto.Naturezas).Equals(""))
                msg = "Natureza inválida.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Estocavel, Grade, Local, Serie, Lote, Pesavel and Pecas all accept only "S" or "N"
        /// through the same ConsistirFaixa call.
        /// </summary>
        public static String ConsistirEstocavel(string x)
        {
            var msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(x, "S|N").Equals(""))
                msg = "Estocável inválido.  " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirGrade(string x)
        {
            var msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(x, "S|N").Equals(""))
                msg = "Grade inválido.  " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirLocal(string x)
        {
            var msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(x, "S|N").Equals(""))
                msg = "Local inválido.  " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirSerie(string x)
        {
            var msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(x, "S|N").Equals(""))
                msg = "Indicador de uso de série inválido.  " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirLote(string x)
        {
            var msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(x, "S|N").Equals(""))
                msg = "Indicador de uso de lote inválido.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// An empty or blank curve is allowed. Anything else must be "A", "B" or "C".
        /// </summary>
        public static String ConsistirCurvaABC(string x)
        {
            var msg = "";
            if (!x.Trim().Equals(""))
            {
                if (!Modelo._Util.Util.ConsistirFaixa(x, "A|B|C").Equals(""))
                    msg = "ABC inválido.  " + x + Environment.NewLine;
            }
            return msg;
        }
        public static String ConsistirStatus(string x)
        {
            var msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(x, Produto.Statuss).Equals(""))
                msg = "Status inválido.  " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirTexto(string x)
        {
            var msg = Util.ConsistirAlfaBranco(x, 1800);
            if (msg != "")
                msg = "Texto inválido. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirXComissao(string x)
        {
            var msg = Util.ConsistirNum(x, 8, 0, 999999);
            if (msg != "")
                msg = " Multiplicador da Comissão inválido. " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// The date arrives as the ToString() text of DataUltVenda. DataUltCompra and DataUltPreco
        /// use the same ConsistirData arguments.
        /// </summary>
        public static String ConsistirDataUltVenda(string x)
        {
            var msg = Util.ConsistirData(x, 72000, 72000);
            if (msg != "")
                msg = " Data da Última Venda inválida. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirDataUltCompra(string x)
        {
            var msg = Util.ConsistirData(x, 72000, 72000);
            if (msg != "")
                msg = " Data da Última Compra inválida. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirPesavel(string x)
        {
            var msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(x, "S|N").Equals(""))
                msg = "Pesável inválido.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Consistir calls this with produto.Multiplo.
        /// </summary>
        public static String ConsistirFracao(string x)
        {
            var msg = Util.ConsistirNum(x, 0, 0, 8);
            if (msg != "")
                msg = " Fração inválida. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirDataUltPreco(string x)
        {
            var msg = Util.ConsistirData(x, 72000, 72000);
            if (msg != "")
                msg = " Data da Última Alteração de Preço inválido. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirPesoBruto(string x)
        {
            var msg = Util.ConsistirNum(x, 8, 0, 99999999);
            if (msg != "")
                msg = " Peso bruto inválido. " + x + Environment.NewLine;
            return msg;
        }
        public static String ConsistirPecas(string x)
        {
            var msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(x, "S|N").Equals(""))
                msg = "Peças inválido.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// The checks run in order and stop at the first failure: the ConsistirAlfa check with 14,
        /// then the literal "SEM GTIN" (accepted as is), then a numeric test. Only a 13-character
        /// value gets its check digit verified; numeric values of any other length pass.
        /// </summary>
        public static String ConsistirGTIN(string x)
        {
            var msg = Util.ConsistirAlfa(x, 14);
            if (msg != "")
            {
                msg = " GTIN com formato inválido. " + x + Environment.NewLine;
                return msg;
            }
            if (x.Equals("SEM GTIN"))
            {
                return msg;
            }
            if (!Util.ConsistirNum(x, 0).Equals(""))
            {
                msg = " GTIN deve ser numérico. " + x + Environment.NewLine;
                return msg;
            }
            if (x.Length != 13)
                return msg;
            // The first 12 digits are weighted 1,3,1,3,… and summed. i1 is the next multiple of
            // ten above soma, and i2 = i1 - soma falls between 1 and 10. A 10 becomes 0 by taking
            // the second character of "10". Example: "000000000001?" gives soma 3, i1 10, i2 7, so
            // the 13th digit must be 7. A soma of 30 gives i1 40, i2 10, so the digit must be 0.
            int soma = 0;
            string mult = "131313131313";
            for (int i = 0; i < 12; i++)
            {
                soma += Int32.Parse(x.Substring(i, 1)) * Int32.Parse(mult.Substring(i, 1));
            }
            int i1 = soma / 10;
            i1 *= 10;
            i1 += 10;
            int i2 = i1 - soma;
            if (i2 >= 10)
                i2 = Convert.ToInt32(i2.ToString().Substring(1, 1));
            string dg = "";
            // x is known to have 13 characters here, so dg always holds its last character.
            if (x.Length > 12)
            {
                dg = x.Substring(12, 1);
            }
            if (!Util.ConsistirNum(dg).Equals(""))
            {
                msg = " GTIN - Formato inválido. " + x + Environment.NewLine;
                return msg;
            }
            if (Int32.Parse(dg) != i2)
            {
                msg = " GTIN - Dígito verificador inválido. " + x + Environment.NewLine;
                return msg;
            }
            return msg;
        }

        public static String ConsistirEXTIPI(string x)
        {
            var msg = Util.ConsistirAlfaBranco(x, 3);
            if (msg != "")
                msg = "Código de Exceção da Tabela de IPI inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// CompareTo is the culture-sensitive string comparison, not a numeric one. A single digit
        /// such as "5" therefore sorts between "00" and "99" and is accepted.
        /// </summary>
        public static String ConsistirGenero(string x)
        {
            var msg = "";
            if (x.CompareTo("00") < 0 || x.CompareTo("99") > 0)
            {
                msg = " Gênero inválido. " + x + Environment.NewLine;
            }
            return msg;
        }
        /// <summary>
        /// The allowed values come from Produto.Tipos through ConsistirFaixa.
        /// </summary>
        public static String ConsistirTipo(string x)
        {
            var msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(x, Produto.Tipos).Equals(""))
                msg = "Tipo inválido.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CodServico goes through the ConsistirAlfaBranco variant with 6, as ExtIPI does with 3.
        /// </summary>
        public static String ConsistirCodServico(string x)
        {
            var msg = Util.ConsistirAlfaBranco(x, 6);
            if (!msg.Equals(""))
                msg = " Código de Serviço inválido.  " + x + Environment.NewLine;
            return msg;
        }
    }
}
