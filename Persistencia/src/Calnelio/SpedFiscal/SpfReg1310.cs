using System;

using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{

    /// <summary>
    /// One tank's fuel movement, child of an SpfReg1300 record through ID_PAI.
    /// </summary>
    public class SpfReg1310
    {
        /// <summary>
        /// Código interno universal
        /// {ID Univ.Reg.}
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// FK do Registro SpfReg1300
        /// SpfReg1300.ID
        /// {ID Univ.Pai}
        /// </summary>
        public long ID_PAI { get; set; }

        /// <summary>
        /// Número da linha do registro no arquivo
        /// {N° Lin.Reg.}
        /// </summary>
        public long LINHA { get; set; }

        /// <summary>
        /// @LinhaRegistroToHashCode
        /// {Hash-Lin.Reg.}
        /// </summary>
        public long HASH { get; set; }

        /// <summary>
        /// Campo 01 - Nome do registro: conteúdo do atributo<br />
        /// Reg do segmento
        /// {REG}
        /// </summary>
        public string? REG { get; set; }

        /// <summary>
        /// Campo 02 - Número do tanque
        /// {Num tanque}
        /// </summary>
        public string? NUM_TANQUE { get; set; }

        /// <summary>
        /// Campo 03 - Estoque de Abertura
        /// {Est de Abert}
        /// </summary>
        public decimal? ESTQ_ABERT { get; set; }

        /// <summary>
        /// Campo 04 - Volume de Entrada
        /// {Vol Entr}
        /// </summary>
        public decimal? VOL_ENTR { get; set; }

        /// <summary>
        /// Campo 05 - Volume Disponível
        /// {Vol Disp}
        /// </summary>
        public decimal? VOL_DISP { get; set; }

        /// <summary>
        /// Campo 06 - Volume de Saídas
        /// {Vol Saidas}
        /// </summary>
        public decimal? VOL_SAIDAS { get; set; }

        /// <summary>
        /// Campo 07 - Estoque de Escrituração
        /// {Est Escr}
        /// </summary>
        public decimal? ESTQ_ESCR { get; set; }

        /// <summary>
        /// Campo 08 - Valor das Perdas
        /// {Val Aj Perda}
        /// </summary>
        public decimal? VAL_AJ_PERDA { get; set; }

        /// <summary>
        /// Campo 09 - Valor dos Ganhos
        /// {Val Aj Ganho}
        /// </summary>
        public decimal? VAL_AJ_GANHO { get; set; }

        /// <summary>
        /// Campo 10 - Fechamento Físico
        /// {Fech Fisico}
        /// </summary>
        public decimal? FECH_FISICO { get; set; }

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public SpfReg1310()
        {
        }

        /// <summary>
        /// Construtor a partir do objeto SpedFiscal
        /// </summary>
        /// <param name="spedObj"></param>
        /// <param name="idPai"></param>
        /// <param name="hash"></param>
        /// <param name="linha"></param>
        public SpfReg1310(Registro1310 spedObj, long idPai, long hash, long linha)
        {
            // ID stays 0 until the database assigns one. ID_PAI must hold the ID of an SpfReg1300
            // record that is already stored.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;

            /* campo 01 */
            REG = Convert.ToString(spedObj.Reg);

            /* campo 02 */
            NUM_TANQUE = Convert.ToString(spedObj.NumTanque);

            /* campo 03 */
            ESTQ_ABERT = Convert.ToDecimal(spedObj.EstqAbert);

            /* campo 04 */
            VOL_ENTR = Convert.ToDecimal(spedObj.VolEntr);

            /* campo 05 */
            VOL_DISP = Convert.ToDecimal(spedObj.VolDisp);

            /* campo 06 */
            VOL_SAIDAS = Convert.ToDecimal(spedObj.VolSaidas);

            /* campo 07 */
            ESTQ_ESCR = Convert.ToDecimal(spedObj.EstqEscr);

            /* campo 08 */
            VAL_AJ_PERDA = Convert.ToDecimal(spedObj.ValAjPerda);

            /* campo 09 */
            VAL_AJ_GANHO = Convert.ToDecimal(spedObj.ValAjGanho);

            /* campo 10 */
            FECH_FISICO = Convert.ToDecimal(spedObj.FechFisico);
        }
    }
}
