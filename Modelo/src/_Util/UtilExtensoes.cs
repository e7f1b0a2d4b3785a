namespace Modelo._Util
{
    /// <summary>
    /// The Util helpers that callers write as extensions (valor.Truncar(10),
    /// reader["Imagem"].ConverteParaInteiro()). They sit apart from Util because a `using static`
    /// of Util must still find the plain forms by their simple names.
    /// </summary>
    public static class UtilExtensoes
    {
        public static string ConverteParaString(this object valor) => Util.ConverteParaString(valor);

        public static int ConverteParaInteiro(this object valor) => Util.ConverteParaInteiro(valor);

        public static decimal ConverteParaDecimal(this object valor) => Util.ConverteParaDecimal(valor);

        public static string LimparCaracteres(this string valor) => Util.LimparCaracteres(valor);

        public static string Truncar(this string valor, int tamanho) => Util.Truncar(valor, tamanho);

        public static decimal Truncar(this decimal valor, decimal casas) => Util.Truncar(valor, casas);
    }
}
