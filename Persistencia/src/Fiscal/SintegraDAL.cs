/*
 * Builds the lines of a Sintegra fiscal file for one filial and period as rows of a DataTable, and
 * validates the request parameters. Fluxo adds registers 10 and 11 first. ProcessaNotas then takes
 * each note selected by GetNotas, escriturates every item, and emits item-level 54 and 75 rows and
 * note-level 50, 51 and 53 rows. After that come the optional 57 and 74 registers, and finally 90,
 * which totals every row already present. Every builder appends Tipo, Variavel, Cont and the
 * formatted Registro text to the shared table, and the sintegra object carries the current note,
 * item and model from one call to the next.
 */
using Fiscal;
using FiscalBr.EFDFiscal;
using Modelo._Util;
using Modelo.Fiscal;
using Modelo.Fiscal.SintegraClasses;
using Persistencia._Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using static Modelo._Util.Util;
using EscreverCamposSintegra = global::Fiscal.SintegraComum.EscreverCamposSintegra;

namespace Persistencia.Fiscal
{
	public partial class SintegraDAL
	{
		/// <summary>
		/// Call order matters: MontaReg90 has to run last because it totals the rows already in
		/// tabLinhas. The result is a new table sorted by Tipo, Variavel and Cont as text. Because
		/// every type is two digits, rows come out as 10, 11, 50, 51, 53, 54 and so on up to 90,
		/// whatever order they were inserted in.
		/// </summary>
		public static DataTable Fluxo(Sintegra sintegra)
		{
			try
			{
				DataTable tabLinhas = new DataTable();

				// Tipo is the register type. Variavel orders rows within a type: it holds the note
				// number for 50, 51 and 53, the trimmed product code for 75, and is empty
				// elsewhere. Cont repeats the type, and Registro holds the finished line.
				tabLinhas.Columns.Add("Tipo",typeof(string));
				tabLinhas.Columns.Add("Variavel",typeof(string));
				tabLinhas.Columns.Add("Cont",typeof(string));
				tabLinhas.Columns.Add("Registro",typeof(string));

				// tipo 10
				MontaReg10(sintegra, tabLinhas);
				// tipo 11
				MontaReg11(sintegra, tabLinhas);
				// tipo 50 e 51
				ProcessaNotas(sintegra, tabLinhas);

				// tipo 57
				if (sintegra.GeraTipo57)
				{
					MontaReg57(sintegra, tabLinhas); 
				}

				// tipo 74
				if (sintegra.GeraTipo74)
				{
					MontaReg74(sintegra, tabLinhas);
				}

				// tipo 90
				MontaReg90(sintegra, tabLinhas);

				// The sort is textual, so within type 50 note "100" sorts before note "20".
				DataView dataView = tabLinhas.DefaultView;
				dataView.Sort = "Tipo, Variavel, Cont"; // ordenar e reordenar a fim de resolver o problema de não gerar registros de notas alteradas
				var registrosOrdenados = dataView.ToTable();

				return registrosOrdenados;
			}
			catch (Exception x)
			{
				// Only the inner message is carried forward, so a nested failure reads as a chain
				// of prefixes from outer to inner.
				throw new Exception("SintegraDAL - Falha no fluxo de Sintegra.\n" + x.Message);
			}
		}
		/// <summary>
		/// For each note, reads the full note, writes a 54 and at most one 75 per item, and sums
		/// ICMS per CFOP and rate. It then writes the note-level 50, 51 and 53 from those sums,
		/// with 51 and 53 depending on the filial's contributor flags.
		/// </summary>
		private static void ProcessaNotas(Sintegra sintegra, DataTable tabLinhas)
		{
			try
			{
				DataTable tabNotas = GetNotas(sintegra);

				string param = "";
				foreach (DataRow dr in tabNotas.Rows)
				{
					//Monta Nota
					sintegra.Nota = new Modelo.Cadastro.MV();
					sintegra.Nota.Seq = int.Parse( dr["Seq"].ToString());
					// Ler fills the note from its Seq and returns an empty string on success; any
					// other text aborts the whole file.
					param = Persistencia.Cadastro.MVDAL.Ler(sintegra.Nota);
					if (!param.Equals(""))
					{
						throw new Exception("sintegraDAL - Falha na leitura de nota na composição do registro C100 do sintegra fiscal.\n" + param);
					}
					//Criando tabela para calcular totais de itens por aliquota e realizar eventual somatório

					DataTable tabItensCfopAliquota = new DataTable();
					// Holds one row per pair of four-digit CFOP and ICMS rate, rebuilt for each
					// note; MontaReg50 writes one register 50 per row.
					tabItensCfopAliquota.Columns.Add("Cfop", typeof(string));
					tabItensCfopAliquota.Columns.Add("Aliquota", typeof(string));
					tabItensCfopAliquota.Columns.Add("ValorTotal", typeof(decimal));
					tabItensCfopAliquota.Columns.Add("BaseCalculoICMS", typeof(decimal));
					tabItensCfopAliquota.Columns.Add("ValorICMS", typeof(decimal));
					tabItensCfopAliquota.Columns.Add("IsentaNaoTributada", typeof(decimal));
					tabItensCfopAliquota.Columns.Add("Outras", typeof(decimal));
					tabItensCfopAliquota.Columns.Add("ValorContabil", typeof(decimal));

					//Somar os Impostos da nota, para enviar apenas no registro 51 e 53
					IPI vrIpi = new IPI();
					ICMR vrIcmSubstituicao = new ICMR();

					foreach (Modelo.Cadastro.MVItem x in sintegra.Nota.Itens)
					{
						// The current item is kept on sintegra because EscrituraSintegra and the
						// register builders read it from there.
						sintegra.Item = x;

						// Monta o modelo Nota Fiscal
						sintegra.Modelo = "01";

						//Monta o modelo de Conhecimento e informa cupom fiscal conforme regra de cada operação.
						if (sintegra.Nota.Fato.StartsWith("E"))
						{
							// These tests compare CFOP text. A strict lower bound plus an upper
							// bound ending in z admits codes 1252 through 1257, including longer
							// codes that begin with 1257. So 1253 becomes "06", while 1251 stays
							// "01".
							if ((((x.CFOP.Codigo.CompareTo("1251") > 0) && (x.CFOP.Codigo.CompareTo("1257z") <= 0)) ||
								((x.CFOP.Codigo.CompareTo("2251") > 0) && (x.CFOP.Codigo.CompareTo("2257z") <= 0))))
							{
								sintegra.Modelo = "06";

								//Antes da NFe existia CFOP de serviço de energia elétrica.
								if (sintegra.Nota.ProtocoloNFe.Equals(""))
								{
									// The same CFOP range yields "66" instead of "06" when the
									// note has no NFe protocol.
									sintegra.Modelo = "66"; 
								}
							}

							// The ranges do not overlap, so at most one of these tests changes the
							// model. For example, 2304 gives "22".
							if ((((x.CFOP.Codigo.CompareTo("1301") > 0) && (x.CFOP.Codigo.CompareTo("1306z") <= 0)) ||
								((x.CFOP.Codigo.CompareTo("2301") > 0) && (x.CFOP.Codigo.CompareTo("2306z") <= 0))))
							{
								sintegra.Modelo = "22"; 
							}

							// Covers entries from 1352, 2352 or 3352 up to the matching 1360, 2360
							// or 3360, inclusive.
							if ((((x.CFOP.Codigo.CompareTo("1351") > 0) && (x.CFOP.Codigo.CompareTo("1360z") <= 0)) ||
								((x.CFOP.Codigo.CompareTo("2351") > 0) && (x.CFOP.Codigo.CompareTo("2360z") <= 0)) ||
									((x.CFOP.Codigo.CompareTo("3351") > 0) && (x.CFOP.Codigo.CompareTo("3360z") <= 0))))
							{
								sintegra.Modelo = "08"; 
							}
						}
						else
						{
							// For notes whose Fato does not start with E, only the 5351 to 5360
							// family and its 6 and 7 counterparts change the model, to "08"; every
							// other item stays "01".
							if ((((x.CFOP.Codigo.CompareTo("5350") > 0) && (x.CFOP.Codigo.CompareTo("5360z") <= 0)) ||
								((x.CFOP.Codigo.CompareTo("6350") > 0) && (x.CFOP.Codigo.CompareTo("6360z") <= 0)) ||
									((x.CFOP.Codigo.CompareTo("7350") > 0) && (x.CFOP.Codigo.CompareTo("7360z") <= 0))))
							{
								sintegra.Modelo = "08";
							}
						}

						// Keeps the first four characters; "5102" gives 5102. A shorter or
						// non-numeric code throws and aborts the file.
						int Cfop = int.Parse(x.CFOP.Codigo.Substring(0, 4));

						//Realizar a escrituração dos itens --
						EscrituracaoItem escrituracaoitem = new EscrituracaoItem();
						escrituracaoitem.SeqItem = x.Seq;
						escrituracaoitem.Valor = x.Valor;

						// Takes the first imposto coded ICMR, or 0 if there is none; this value is
						// added into the per-rate total below.
						decimal vrIcmsR = 0;
						foreach (Modelo.Cadastro.MVImposto mvi in x.Impostos)
						{
							if (mvi.CodImposto.Equals("ICMR"))
							{
								vrIcmsR = mvi.Valor;
								break;
							}
						}
						escrituracaoitem.VrDesconto = x.DescontoParteValor;
						escrituracaoitem.CFOP       = x.CFOP.Codigo;
						escrituracaoitem.Natureza   = x.Produto.Natureza;

						// The ICMS, IPI and ICMR values read from escrituracaoitem below are only
						// available after this call, so it must precede MontaReg75 and the totals.
						EscrituraDAL.EscrituraNota(escrituracaoitem);
						EscrituraDAL.EscrituraSintegra(sintegra);

						//Fim da Escrituração -//--

						//Executa a montagem do Registro 54 --											
						sintegra.Item = x;
						MontaReg54(sintegra, tabLinhas);

						//Executa a montagem do Registro 75 -> histórico de itens sintegra --											
						MontaReg75(sintegra, tabLinhas, escrituracaoitem);

						//Totalizando tributos por alíquota --
						decimal ICMS_Aliquota;
						decimal ICMS_ValorBase;
						decimal ICMS_Imposto;
						decimal ICMS_Isento;
						decimal ICMS_Outras;
						decimal ICMS_BaseCalculo;
						decimal ICMS_VrContabil;

						ICMS_Aliquota = escrituracaoitem.ICMS.Aliquota;
						// The total column is the ICMS base plus the ICMR value, for example 100 +
						// 10 = 110. For CST 60 it is replaced by Outros, so Outros of 50 gives 50.
						ICMS_ValorBase = escrituracaoitem.ICMS.BaseCalculo + vrIcmsR;

						if (escrituracaoitem.ICMS.CST.Equals("60"))
						{
							ICMS_ValorBase = escrituracaoitem.ICMS.Outros;
						}
						ICMS_Imposto = escrituracaoitem.ICMS.VrImposto;
						ICMS_Isento = escrituracaoitem.ICMS.Isento;
						ICMS_Outras = escrituracaoitem.ICMS.Outros;
						ICMS_BaseCalculo = escrituracaoitem.ICMS.BaseCalculo;
						ICMS_VrContabil = escrituracaoitem.ICMS.VrContabil;
						bool encontrada = false;
						// A linear search for the CFOP and rate pair. The rate is compared as
						// text, so 18 and 18.00 would land in separate rows. On a match, only the
						// running columns are summed; BaseCalculoICMS keeps the value from the
						// row's first item.
						if (tabItensCfopAliquota.Rows.Count > 0)
						{
							for (int i = 0; i < tabItensCfopAliquota.Rows.Count; i++)
							{
								if ((tabItensCfopAliquota.Rows[i]["Cfop"].ToString().Equals(Cfop.ToString())) &&
									(tabItensCfopAliquota.Rows[i]["Aliquota"].ToString().Equals(ICMS_Aliquota.ToString())))
								{
									tabItensCfopAliquota.Rows[i]["ValorICMS"] = ICMS_Imposto + decimal.Parse(tabItensCfopAliquota.Rows[i]["ValorICMS"].ToString());
									tabItensCfopAliquota.Rows[i]["IsentaNaoTributada"] = ICMS_Isento + decimal.Parse(tabItensCfopAliquota.Rows[i]["IsentaNaoTributada"].ToString());
									tabItensCfopAliquota.Rows[i]["Outras"] = ICMS_Outras + decimal.Parse(tabItensCfopAliquota.Rows[i]["Outras"].ToString());
									tabItensCfopAliquota.Rows[i]["ValorContabil"] = ICMS_VrContabil + decimal.Parse(tabItensCfopAliquota.Rows[i]["ValorContabil"].ToString());
									tabItensCfopAliquota.Rows[i]["ValorTotal"] = ICMS_ValorBase + decimal.Parse(tabItensCfopAliquota.Rows[i]["ValorTotal"].ToString());
									encontrada = true;
									break;
								}
							}
						}
						// The first item for a pair creates the row, with column values in the
						// table's declared order.
						if (!encontrada)
						{
							tabItensCfopAliquota.Rows.Add(
																	Cfop.ToString(),
																	ICMS_Aliquota.ToString(),
																	ICMS_ValorBase,
																	ICMS_BaseCalculo,
																	ICMS_Imposto,
																	ICMS_Isento,
																	ICMS_Outras,
																	ICMS_VrContabil);
						}


						//Totalizar os valores de Impostos para ser montados no Reg51 e Reg53

						vrIpi.VrImposto += escrituracaoitem.IPI.VrImposto;
						vrIpi.Isento += escrituracaoitem.IPI.Isento;
						vrIpi.Outros += escrituracaoitem.IPI.Outros;

						vrIcmSubstituicao.BaseCalculo += escrituracaoitem.ICMR.BaseCalculo;
						vrIcmSubstituicao.VrImposto += escrituracaoitem.ICMR.VrImposto;
					}

					//Acumulador de despesas acessórias - acumular todos os itens com codigo movitensauxiliar = 991 (Montar e escrever após todos os itens do sintegra)
					if (sintegra.Nota.VrDespesaDentro > 0)
					{
						Sintegra sintegraacessorio = new Sintegra();
						sintegraacessorio.Nota = sintegra.Nota;
						sintegraacessorio.Item = sintegra.Item;
						sintegraacessorio.Item.Item = 991;
						sintegraacessorio.Item.CodSecundario = "";
						sintegraacessorio.Item.Quantidade = 0;
						sintegraacessorio.Item.Valor = 0;
						sintegraacessorio.Item.Desconto = sintegra.Nota.VrDespesaDentro;
						sintegraacessorio.ICMS = new Modelo.Cadastro.MVImposto();
                        sintegraacessorio.ICMR = new Modelo.Cadastro.MVImposto();
                        sintegraacessorio.IPI = new Modelo.Cadastro.MVImposto();
                        sintegraacessorio.ICMS.OrigemFiscal = "";
						sintegraacessorio.ICMS.CodCST = "";
						MontaReg54(sintegraacessorio, tabLinhas);
					}


					// The model left by the note's last item decides whether registers 50, 51 and
					// 53 are written and which model they carry.
					if ((sintegra.Modelo == "01") || (sintegra.Modelo == "06") || (sintegra.Modelo == "21") || (sintegra.Modelo == "22"))
					{
						//Montar Reg50
						MontaReg50(sintegra, tabLinhas, tabItensCfopAliquota);

						// Register 51 is written only for an IPI-contributor filial, marked "S".
						if (sintegra.Filial.ContribuinteIPI == "S")
						{
							MontaReg51(sintegra, tabLinhas, vrIpi);
						}

						//Montar Reg53
						if (sintegra.Filial.ContribuinteST == "S")
						{
							// Register 53 needs both an ST-contributor filial and a positive
							// accumulated ST base; a note with no ICMR base gets none.
							if (vrIcmSubstituicao.BaseCalculo > 0)
							{
								MontaReg53(sintegra, tabLinhas, vrIcmSubstituicao);
							}
						}
					}
				}

			}
			catch (Exception x)
			{
				throw new Exception("SintegraDAl - Falha no Processamento de Notas do Sintegra.\n" + x.Message);
			}
		}
		/// <summary>
		/// Writes the header register from the filial's identity and the period, using fixed
		/// finality, structure and nature codes; its Variavel is empty.
		/// </summary>
		public static void MontaReg10(Sintegra sintegra, DataTable tabLinhas)
		{
			try
			{
				Registro10 r10 = new Registro10(
																			sintegra.Filial.CNPJ,
																			sintegra.Filial.InscricaoEstadual,
																			sintegra.Filial.RazaoFiscal,
																			sintegra.Filial.Variante.Cidade,
																			sintegra.Filial.Variante.Estado,
																			sintegra.Filial.Variante.TelefoneOutros,
																			sintegra.DataInicial,
																			sintegra.DataFinal,
																			CodFinalidadeArquivo.Normal,
																			CodEstruturaArquivo.Anual, // 3 ANUAL COM CONVENIO ICMS
																			CodNaturezaOperacoes.todosOsRegistros);
				// Accents and special characters are stripped from the formatted line before
				// storing it.
				string strREgistro = UtilPersistencia.ObterStringSemAcentosECaracteresEspeciais(EscreverCamposSintegra.EscreverCampos(r10));

				tabLinhas.Rows.Add(new String[4] { "10", "", "10", strREgistro });
			}
			catch (Exception x)
			{
				throw new Exception("SintegraDAl - Falha na montagem do registro 10 arquivo digital do Sintegra.\n" + x.Message);
			}
		}
		/// <summary>
		/// Writes the filial address and responsible-person register that follows the header.
		/// </summary>
		public static void MontaReg11(Sintegra sintegra, DataTable tabLinhas)
		{
			try
			{
				Registro11 r11 = new Registro11(
																			sintegra.Filial.Variante.Logradouro,
																			sintegra.Filial.Variante.Numero.ToString(),
																			sintegra.Filial.Variante.Complemento,
																			sintegra.Filial.Variante.Bairro,
																			sintegra.Filial.Variante.CEP,
																			sintegra.Filial.NomeResponsavel,
																			sintegra.Filial.Variante.TelefonePrincipal);

				string strREgistro = UtilPersistencia.ObterStringSemAcentosECaracteresEspeciais(EscreverCamposSintegra.EscreverCampos(r11));


				tabLinhas.Rows.Add(new String[4] { "11", "", "11", strREgistro });
			}
			catch (Exception x)
			{
				throw new Exception("SintegraDAl - Falha na montagem do registro 11  do arquivo digital do Sintegra.\n" + x.Message);
			}
		}
		/// <summary>
		/// Writes one register 50 for each CFOP and rate row of the current note. The note's
		/// identification fields repeat on every line.
		/// </summary>
		public static void MontaReg50(Sintegra sintegra, DataTable tabLinhas, DataTable tabItensCfopAliquota)
		{
			// One instance is reused across rows; every field is reassigned on each pass before it
			// is written.
			Registro50 r50 = new Registro50();
			try
			{
				foreach (DataRow dr in tabItensCfopAliquota.Rows)
				{
					r50.Cnpj = sintegra.Nota.Agente.CNPJ;
					r50.InscrEstadual = sintegra.Nota.Agente.InscricaoEstadual;
					r50.Uf = sintegra.Nota.Agente.Estado;
					r50.DataEmissaoRecebimento = sintegra.Nota.DataEntSai;
					r50.Modelo = int.Parse(sintegra.Modelo);
					// A series code of "0" is written as an empty series.
					r50.Serie = sintegra.Nota.Serie.Codigo == "0" ? "" : sintegra.Nota.Serie.Codigo;
					// Note numbers longer than six digits keep only their last six. For example,
					// 1234567 is written as 234567.
					if (sintegra.Nota.Numero.ToString().Length > 6)
					{
						r50.Numero = int.Parse(sintegra.Nota.Numero.ToString().Substring(sintegra.Nota.Numero.ToString().Length - 6));
					}
					else
					{
						r50.Numero = sintegra.Nota.Numero;
					}
					r50.Emitente = sintegra.Nota.FlagEmissao;
					// The register total adds the exempt amount to the row's total column. For
					// example, 110 + 5 gives 115.
					r50.ValorTotal = decimal.Parse(dr["ValorTotal"].ToString()) + decimal.Parse(dr["IsentaNaoTributada"].ToString());
					// Status "C" is written as situation "S"; any other status is written as "N".
					r50.SituacaoNotaFiscal = sintegra.Nota.Status.Equals("C") ? "S" : "N";
					r50.Cfop = int.Parse(dr["Cfop"].ToString());
					// The base is the total minus Outras, so 110 − 0 = 110. Under CST 60 the total
					// equals Outros, so the base becomes 0. It is forced to 0 when the rate is
					// zero.
					r50.BaseCalculoIcms = decimal.Parse(dr["ValorTotal"].ToString()) - decimal.Parse(dr["Outras"].ToString());
					if (decimal.Parse(dr["Aliquota"].ToString()).Equals(0))
					{
						r50.BaseCalculoIcms = 0;
					}
					r50.AliquotaIcms = decimal.Parse(dr["Aliquota"].ToString());
					r50.ValorIcms = decimal.Parse(dr["ValorICMS"].ToString());
					r50.ValorIsentaOuNaoTributadas = decimal.Parse(dr["IsentaNaoTributada"].ToString());
					r50.ValorOutras = decimal.Parse(dr["Outras"].ToString());

					string strRegistro = EscreverCamposSintegra.EscreverCampos(r50);

					// The note number, rather than the truncated one, goes into Variavel so the
					// note's 50 lines sort together.
					tabLinhas.Rows.Add(new String[4] { "50", sintegra.Nota.Numero.ToString(), "50", strRegistro });

				}
			}
			catch (Exception x)
			{
				throw new Exception("SintegraDAl - Falha na montagem do registro 50  do arquivo digital do Sintegra.\n" + x.Message);
			}
		}
		/// <summary>
		/// Writes one IPI register per note from the summed IPI amounts. The total is the note
		/// value, and the CFOP comes from the last item processed.
		/// </summary>
		public static void MontaReg51(Sintegra sintegra, DataTable tabLinhas, IPI vrIpi)
		{
			Registro51 r51 = new Registro51();
			try
			{
				r51.Cnpj = sintegra.Nota.Agente.CNPJ;
				r51.InscrEstadual = sintegra.Nota.Agente.InscricaoEstadual;
				r51.DataEmissaoRecbto = sintegra.Nota.DataEntSai;
				r51.Uf = sintegra.Nota.Agente.Estado;
				r51.Serie = sintegra.Nota.Serie.Codigo == "0" ? "" : sintegra.Nota.Serie.Codigo; // Ex: 105
				if (sintegra.Nota.Numero.ToString().Length > 6)
				{
					r51.Numero = int.Parse(sintegra.Nota.Numero.ToString().Substring(sintegra.Nota.Numero.ToString().Length - 6));
				}
				else
				{
					r51.Numero = sintegra.Nota.Numero;
				}

				// sintegra.Item still holds the note's last item at this point, so its CFOP is the
				// one written.
				r51.Cfop = int.Parse(sintegra.Item.CFOP.Codigo.Substring(0, 4));
				r51.VlTotal = sintegra.Nota.Valor;
				r51.VlIpi = vrIpi.VrImposto;
				r51.VlIsentaNTribIpi = vrIpi.Isento;
				r51.VlOutrasIpi = vrIpi.Outros;
				r51.Situacao = sintegra.Nota.Status.Equals("C") ? "S" : "N";

				string strRegistro = EscreverCamposSintegra.EscreverCampos(r51);

				tabLinhas.Rows.Add(new String[4] { "51", sintegra.Nota.Numero.ToString(), "51", strRegistro });

			}
			catch (Exception x)
			{
				throw new Exception("SintegraDAl - Falha na montagem do registro 51  do arquivo digital do Sintegra.\n" + x.Message);
			}
		}
		/// <summary>
		/// Writes one ST register per note from the summed ICMR base and amount. Accessory expenses
		/// are written as 0 and the antecipação code is left blank.
		/// </summary>
		public static void MontaReg53(Sintegra sintegra, DataTable tabLinhas, ICMR vrIcmR)
		{
			Registro53 r53 = new Registro53();
			try
			{
				r53.Cnpj = sintegra.Nota.Agente.CNPJ;
				r53.InscrEstadual = sintegra.Nota.Agente.InscricaoEstadual;
				r53.DataEmissaoRecbto = sintegra.Nota.DataEntSai;
				r53.Modelo = int.Parse(sintegra.Modelo);
				r53.Uf = sintegra.Nota.Agente.Estado;
				r53.Serie = sintegra.Nota.Serie.Codigo == "0" ? "" : sintegra.Nota.Serie.Codigo; // Ex: 105
				if (sintegra.Nota.Numero.ToString().Length > 6)
				{
					r53.Numero = int.Parse(sintegra.Nota.Numero.ToString().Substring(sintegra.Nota.Numero.ToString().Length - 6));
				}
				else
				{
					r53.Numero = sintegra.Nota.Numero;
				}
				// As in register 51, the CFOP is taken from the last item processed for the note.
				r53.Cfop = int.Parse(sintegra.Item.CFOP.Codigo.Substring(0, 4));
				r53.Emitente = sintegra.Nota.FlagEmissao;
				r53.BaseIcmsSt = vrIcmR.BaseCalculo;
				r53.VlIcmsRetido = vrIcmR.VrImposto;
				r53.VlDespesasAcessorias = 0;
				r53.Situacao = sintegra.Nota.Status.Equals("C") ? "S" : "N";
				r53.CodigoAntecipacao = "";

				string strRegistro = EscreverCamposSintegra.EscreverCampos(r53);

				tabLinhas.Rows.Add(new String[4] { "53", sintegra.Nota.Numero.ToString(), "53", strRegistro });
			}
			catch (Exception x)
			{
				throw new Exception("SintegraDAl - Falha na montagem do registro 53  do arquivo digital do Sintegra.\n" + x.Message);
			}
		}
		/// <summary>
		/// Writes one product line per item. ICMS and IPI are read from sintegra's own ICMS and IPI
		/// properties rather than from the escrituração result, so the caller must have set them.
		/// </summary>
		private static void MontaReg54(Sintegra sintegra, DataTable tabLinhas)
		{
			try
			{
				Modelo.Cadastro.MV movimento = sintegra.Nota;
				Modelo.Cadastro.MVItem mvitem = sintegra.Item;

				Registro54 r54 = new Registro54();
				r54.Cnpj = movimento.Agente.CNPJ;
				r54.Modelo = int.Parse(sintegra.Modelo);
                r54.Serie = movimento.Serie.Codigo == "0" ? "" : movimento.Serie.Codigo;
                if (sintegra.Nota.Numero.ToString().Length > 6)
				{
					r54.Numero = int.Parse(sintegra.Nota.Numero.ToString().Substring(sintegra.Nota.Numero.ToString().Length - 6));
				}
				else
				{
					r54.Numero = sintegra.Nota.Numero;
				}

				r54.Cfop = int.Parse(mvitem.CFOP.Codigo.Substring(0, 4));
				// Origin and CST are joined as text, for example "0" + "00" gives "000".
				r54.Cst = sintegra.ICMS.OrigemFiscal + sintegra.ICMS.CodCST;
				r54.NumeroItem = mvitem.Item;
				r54.CodProdutoServico = mvitem.CodSecundario;
				r54.Quantidade = mvitem.Quantidade;
				r54.VlProdutoServico = mvitem.Valor;
				// The absolute value is written, so a negative discount appears as a positive
				// amount.
				r54.VlDescontoDespesaAc = System.Math.Abs(mvitem.Desconto);
				r54.BaseCalculoIcms = sintegra.ICMS.VrBase;
				r54.BaseCalculoIcmsSt = 0;
				r54.VlIpi = sintegra.IPI.Valor;
				r54.AliquotaIcms = sintegra.ICMS.Aliquota;
				// A zero ICMS rate blanks the base, matching the rule in register 50.
				if (r54.AliquotaIcms == 0)
				{
					r54.BaseCalculoIcms = 0;
				}
				string strRegistro = UtilPersistencia.ObterStringSemAcentosECaracteresEspeciais(EscreverCamposSintegra.EscreverCampos(r54));

				tabLinhas.Rows.Add(new String[4] { "54", "", "54", strRegistro });
			}
			catch (Exception x)
			{
				throw new Exception("SintegraDAl - Falha na montagem do registro 54  do arquivo digital do Sintegra.\n" + x.Message);
			}
		}
		/// <summary>
		/// Writes one inventory register per product returned for the filial at DataSaldo, valued
		/// at cost, possession "P" and owned by the filial itself.
		/// </summary>
		private static void MontaReg74(Sintegra sintegra, DataTable tabLinhas)
		{
			try
			{
				InventarioProdutos inventarioProduto = new InventarioProdutos();
                inventarioProduto.Filial = sintegra.Filial.Codigo;
                inventarioProduto.Data = sintegra.DataSaldo;

                List<InventarioProdutos> lista = new List<InventarioProdutos>();

                lista = InventarioProdutosDAL.Ler(inventarioProduto);
                
               foreach (InventarioProdutos inventarioProdutos in lista)
                {
                        Registro74 r74 = new Registro74();
                        r74.DataInventario = sintegra.DataSaldo;
                        r74.CodigoProduto = inventarioProdutos.CodProduto;
                        r74.Quantidade = inventarioProdutos.Saldo;
                        r74.ValorProduto = inventarioProdutos.Custo;
                        r74.CodigoPosseMerc = "P";
                        r74.CnpjProprietario = sintegra.Filial.CNPJ;
                        r74.InscrEstadualProprietario = sintegra.Filial.InscricaoEstadual;
                        r74.UfProprietario = sintegra.Filial.Variante.Estado;

                        string strRegistro = UtilPersistencia.ObterStringSemAcentosECaracteresEspeciais(EscreverCamposSintegra.EscreverCampos(r74));

                        tabLinhas.Rows.Add(new String[4] { "74", "", "74", strRegistro });
                    } 
            }
			catch (Exception x)
			{
				throw new Exception("SintegraDAl - Falha na montagem do registro 74  do arquivo digital do Sintegra.\n" + x.Message);
			}
		}
		/// <summary>
		/// Writes at most one product register per trimmed product code across the whole file. The
		/// first item seen for a code sets its rates and description.
		/// </summary>
		private static void MontaReg75(Sintegra sintegra, DataTable tabLinhas, EscrituracaoItem escrituracaoitem)
		{
			try
			{
				Modelo.Cadastro.MVItem mvitem = sintegra.Item;

				// Verifica se existe no registro, se não inclui
				bool encontrado = false;
				// Scans every row in the table so far; a type-75 row whose Variavel equals the
				// trimmed code means the product is already listed.
				for (int i = 0; i < tabLinhas.Rows.Count; i++)
				{
					if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("75"))
					{
						if (tabLinhas.Rows[i]["Variavel"].ToString().Equals(mvitem.CodSecundario.Trim()))
						{
							encontrado = true;
							break;
						}
					}
				}
				if (encontrado)
				{
					return;
				}
				
				Registro75 r75 = new Registro75();
				r75.DataInicial = sintegra.DataInicial;
				r75.DataFinal = sintegra.DataFinal;
				r75.CodItem = mvitem.CodSecundario;
				r75.CodNcm = mvitem.Produto.NCM.Codigo;
				// Each run of characters outside ASCII letters and digits becomes one space. For
				// example, "CAFÉ-500g" becomes "CAF 500g".
				r75.Descricao = Regex.Replace(mvitem.Nome, "[^0-9a-zA-Z]+", " ");
				r75.UnidadeMedida = mvitem.Unidade;
				r75.AliquotaIpi = escrituracaoitem.IPI.Aliquota;
				r75.AliquotaIcms = escrituracaoitem.ICMS.Aliquota;
				// The base reduction comes from sintegra's ICMS rather than from the escrituração
				// item.
				r75.ReducaoBaseIcms = sintegra.ICMS.VrRedBase;
				r75.BaseCalculoSt = 0;

				string strRegistro = UtilPersistencia.ObterStringSemAcentosECaracteresEspeciais(EscreverCamposSintegra.EscreverCampos(r75));

				tabLinhas.Rows.Add(new String[4] { "75", mvitem.CodSecundario.Trim(), "75", strRegistro });
			}
			catch (Exception x)
			{
				throw new Exception("SintegraDAl - Falha na montagem do registro 75 arquivo digital do Sintegra.\n" + x.Message);
			}
		}
		/// <summary>
		/// Totals are built from a sorted copy of every row present when it runs. The 90 row itself
		/// is appended afterward, so it is not part of its own totals.
		/// </summary>
		private static void MontaReg90(Sintegra sintegra, DataTable tabLinhas)
		{
			try
			{
				DataView dataView = tabLinhas.DefaultView;
				// Setting Sort here also sorts tabLinhas' DefaultView; Fluxo applies the same sort
				// again afterward.
				dataView.Sort = "Tipo, Variavel, Cont"; // ordenar e reordenar a fim de resolver o problema de não gerar registros de notas alteradas
				var registrosOrdenados = dataView.ToTable();
				List<String> regitrosTotalizados = new List<string>();
				for (int i=0;i<registrosOrdenados.Rows.Count;i++)
				{
					regitrosTotalizados.Add(registrosOrdenados.Rows[i]["Registro"].ToString());
				}
				Registro90 r90 = new Registro90(sintegra.Filial.CNPJ, sintegra.Filial.InscricaoEstadual, regitrosTotalizados);

				// Registro90 produces the finished totals text from the list of lines passed to
				// its constructor.
				string strRegistro = r90.EscreverRegistro90();

				tabLinhas.Rows.Add(new String[4] { "90", "", "90", strRegistro });
			}
			catch (Exception x)
			{
				throw new Exception("SintegraDAl - Falha na montagem do registro 90  do arquivo digital do Sintegra.\n" + x.Message);
			}
		}
		/// <summary>
		/// Returns the inventory for the filial at DataSaldo, the same query MontaReg74 builds
		/// inline.
		/// </summary>
		private static List<InventarioProdutos> GetInventario(Sintegra sintegra)
		{
			InventarioProdutos inventario = new InventarioProdutos();
			inventario.Filial = sintegra.Filial.Codigo;
			inventario.Data = sintegra.DataSaldo;

			return InventarioProdutosDAL.Ler(inventario);
		}
		/// <summary>
		/// Selects the period's notes for the filial and returns the first result table;
		/// ProcessaNotas reads only the Seq column.
		/// </summary>
		public static DataTable GetNotas(Sintegra sintegra)
		{
			try
			{
                string sql = "";
                sql += " select ";
                sql += "   MV.Seq,   ";
                // The inutilização number, installment count, first due date, freight, insurance,
                // other in-invoice expenses and book-fiscal texts are computed per note through
                // correlated subqueries.
                sql += "   coalesce(MVInutilizacoes.Numero, 0) as Inutilizacoes,  ";
                sql += "   (select count(*) from Contas where Contas.SeqNota = MV.Seq) as Prestacoes,  ";
                sql += "   (select coalesce(min(Contas.DataVencimento), getdate()) from Contas where Contas.SeqNota = MV.Seq) as PrimeiroVencimento,  ";
                sql += " (select coalesce(sum(MVDespesas.Valor), 0) from MVDespesas, Despesas  ";
                sql += "   where Despesas.Codigo = MVDespesas.Codigo  ";
                sql += "     and Despesas.Tipo = 'FRETE'  ";
                sql += "     and MVDespesas.SeqNota = MV.Seq    ";
                sql += "     and MVDespesas.FlagDentroFora = 'D') as Frete,  ";
                sql += " (select coalesce(sum(MVDespesas.Valor), 0) from MVDespesas, Despesas  ";
                sql += "   where Despesas.Codigo = MVDespesas.Codigo  ";
                sql += "     and Despesas.Tipo = 'SEGURO'  ";
                sql += "     and MVDespesas.SeqNota = MV.Seq    ";
                sql += "     and MVDespesas.FlagDentroFora = 'D') as Seguro,  ";
                sql += " (select coalesce(sum(MVDespesas.Valor), 0) from MVDespesas, Despesas  ";
                sql += "   where Despesas.Codigo = MVDespesas.Codigo  ";
                sql += "     and Despesas.Tipo not in ('SEGURO', 'FRETE')  ";
                sql += "     and MVDespesas.Seqnota = MV.Seq    ";
                sql += "     and MVDespesas.FlagDentroFora = 'D') as 'OutrasDespesas',   ";
                sql += "  coalesce(LFTextos.Descricao, '') as LFTexto,    ";
                sql += "  coalesce(LFObservacoes.Descricao, '') as LFObservacao   ";
                sql += "   from MV  ";
                sql += "  inner join Series on Series.Codigo = mv.Serie ";
                sql += "    left join MVInutilizacoes  ";
                sql += "            on MV.Filial = MVInutilizacoes.Filial  ";
                sql += "           and MV.Numero = MVInutilizacoes.Numero  ";
                sql += "           and MV.Serie  = MVInutilizacoes.Serie ";
                sql += "           and MVInutilizacoes.Operacao = '04' ";
                sql += "     left join MVDeducoes ";
                sql += "            on MV.Seq = MVDeducoes.SeqNota ";
                sql += "     left join MVInformacoesAdicionais  ";
                sql += "            on MV.Seq = MVInformacoesAdicionais.SeqNota ";
                sql += "     left join LFTextos ";
                sql += "            on MV.CodTextoLivroFiscal = LFTextos.Codigo ";
                sql += "     left join LFObservacoes ";
                sql += "            on MV.CodTextoInfFisco = LFObservacoes.codigo ";
                // Service notes of species NFSE are excluded, and only series marked Estadual 'S'
                // are kept through the inner join and the filter below.
                sql += " where MV.EspecieNota <> 'NFSE' ";
                // Single quotes in the filial code are doubled before it is embedded in the SQL
                // text.
                sql += "   and MV.Filial = '" + sintegra.Filial.Codigo.Trim().Replace("'", "''") + "'  ";
                sql += "  and ( ";
                // Outgoing SAI and STF notes are selected by issue date; incoming ENT and ETF
                // notes by entry date. The range runs from midnight on DataInicial to 23:59:59 on
                // DataFinal.
                sql += "    (MV.Fato = 'SAI' and MV.DataEmissao between '" + sintegra.DataInicial.ToString("yyyyMMdd") + "' and '" + sintegra.DataFinal.ToString("yyyyMMdd 23:59:59") + "') or ";
                sql += "    (MV.Fato = 'ENT' and MV.DataEntSai  between '" + sintegra.DataInicial.ToString("yyyyMMdd") + "' and '" + sintegra.DataFinal.ToString("yyyyMMdd 23:59:59") + "') or ";
                sql += "    (MV.Fato = 'STF' and MV.DataEmissao between '" + sintegra.DataInicial.ToString("yyyyMMdd") + "' and '" + sintegra.DataFinal.ToString("yyyyMMdd 23:59:59") + "') or ";
                sql += "    (MV.Fato = 'ETF' and MV.DataEntSai  between '" + sintegra.DataInicial.ToString("yyyyMMdd") + "' and '" + sintegra.DataFinal.ToString("yyyyMMdd 23:59:59") + "')  ";
                sql += "    ) ";
                sql += " and Series.Estadual  = 'S' ";
                // Notes are ordered by entry or exit date, then fato, series, number and Seq,
                // which sets the order rows are appended to tabLinhas.
                sql += "  Order by mv.dataentsai , mv.fato, mv.serie, mv.numero, mv.seq  ";

                DataSet tabNotas = new DataSet();
				Persistencia.Cadastro.PesquisaDAL.Pesquisar(sql, tabNotas, null);
				return tabNotas.Tables[0];
			}
			catch (Exception x)
			{
				throw new Exception("SintegraDAL - Falha na coleta de notas do Sintegra.\n" + x.Message);
			}
		}

		/// <summary>
		/// Checks only the filial and the finality and concatenates their messages; an empty result
		/// means both passed.
		/// </summary>
		public static string Consistir(Sintegra sintegra)
		{
			string strErro = "";
			strErro += ConsistirFilial(sintegra.Filial.Codigo);
			strErro += ConsistirFinalidade(sintegra.Finalidade);
			return strErro;

		}
		/// <summary>
		/// Returns an empty string when FilialDAL finds the code, otherwise a message that echoes
		/// it.
		/// </summary>
		public static string ConsistirFilial(string x)
		{
			string s = "";
			if (!Persistencia.Cadastro.FilialDAL.Existe(x))
			{
				s = "Filial inválida. " + x + Environment.NewLine;
			}
			return s;
		}
		/// <summary>
		/// A non-empty result from ConsistirFaixa against Sintegra.TiposFinalidadesValidos marks
		/// the finality as invalid.
		/// </summary>
		public static string ConsistirFinalidade(string x)
		{
			string strRetorno = "";
			if (!Modelo._Util.Util.ConsistirFaixa(x, Sintegra.TiposFinalidadesValidos).Equals(""))
				strRetorno = "Finalidade inválida.  " + x + Environment.NewLine;

			return strRetorno;
		}
		/// <summary>
		/// Each contador validator follows the same pattern: a non-empty result from the Util
		/// check, called here with 60, produces a newline-ended message that includes the input.
		/// </summary>
		public static string ConsistirContadorNome(string x)
		{
			string strRetorno = "";
			if (!Modelo._Util.Util.ConsistirAlfa(x, 60).Equals(""))
				strRetorno = "Nome do contador inválido.  " + x + Environment.NewLine;

			return strRetorno;
		}
		public static string ConsistirContadorCPFCNPJ(string x)
		{
			string strRetorno = "";
			// Same pattern, with 14 passed to ConsistirAlfa.
			if (!Modelo._Util.Util.ConsistirAlfa(x, 14).Equals(""))
				strRetorno = "CPF/CNPJ do contador inválido.  " + x + Environment.NewLine;

			return strRetorno;
		}
		public static string ConsistirContadorCRC(string x)
		{
			string strRetorno = "";
			// Same pattern, with 15 passed to ConsistirAlfa.
			if (!Modelo._Util.Util.ConsistirAlfa(x, 15).Equals(""))
				strRetorno = "CRC do contador inválido.  " + x + Environment.NewLine;

			return strRetorno;
		}
		public static string ConsistirContadorCEP(string x)
		{
			string strRetorno = "";
			// Same pattern, with 8 passed to ConsistirAlfa.
			if (!Modelo._Util.Util.ConsistirAlfa(x, 8).Equals(""))
				strRetorno = "CEP do contador inválido.  " + x + Environment.NewLine;

			return strRetorno;
		}
		public static string ConsistirContadorEndereco(string x)
		{
			string strRetorno = "";
			if (!Modelo._Util.Util.ConsistirAlfa(x, 60).Equals(""))
				strRetorno = "Endereço do contador inválido.  " + x + Environment.NewLine;

			return strRetorno;
		}
		public static string ConsistirContadorNumero(string x)
		{
			string strRetorno = "";
			// Same pattern, with 10 passed to ConsistirAlfa.
			if (!Modelo._Util.Util.ConsistirAlfa(x, 10).Equals(""))
				strRetorno = "Número do endereço do contador inválido.  " + x + Environment.NewLine;

			return strRetorno;
		}
		/// <summary>
		/// Unlike its siblings, this one uses ConsistirAlfaBranco, with 60.
		/// </summary>
		public static string ConsistirContadorComplemento(string x)
		{
			string strRetorno = "";
			if (!Modelo._Util.Util.ConsistirAlfaBranco(x, 60).Equals(""))
				strRetorno = "Complemento do endereço do contador inválido.  " + x + Environment.NewLine;

			return strRetorno;
		}
		public static string ConsistirContadorBairro(string x)
		{
			string strRetorno = "";
			if (!Modelo._Util.Util.ConsistirAlfa(x, 60).Equals(""))
				strRetorno = "Bairro do contador inválido.  " + x + Environment.NewLine;

			return strRetorno;
		}
		public static string ConsistirContadorTelefone(string x)
		{
			string strRetorno = "";
			// Same pattern, with 11 passed to ConsistirAlfa.
			if (!Modelo._Util.Util.ConsistirAlfa(x, 11).Equals(""))
				strRetorno = "Telefone do contador inválido.  " + x + Environment.NewLine;

			return strRetorno;
		}
		public static string ConsistirContadorCodMunicipio(string x)
		{
			string strRetorno = "";
			// Same pattern, with 7 passed to ConsistirAlfa.
			if (!Modelo._Util.Util.ConsistirAlfa(x, 7).Equals(""))
				strRetorno = "Código do município do contador inválido.  " + x + Environment.NewLine;

			return strRetorno;
		}
		public static string ConsistirContadorEMail(string x)
		{
			string strRetorno = "";
			if (!Modelo._Util.Util.ConsistirAlfa(x, 60).Equals(""))
				strRetorno = "EMail do contador inválido.  " + x + Environment.NewLine;

			return strRetorno;
		}
	}
}
