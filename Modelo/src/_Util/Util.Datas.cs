using System;
using System.Globalization;

namespace Modelo._Util
{
    /// <summary>
    /// Dates: the blank-date markers the screens and tables use, day limits and the text formats.
    /// </summary>
    public static partial class Util
    {
        /// <summary>
        /// Lower blank date: 1900-01-01 stands for "no date" in the tables and screens.
        /// </summary>
        public static DateTime PadraoDataEmBrancoInf() => new DateTime(1900, 1, 1);

        /// <summary>
        /// Upper blank date of a range field: the last day a date picker takes.
        /// </summary>
        public static DateTime PadraoDataEmBrancoSup() => new DateTime(9998, 12, 31);

        public static string PadraoDataEmBrancoInfStr() => PadraoDataEmBrancoInf().ToString(FormatoCurtoDataBr());

        public static DateOnly PadraoDataApenasEmBrancoInf() => DateOnly.FromDateTime(PadraoDataEmBrancoInf());

        public static DateOnly PadraoDataOnlyEmBrancoInf() => DateOnly.FromDateTime(PadraoDataEmBrancoInf());

        public static DateOnly PadraoDataOnlyEmBrancoSup() => DateOnly.FromDateTime(PadraoDataEmBrancoSup());

        /// <summary>
        /// True when the picker value is at or before the lower blank date.
        /// </summary>
        public static bool ChecaDataInfEmBranco(DateTime data) => data.Date <= PadraoDataEmBrancoInf();

        /// <summary>
        /// True when the picker value is at or after the upper blank date.
        /// </summary>
        public static bool ChecaDataSupEmBranco(DateTime data) => data.Date >= PadraoDataEmBrancoSup();

        public static DateTime DataAtual() => DateTime.Now;

        /// <summary>
        /// Now as text, with the given separators between date parts, time parts and the two:
        /// ("/", ":", " ") gives "31/12/2024 23:59:59".
        /// </summary>
        public static string DataHoraAtualStr(string separadorData, string separadorHora, string separadorDataHora)
        {
            DateTime agora = DateTime.Now;
            return agora.ToString("dd", CultureInfo.InvariantCulture) + separadorData + agora.ToString("MM", CultureInfo.InvariantCulture) + separadorData + agora.ToString("yyyy", CultureInfo.InvariantCulture)
                 + separadorDataHora
                 + agora.ToString("HH", CultureInfo.InvariantCulture) + separadorHora + agora.ToString("mm", CultureInfo.InvariantCulture) + separadorHora + agora.ToString("ss", CultureInfo.InvariantCulture);
        }

        public static DateTime DataInicioDia(DateTime data) => data.Date;

        /// <summary>
        /// Last second of the day: 2024-05-10 14:00 gives 2024-05-10 23:59:59.
        /// </summary>
        public static DateTime DataFimDia(DateTime data) => data.Date.AddDays(1).AddSeconds(-1);

        public static string FormatoCurtoDataBr() => "dd/MM/yyyy";

        public static string FormatoDataHoraBr() => "dd/MM/yyyy HH:mm:ss";

        public static string FormatoCurtoDataInternacionalSemTraco() => "yyyyMMdd";

        public static string FormatoDataHoraInternacional() => "yyyy-MM-dd HH:mm:ss";

        public static string FormatoDataHoraInternacionalSemTraco() => "yyyyMMdd HH:mm:ss";

        /// <summary>
        /// Culture-free number and date format ('.' for decimals), for values stored as text.
        /// </summary>
        public static IFormatProvider PadraoInternacional() => CultureInfo.InvariantCulture;

        /// <summary>
        /// Prefix of the screens' input components ("Cm" in CmGiroInf).
        /// </summary>
        public static string PrefComponente() => "Cm";

        /// <summary>
        /// Suffix of the lower field of a range ("Inf" in CmGiroInf).
        /// </summary>
        public static string PrefInf() => "Inf";

        /// <summary>
        /// Suffix of the upper field of a range ("Sup" in CmGiroSup).
        /// </summary>
        public static string PrefSup() => "Sup";
    }
}
