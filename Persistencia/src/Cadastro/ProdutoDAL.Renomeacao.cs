/*
 * Looks up ANP product descriptions by code and renames a product's code across the database in
 * one SQL Server transaction. The rename checks with Ler that the new code is free and the old one
 * exists, inserts the product under the new code with Incluir, and then runs a fixed list of
 * statements. Each statement goes through the four-argument Renomear helper, which rebinds @Nova
 * and @Antiga on one command tied to the transaction. It then retags the old code, recomputes the
 * balance, deletes the old row and commits. Parametrizar binds every Produto field to a command
 * for SQL that uses those parameter names.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Persistencia.Cadastro
{
    public partial class ProdutoDAL : PersistenciaBase<Produto>
    {
        /// <summary>
        /// Maps a nine-digit ANP product code to its description and returns null when the code is
        /// not in the table. A null codigo makes TryGetValue throw ArgumentNullException, and
        /// nothing here catches it.
        /// </summary>
        public static string ObtemNomeAnp(string codigo)
        {
            // The 170-entry table is rebuilt on every call. It uses the default ordinal comparer,
            // so only an exact string matches: " 320102001" or "320102001 " both miss. Add throws
            // ArgumentException on a repeated key, so a new entry whose code is already listed
            // makes every call fail.
            Dictionary<string, string> codigosANP = new Dictionary<string, string>();
            codigosANP.Add("810201001", "ALCOOL METILICO");
            codigosANP.Add("820101001", "BIODIESEL B100");
            codigosANP.Add("820101010", "BIODIESEL FORA DE ESPECIFICACAO");
            codigosANP.Add("610101009", "BRIGHT STOCK");
            codigosANP.Add("210202003", "BUTADIENO");
            codigosANP.Add("210202001", "BUTANO");
            codigosANP.Add("210202002", "BUTANO ESPECIAL");
            codigosANP.Add("620501002", "CICLO DIESEL");
            codigosANP.Add("620501001", "CICLO OTTO");
            // Some descriptions, this one included, end with a trailing space. They are returned
            // exactly as stored, so a caller comparing or printing them may need to trim.
            codigosANP.Add("610101005", "CILINDRO I ");
            codigosANP.Add("610101006", "CILINDRO II");
            codigosANP.Add("620601003", "CORRENTE DE MOTOSSERRA ");
            codigosANP.Add("340101002", "DERIVADOS LEVES INTERMEDIARIOS");
            codigosANP.Add("560101002", "DERIVADOS PESADOS INTERMEDIARIOS ");
            codigosANP.Add("820101026", "DIESEL B S1800 PARA GERACAO DE ENERGIA ELETRICA");
            codigosANP.Add("820101032", "DIESEL B S50 PARA GERACAO DE ENERGIA ELETRICA");
            codigosANP.Add("820101027", "DIESEL B S500 PARA GERACAO DE ENERGIA ELETRICA");
            codigosANP.Add("820101004", "DIESEL B10");
            codigosANP.Add("820101005", "DIESEL B15");
            codigosANP.Add("820101022", "DIESEL B2 ESPECIAL - 200 PPM ENXOFRE");
            codigosANP.Add("820101014", "DIESEL B20 S1800 - ADITIVADO");
            codigosANP.Add("820101006", "DIESEL B20 S1800 - COMUM");
            codigosANP.Add("820101031", "DIESEL B20 S50 ADITIVADO");
            codigosANP.Add("820101030", "DIESEL B20 S50 COMUM");
            codigosANP.Add("820101016", "DIESEL B20 S500 - ADITIVADO");
            codigosANP.Add("820101015", "DIESEL B20 S500 - COMUM");
            codigosANP.Add("820101025", "DIESEL B30");
            codigosANP.Add("820101007", "DIESEL B4 S1800 - ADITIVADO");
            codigosANP.Add("820101002", "DIESEL B4 S1800 - COMUM");
            codigosANP.Add("820101009", "DIESEL B4 S500 - ADITIVADO");
            codigosANP.Add("820101008", "DIESEL B4 S500 - COMUM");
            codigosANP.Add("820101017", "DIESEL MARITIMO - DMA B2");
            codigosANP.Add("820101018", "DIESEL MARITIMO - DMA B5");
            codigosANP.Add("820101019", "DIESEL MARITIMO - DMB B2");
            codigosANP.Add("820101020", "DIESEL MARITIMO - DMB B5");
            codigosANP.Add("820101021", "DIESEL NAUTICO B2 ESPECIAL - 200 PPM ENXOFRE");
            codigosANP.Add("420201001", "DMA - MGO");
            codigosANP.Add("420201003", "DMB - MDO");
            codigosANP.Add("620101002", "ENGRENAGENS E SISTEMAS CIRCULATORIOS");
            codigosANP.Add("620101007", "ESTAMPAGEM ");
            codigosANP.Add("210301001", "ETANO");
            codigosANP.Add("810102001", "ETANOL ANIDRO");
            codigosANP.Add("810102004", "ETANOL ANIDRO COM CORANTE");
            codigosANP.Add("810102002", "ETANOL ANIDRO FORA DE ESPECIFICACAO");
            codigosANP.Add("810102003", "ETANOL ANIDRO PADRAO");
            codigosANP.Add("810101002", "ETANOL HIDRATADO ADITIVADO");
            codigosANP.Add("810101001", "ETANOL HIDRATADO COMUM");
            codigosANP.Add("810101003", "ETANOL HIDRATADO FORA DE ESPECIFICACAO");
            codigosANP.Add("210301002", "ETENO");
            codigosANP.Add("210302004", "GAS ACIDO");
            codigosANP.Add("210101001", "GAS COMBUSTIVEL");
            codigosANP.Add("210302003", "GAS DE XISTO");
            codigosANP.Add("210302002", "GAS INTERMEDIARIO");
            codigosANP.Add("210204001", "GAS LIQUEFEITO INTERMEDIARIO");
            codigosANP.Add("220101003", "GAS NATURAL COMPRIMIDO");
            codigosANP.Add("220101004", "GAS NATURAL LIQUEFEITO");
            codigosANP.Add("220101002", "GAS NATURAL SECO");
            codigosANP.Add("220101001", "GAS NATURAL ÚMIDO");
            codigosANP.Add("220101005", "GAS NATURAL VEICULAR");
            codigosANP.Add("220101006", "GAS NATURAL VEICULAR PADRAO");
            codigosANP.Add("520101001", "GASOLEOS");
            codigosANP.Add("320101001", "GASOLINA A COMUM");
            codigosANP.Add("320101003", "GASOLINA A FORA DE ESPECIFICACAO");
            codigosANP.Add("320101002", "GASOLINA A PREMIUM");
            codigosANP.Add("320103001", "GASOLINA AUTOMOTIVA PADRAO");
            codigosANP.Add("320102002", "GASOLINA C ADITIVADA");
            codigosANP.Add("320102001", "GASOLINA C COMUM");
            codigosANP.Add("320102004", "GASOLINA C FORA DE ESPECIFICACAO");
            codigosANP.Add("320102003", "GASOLINA C PREMIUM");
            codigosANP.Add("320201001", "GASOLINA DE AVIACAO");
            codigosANP.Add("320201002", "GASOLINA DE AVIACAO FORA DE ESPECIFICACAO");
            codigosANP.Add("220102001", "GASOLINA NATURAL (C5+)");
            codigosANP.Add("320301002", "GASOLINA PARA EXPORTACAO");
            codigosANP.Add("210203001", "GLP");
            codigosANP.Add("210203002", "GLP FORA DE ESPECIFICACAO");
            codigosANP.Add("650101001", "GRAXAS MINERAIS");
            codigosANP.Add("620101001", "HIDRAULICO");
            codigosANP.Add("610201001", "HIDROGENADO LEVE");
            codigosANP.Add("610201002", "HIDROGENADO MEDIO");
            codigosANP.Add("610201003", "HIDROGENADO PESADO");
            codigosANP.Add("620101004", "ISOLANTE TIPO A");
            codigosANP.Add("620101005", "ISOLANTE TIPO B");
            codigosANP.Add("220102002", "LIQUIDO DE GAS NATURAL");
            codigosANP.Add("640201001", "MACROOLEOSAS");
            codigosANP.Add("640101001", "MICROOLEOSAS");
            codigosANP.Add("620502001", "MOTORES 2 TEMPOS");
            codigosANP.Add("610101002", "NEUTRO LEVE");
            codigosANP.Add("610401002", "NEUTRO LEVE RR");
            codigosANP.Add("610101003", "NEUTRO MEDIO");
            codigosANP.Add("610401003", "NEUTRO MEDIO RR");
            codigosANP.Add("610101004", "NEUTRO PESADO");
            codigosANP.Add("610401004", "NEUTRO PESADO RR");
            codigosANP.Add("510101003", "OLEO COMBUSTIVEL A FORA DE ESPECIFICACAO");
            codigosANP.Add("510101001", "OLEO COMBUSTIVEL A1");
            codigosANP.Add("510101002", "OLEO COMBUSTIVEL A2");
            codigosANP.Add("510102003", "OLEO COMBUSTIVEL B FORA DE ESPECIFICACAO");
            codigosANP.Add("510102001", "OLEO COMBUSTIVEL B1");
            codigosANP.Add("510102002", "OLEO COMBUSTIVEL B2");
            codigosANP.Add("510201001", "OLEO COMBUSTIVEL MARITIMO");
            codigosANP.Add("510201002", "OLEO COMBUSTIVEL MARITIMO FORA DE ESPECIFICACAO");
            codigosANP.Add("510201003", "OLEO COMBUSTIVEL MARITIMO MISTURA (MF)");
            codigosANP.Add("510301003", "OLEO COMBUSTIVEL PARA GERACAO ELETRICA");
            codigosANP.Add("560101001", "OLEO DE XISTO");
            codigosANP.Add("420105001", "OLEO DIESEL A S10");
            codigosANP.Add("420101005", "OLEO DIESEL A S1800 - ADITIVADO");
            codigosANP.Add("420101004", "OLEO DIESEL A S1800 - COMUM");
            codigosANP.Add("420101003", "OLEO DIESEL A S1800 - FORA DE ESPECIFICACAO");
            codigosANP.Add("420102006", "OLEO DIESEL A S50");
            codigosANP.Add("420102005", "OLEO DIESEL A S500 - ADITIVADO");
            codigosANP.Add("420102004", "OLEO DIESEL A S500 - COMUM");
            codigosANP.Add("420102003", "OLEO DIESEL A S500 - FORA DE ESPECIFICACAO");
            codigosANP.Add("420104001", "OLEO DIESEL AUTOMOTIVO ESPECIAL - ENXOFRE 200 PPM");
            codigosANP.Add("820101033", "OLEO DIESEL B S10 - ADITIVADO");
            codigosANP.Add("820101034", "OLEO DIESEL B S10 - COMUM");
            codigosANP.Add("820101011", "OLEO DIESEL B S1800 - ADITIVADO");
            codigosANP.Add("820101003", "OLEO DIESEL B S1800 - COMUM");
            codigosANP.Add("820101028", "OLEO DIESEL B S50 - ADITIVADO");
            codigosANP.Add("820101029", "OLEO DIESEL B S50 - COMUM");
            codigosANP.Add("820101013", "OLEO DIESEL B S500 - ADITIVADO");
            codigosANP.Add("820101012", "OLEO DIESEL B S500 - COMUM");
            codigosANP.Add("420301003", "OLEO DIESEL FORA DE ESPECIFICACAO");
            codigosANP.Add("420201002", "OLEO DIESEL MARITIMO FORA DE ESPECIFICACAO");
            codigosANP.Add("420202001", "OLEO DIESEL NAUTICO ESPECIAL - ENXOFRE 200 PPM");
            codigosANP.Add("420301001", "OLEO DIESEL PADRAO");
            codigosANP.Add("610601001", "OLEOS BASICOS - GRUPO II");
            codigosANP.Add("610701001", "OLEOS BASICOS - GRUPO III");
            codigosANP.Add("510301002", "OLEOS COMBUSTIVEIS PARA EXPORTACAO");
            codigosANP.Add("620601001", "OLEOS EXTENSORES E PLASTIFICANTES");
            codigosANP.Add("660101001", "OLEOS LUB. PARAF E GRAXAS INTERMEDIARIOS");
            codigosANP.Add("620401001", "OLEOS LUBRIFICANTES FERROVIARIOS");
            codigosANP.Add("620301001", "OLEOS LUBRIFICANTES MARITIMOS");
            codigosANP.Add("620201001", "OLEOS LUBRIFICANTES PARA AVIACAO");
            codigosANP.Add("630101001", "OLEOS LUBRIFICANTES USADOS OU CONTAMINADOS");
            codigosANP.Add("320301001", "OUTRAS GASOLINAS");
            codigosANP.Add("320103002", "OUTRAS GASOLINAS AUTOMOTIVAS");
            codigosANP.Add("650101002", "OUTRAS GRAXAS");
            codigosANP.Add("640401001", "OUTRAS PARAFINAS");
            codigosANP.Add("810201002", "OUTROS ALCOOIS");
            codigosANP.Add("340101003", "OUTROS DERIVADOS LEVES");
            codigosANP.Add("560101003", "OUTROS DERIVADOS PESADOS");
            codigosANP.Add("210302001", "OUTROS GASES");
            codigosANP.Add("210204002", "OUTROS GASES LIQUEFEITOS");
            codigosANP.Add("610201004", "OUTROS NAFTENICOS");
            codigosANP.Add("510301001", "OUTROS OLEOS COMBUSTIVEIS");
            codigosANP.Add("420301002", "OUTROS OLEOS DIESEL");
            codigosANP.Add("620601004", "OUTROS OLEOS LUBRIFICANTES ACABADOS");
            codigosANP.Add("620505001", "OUTROS OLEOS LUBRIFICANTES AUTOMOTIVOS");
            codigosANP.Add("610501001", "OUTROS OLEOS LUBRIFICANTES BASICOS");
            codigosANP.Add("620101008", "OUTROS OLEOS LUBRIFICANTES INDUSTRIAIS");
            codigosANP.Add("610101010", "OUTROS PARAFINICOS");
            codigosANP.Add("610302001", "OUTROS SINTETICOS");
            codigosANP.Add("610301001", "POLIALFAOLEFINA");
            codigosANP.Add("620101003", "PROCESSO");
            codigosANP.Add("210201001", "PROPANO");
            codigosANP.Add("210201002", "PROPANO ESPECIAL");
            codigosANP.Add("210201003", "PROPENO");
            codigosANP.Add("620601002", "PULVERIZACAO AGRICOLA");
            codigosANP.Add("550101001", "RESIDUO AROMATICO (RARO)");
            codigosANP.Add("550101005", "RESIDUO ASFALTICO(RASF)");
            codigosANP.Add("550101002", "RESIDUO ATMOSFERICO (RAT)");
            codigosANP.Add("550101003", "RESIDUO DE VACUO");
            codigosANP.Add("550101004", "RESIDUO DE VACUO DE ALTO TEOR DE ENXOGRE");
            codigosANP.Add("610101001", "SPINDLE");
            codigosANP.Add("610401001", "SPINDLE RR");
            codigosANP.Add("620101006", "TEXTIL / AMACIANTE DE FIBRAS");
            codigosANP.Add("620504001", "TRANSMISSAO AUTOMATICA");
            codigosANP.Add("620503001", "TRANSMISSOES E SISTEMAS HIDRAULICOS ");
            codigosANP.Add("610101007", "TURBINA LEVE");
            codigosANP.Add("610101008", "TURBINA PESADO");
            codigosANP.Add("640301001", "VASELINA");

            // The result is ignored because TryGetValue sets valor to null on a miss. Example:
            // "320102001" gives "GASOLINA C COMUM", and "999" gives null.
            codigosANP.TryGetValue(codigo, out string valor);
            return valor;
        }

        /// <summary>
        /// Binds one SqlParameter per Produto field, so the SQL text it serves must use exactly
        /// these parameter names. Each value's SQL type is inferred from its runtime type. Any
        /// exception while reading the product is rethrown as a plain Exception with a fixed
        /// prefix.
        /// </summary>
        private static void Parametrizar(SqlCommand command, Produto produto)
        {
            try
            {
                // Clear comes first so a command reused across statements carries only this
                // product's values and never leftovers from an earlier statement.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", produto.Codigo));
                command.Parameters.Add(new SqlParameter("@Nome", produto.Nome));
                command.Parameters.Add(new SqlParameter("@NomeExtra", produto.NomeExtra));
                command.Parameters.Add(new SqlParameter("@Unidade", produto.Unidade));
                command.Parameters.Add(new SqlParameter("@XCustoVenda", produto.XCustoVenda));
                // Several parameter names differ from the property they read: @Fornecedor takes
                // CodFornecedor, @Marca takes CodMarca, @Fracao takes Multiplo, @QuantPorEmbalagem
                // takes QPorEmbalagem and @Cest takes CodCest. Keep these pairs when renaming
                // either side.
                command.Parameters.Add(new SqlParameter("@Fornecedor", produto.CodFornecedor));
                command.Parameters.Add(new SqlParameter("@Marca", produto.CodMarca));
                command.Parameters.Add(new SqlParameter("@PrazoEntrega", produto.PrazoEntrega));
                command.Parameters.Add(new SqlParameter("@Peso", produto.Peso));
                command.Parameters.Add(new SqlParameter("@Volume", produto.Volume));
                command.Parameters.Add(new SqlParameter("@PrecoVenda1", produto.PrecoVenda1));
                command.Parameters.Add(new SqlParameter("@PrecoVenda2", produto.PrecoVenda2));
                command.Parameters.Add(new SqlParameter("@PrecoVenda3", produto.PrecoVenda3));
                command.Parameters.Add(new SqlParameter("@PrecoVenda4", produto.PrecoVenda4));
                // Categoria, GrupoPreco and NCM are dereferenced here, so all three must be set. A
                // null one raises NullReferenceException, which surfaces as the parametrization
                // failure below.
                command.Parameters.Add(new SqlParameter("@Categoria", produto.Categoria.Id));
                command.Parameters.Add(new SqlParameter("@GrupoPrecos", produto.GrupoPreco.Id));
                command.Parameters.Add(new SqlParameter("@NCM", produto.NCM.Codigo));
                command.Parameters.Add(new SqlParameter("@OrigemFiscal", produto.OrigemFiscal));
                command.Parameters.Add(new SqlParameter("@Natureza", produto.Natureza));
                command.Parameters.Add(new SqlParameter("@Estocavel", produto.Estocavel));
                command.Parameters.Add(new SqlParameter("@Grade", produto.Grade));
                command.Parameters.Add(new SqlParameter("@Serie", produto.Serie));
                command.Parameters.Add(new SqlParameter("@Lote", produto.Lote));
                command.Parameters.Add(new SqlParameter("@CurvaABC", produto.CurvaABC));
                command.Parameters.Add(new SqlParameter("@Status", produto.Status));
                command.Parameters.Add(new SqlParameter("@Texto", produto.Texto));
                command.Parameters.Add(new SqlParameter("@XComissao", produto.XComissao));
                command.Parameters.Add(new SqlParameter("@Pesavel", produto.Pesavel));
                // The column side is @Fracao while the value comes from Multiplo. Swapping either
                // name silently binds the wrong field or leaves the SQL parameter unsupplied.
                command.Parameters.Add(new SqlParameter("@Fracao", produto.Multiplo));
                command.Parameters.Add(new SqlParameter("@PesoBruto", produto.PesoBruto));
                command.Parameters.Add(new SqlParameter("@Pecas", produto.Pecas));
                command.Parameters.Add(new SqlParameter("@GTIN", produto.GTIN));
                command.Parameters.Add(new SqlParameter("@ExtIPI", produto.ExtIPI));
                command.Parameters.Add(new SqlParameter("@Tipo", produto.Tipo));
                command.Parameters.Add(new SqlParameter("@WMS", produto.WMS));
                command.Parameters.Add(new SqlParameter("@Guelta", produto.Guelta));
                command.Parameters.Add(new SqlParameter("@DiasValidade", produto.DiasValidade));
                command.Parameters.Add(new SqlParameter("@MVA", produto.MVA));
                command.Parameters.Add(new SqlParameter("@QuantPorEmbalagem", produto.QPorEmbalagem));
                command.Parameters.Add(new SqlParameter("@NatRecPISCofins", produto.NatRecPISCOFINS));
                command.Parameters.Add(new SqlParameter("@CustoMedioImp", produto.CustoMedioImp));
                command.Parameters.Add(new SqlParameter("@Custo", produto.Custo));
                command.Parameters.Add(new SqlParameter("@CustoMedio", produto.CustoMedio));
                command.Parameters.Add(new SqlParameter("@UltPrecoEntrada", produto.UltPrecoEntrada));
                command.Parameters.Add(new SqlParameter("@Cest", produto.CodCest));
                command.Parameters.Add(new SqlParameter("@CSTPisCofinsEntrada", produto.CodCSTPISCOFINSEntrada));
                command.Parameters.Add(new SqlParameter("@CSTPisCofinsSaida", produto.CodCSTPISCOFINSSaida));
                command.Parameters.Add(new SqlParameter("@OrgaoFiscalizador", produto.OrgaoFiscalizador));
                command.Parameters.Add(new SqlParameter("@IsencaoST", produto.IsencaoST));
                // FiliaisRestritasLista must be non-null because Trim is called on it. Surrounding
                // spaces are stripped before binding, so " 01,02 " is stored as "01,02".
                command.Parameters.Add(new SqlParameter("@FiliaisRestritasLista", produto.FiliaisRestritasLista.Trim()));
                // Only these three values pass through Util.GetDBNull. Every other property goes
                // into SqlParameter as is, and ADO.NET treats a parameter whose Value is a plain
                // C# null as not supplied.
                command.Parameters.Add(new SqlParameter("@CodServico", Util.GetDBNull(produto.CodServico)));
                command.Parameters.Add(new SqlParameter("@CodTributacao", Util.GetDBNull(produto.CodTributacao)));
                command.Parameters.Add(new SqlParameter("@CodTributacaoPDV", Util.GetDBNull(produto.CodTributacaoPDV)));
            }
            catch (Exception ex)
            {
                // Only the original message text is carried, after a newline. The original
                // exception's type and stack are not attached as InnerException.
                throw new Exception("ProdutoDAL - Falha na parametrização de produto. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Moves every reference to product code antiga over to nova and deletes the old product
        /// row. It returns "" on success and throws on any failure. All database changes made on
        /// this connection are committed together or not at all.
        /// </summary>
        public static string Renomear(string antiga, string nova)
        {
            // Opens a dedicated connection, so the transaction covers only the statements issued
            // through this method's command.
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                using (SqlTransaction myTrans = cn.BeginTransaction())
                {
                    using (SqlCommand command = cn.CreateCommand())
                    {
                        // SqlClient requires the command's Transaction to be set while the
                        // connection has a pending local transaction. Without this line, the first
                        // ExecuteNonQuery throws.
                        command.Transaction = myTrans;
                        try
                        {
                            Produto reg = new Produto();

                            // Ler signals a found record by returning "", as the two exception
                            // messages show. Here an empty result means nova is already taken, and
                            // the rename stops before anything is written.
                            reg.Codigo = nova;
                            string retorno = Ler(reg);
                            if (retorno == "") throw new Exception("ProdutoDAL - Falha na alteração global de produto - Já existe produto novo.");

                            // Here the test is reversed: any non-empty result from Ler means
                            // antiga was not found, so there is nothing to rename.
                            reg.Codigo = antiga;
                            retorno = Ler(reg);
                            if (retorno != "") throw new Exception("ProdutoDAL - Falha na alteração global de produto - Não existe produto original.");

                            // The reg that was passed to Ler with the old code gets the trimmed
                            // new code and is inserted through the transactional command. Because
                            // this insert comes before any reference is moved, both codes exist as
                            // Produtos rows at every later step.
                            reg.Codigo = nova.Trim();
                            Incluir(reg, command);

                            // Removes any ProdutosFiliais rows already keyed by the new code, such
                            // as ones the insert may have added. The later update that moves the
                            // old code's branch rows then leaves one set of rows, and the balance
                            // sum below counts each branch once.
                            Renomear(antiga, nova, command, "delete from ProdutosFiliais where Produto = @Nova ");

                            // From here on each call repoints one column from the old code to the
                            // new one in one table. A table that stores product codes but has no
                            // line in this list keeps rows pointing at antiga after that product
                            // row is deleted.
                            Renomear(antiga, nova, command, "update ProdutosCodigos set CodigoPrincipal = @Nova where CodigoPrincipal = @Antiga ");

                            Renomear(antiga, nova, command, "update ProdutosCodigos set CodigoPrincipal = @Nova where CodigoPrincipal = @Antiga ");
                            Renomear(antiga, nova, command, "update Brindes set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update ProdutosFiliais set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update InventarioProdutos set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update InventarioProdutosTerceiros set Produto = @Nova where Produto = @Antiga ");

                            // Movement tables: items, their log, lots, exchanges and serials are
                            // repointed so history follows the new code.
                            Renomear(antiga, nova, command, "update MVItens set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update MVItensLog set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update MVLotes set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update MVTrocas set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update MVSeries set Produto = @Nova where Produto = @Antiga ");

                            // PatBens and the quality-control exam table are repointed like the
                            // others, using their Produto column.
                            Renomear(antiga, nova, command, "update PatBens set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update PcpCQExamesProdutos set Produto = @Nova where Produto = @Antiga ");

                            // Production-planning tables are repointed for laudos, engineering
                            // with its phases and inputs, plan items, budget inputs, and orders
                            // with their phases and inputs.
                            Renomear(antiga, nova, command, "update PcpCQLaudos set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update PcpEngenharias set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update PcpEngenhariasFases set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update PcpEngenhariasInsumos set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update PcpPlanosItens set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update PcpOrcamentosInsumos set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update PcpOS set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update PcpOSFases set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update PcpOSInsumos set Produto = @Nova where Produto = @Antiga ");

                            // Order compositions and order items keep their lines under the new
                            // code.
                            Renomear(antiga, nova, command, "update PedidosComposicoes set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update PedidosItens set Produto = @Nova where Produto = @Antiga ");

                            Renomear(antiga, nova, command, "update ProdutosCCustos set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update ProdutosCodigos set CodigoPrincipal = @Nova where CodigoPrincipal = @Antiga ");

                            // Compositions are repointed twice because a product can appear both
                            // as the composed product (Produto) and as a component (Componente) of
                            // another product.
                            Renomear(antiga, nova, command, "update ProdutosComposicoes set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update ProdutosComposicoes set Componente = @Nova where Componente = @Antiga ");

                            // The remaining Produtos* tables are repointed one by one.
                            // ProdutosTerceiros differs from the rest: its column is CodProduto
                            // rather than Produto.
                            Renomear(antiga, nova, command, "update ProdutosCustoCont set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update ProdutosGeminados set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update ProdutosGrades set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update ProdutosImagens set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update ProdutosLotes set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update ProdutosLotesFiliais set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update ProdutosPecas set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update ProdutosReservas set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update ProdutosSeries set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update ProdutosSeriesAnexos set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update ProdutosSeriesApontamentos set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update ProdutosTerceiros set CodProduto = @Nova where CodProduto = @Antiga ");
                            Renomear(antiga, nova, command, "update ProdutosCodigos set CodigoPrincipal = @Nova where CodigoPrincipal = @Antiga ");

                            // Price-table entries, internal and external, are repointed last among
                            // the reference updates.
                            Renomear(antiga, nova, command, "update TabPrecosProdutos set Produto = @Nova where Produto = @Antiga ");
                            Renomear(antiga, nova, command, "update TabPrecosProdutosExternos set Produto = @Nova where Produto = @Antiga ");

                            // This statement matches on Codigo rather than CodigoPrincipal, so it
                            // changes rows where the old code itself is listed as a code. It binds
                            // parameters by hand because it does not go through the helper.
                            command.CommandText = "update ProdutosCodigos set Tipo = 'EMB' where Codigo = @Antiga ";  //transformar codigos em apelido
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            command.ExecuteNonQuery();

                            // Runs after ProdutosFiliais rows were moved, so the sum sees the
                            // branch balances that belonged to the old code. Example: branch rows
                            // with 10 and 5 give Saldo 15. With no rows, coalesce turns the null
                            // sum into 0.
                            command.CommandText = "update Produtos set ";
                            command.CommandText += " Saldo = coalesce((select sum(Saldo) from ProdutosFiliais pf where pf.Produto = @Nova), 0) ";
                            command.CommandText += " where Codigo = @Nova ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            command.ExecuteNonQuery();

                            // Deletion comes last, after every reference listed above points at
                            // the new code and the new row already holds the recomputed balance.
                            command.CommandText = "delete from Produtos where Codigo = @Antiga ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            command.ExecuteNonQuery();

                            // Nothing above is permanent until this Commit. If any step throws,
                            // control jumps to the catch, and disposing the uncommitted
                            // SqlTransaction rolls every change back.
                            myTrans.Commit();
                        }
                        catch (Exception ex)
                        {
                            // Failures from the helper arrive already prefixed with its own
                            // message, so a failed update reads as this prefix, a newline, then
                            // the helper's prefix and the SQL Server message.
                            throw new Exception("ProdutoDAL - Falha na renomeação de produto. \n" + ex.Message);
                        }
                    }
                    // This point is reached only after a successful commit, because the catch
                    // always rethrows. The log call sits outside the try, so an exception from it
                    // propagates unwrapped even though the rename is already committed.
                    string alteracoes = "Renomeação de id de produto de " + antiga.Trim() + " para " + nova.Trim();
                    LoggDAL.Incluir("Produto", antiga.Trim() + ">" + nova.Trim(), "ALTE", alteracoes);
                    // "" is the success value, matching the convention Ler uses for a found
                    // record.
                    return "";
                }
            }
        }

        public static string Renomear(string antiga, string nova, SqlCommand command, string query)
        {
            try
            {
                // Replacing the text and clearing the parameters on each call lets one command run
                // the whole sequence without values from the previous statement lingering.
                command.CommandText = query;
                command.Parameters.Clear();
                // @Nova is upper-cased and trimmed, but @Antiga is only trimmed. Example: antiga "
                // a1 " and nova " b2 " bind as "a1" and "B2". A null argument throws at Trim and
                // is wrapped below.
                command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Wraps the failure with its own prefix and message text only. In the caller's try
                // this exception is caught again, so the outer message contains both prefixes.
                throw new Exception("ProdutoDAL - Falha na renomeação singular de produto. \n" + ex.Message);
            }
            // Always returns "" when the statement ran. The number of affected rows is not
            // reported, so a statement that matched zero rows looks the same as one that changed
            // many.
            return "";
        }
    }
}
