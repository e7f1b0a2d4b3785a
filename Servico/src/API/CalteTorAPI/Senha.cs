/*
 * Builds a random password with a cryptographic generator: the first minimoNaoAlfanumericos slots
 * get symbols, the rest get letters and digits, and a shuffle then scatters the symbols.
 */
using System.Security.Cryptography;

namespace Servico.API.CalteTorAPI
{
    /// <summary>
    /// Random passwords for new API logins.
    /// </summary>
    internal static class Senha
    {
        private const string Alfanumericos = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";
        private const string Simbolos = "!@#$%&*-_+=?";

        /// <summary>
        /// A password of <paramref name="tamanho"/> characters, at least
        /// <paramref name="minimoNaoAlfanumericos"/> of them symbols, in random positions.
        /// </summary>
        public static string Gerar(int tamanho, int minimoNaoAlfanumericos)
        {
            var caracteres = new char[tamanho];
            using (var rng = RandomNumberGenerator.Create())
            {
                // Draws an index below limite by reading four random bytes as an unsigned integer
                // and taking it modulo limite; limite is always a positive string length here.
                int Sorteia(int limite)
                {
                    var bytes = new byte[4];
                    rng.GetBytes(bytes);
                    return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)limite);
                }
                // If minimoNaoAlfanumericos is at least tamanho, every character is a symbol.
                for (int i = 0; i < tamanho; i++)
                    caracteres[i] = i < minimoNaoAlfanumericos ? Simbolos[Sorteia(Simbolos.Length)] : Alfanumericos[Sorteia(Alfanumericos.Length)];
                // This is a Fisher-Yates shuffle: position i swaps with a random j in 0..i, so the
                // symbols do not stay at the front.
                for (int i = tamanho - 1; i > 0; i--)
                {
                    int j = Sorteia(i + 1);
                    (caracteres[i], caracteres[j]) = (caracteres[j], caracteres[i]);
                }
            }
            return new string(caracteres);
        }
    }
}
