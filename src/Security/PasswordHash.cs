using System;
using System.Security.Cryptography;

namespace Core.Security
{
    /// <summary>
    /// Senhas gravadas como hash PBKDF2 (SHA-256) com sal aleatório: Base64 de sal (16 bytes) + hash (32 bytes).
    /// </summary>
    public static class PasswordHash
    {
        private const int Iterations = 100000;

        public static string Hash(string password)
        {
            byte[] salt = new byte[16];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }
            byte[] stored = new byte[48];
            Buffer.BlockCopy(salt, 0, stored, 0, 16);
            Buffer.BlockCopy(Derive(password, salt), 0, stored, 16, 32);
            return Convert.ToBase64String(stored);
        }

        /// <summary>
        /// A senha confere com o hash gravado; a comparação leva o mesmo tempo em qualquer byte que difira.
        /// </summary>
        public static bool Verify(string password, string hash)
        {
            if (password == null)
            {
                return false;
            }
            byte[] stored = Convert.FromBase64String(hash);
            byte[] salt = new byte[16];
            Buffer.BlockCopy(stored, 0, salt, 0, 16);
            byte[] actual = Derive(password, salt);
            int diff = 0;
            for (int i = 0; i < 32; i++)
            {
                diff |= actual[i] ^ stored[16 + i];
            }
            return diff == 0;
        }

        private static byte[] Derive(string password, byte[] salt)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, Iterations, HashAlgorithmName.SHA256))
            {
                return pbkdf2.GetBytes(32);
            }
        }
    }
}
