using System;
using System.Security.Cryptography;
using System.Text;

namespace Modelo._Util
{
    public static partial class Util
    {
        /// <summary>
        /// One-way form of a user's password, kept in Usuarios.Senha: the SHA-256 of the trimmed
        /// user code and the password, in Base64. A login matches when the typed password gives the
        /// stored value again.
        /// </summary>
        public static string Crypto(string codigo, string senha)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes((codigo ?? "").Trim() + ":" + (senha ?? "")));
                return Convert.ToBase64String(hash);
            }
        }
    }
}
