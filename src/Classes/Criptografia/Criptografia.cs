/*
 * Encrypts and decrypts text with RijndaelManaged, using code page 28591 (ISO-8859-1) to convert
 * between strings and bytes, so each byte value 0–255 maps to exactly one character and back. Key
 * and IV strings are first stretched or cut to 16 characters by PrepararTexto. The string methods
 * wrap the byte methods. ConverterByteEmString and ConverterStringEmBytes turn byte arrays into
 * space-separated decimal text and back.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace CALTETEC.Classes.Criptografia
{
    static class Criptografia
    {
        public static System.Text.Encoding Encode()
        {
            return System.Text.Encoding.GetEncoding(28591);
        }

        /// <summary>
        /// Turns the ciphertext bytes into a Latin-1 string and returns null if anything throws,
        /// whereas CriptografarParaByte itself returns an empty array on failure.
        /// </summary>
        public static string Criptografar(string Texto, string Chave, string Vetor)
        {
            try
            {
                System.Text.Encoding ByteConverter = Encode();
                return ByteConverter.GetString(CriptografarParaByte(Texto, Chave, Vetor));
            }
            catch
            {
            }

            return null;
        }

        public static byte[] CriptografarParaByte(string Texto, string Chave, string Vetor)
        {
            try
            {
                System.Text.Encoding ByteConverter = Encode();
                // Both values become exactly 16 characters, so 16 bytes each: a 128-bit key, and
                // an IV that matches Rijndael's default 128-bit block.
                Chave = PrepararTexto(Chave);
                Vetor = PrepararTexto(Vetor);

                byte[] TChave = ByteConverter.GetBytes(Chave);
                byte[] TVetor = ByteConverter.GetBytes(Vetor);

                RijndaelManaged RMCriptografa = new RijndaelManaged();
                RMCriptografa.Key = TChave;
                RMCriptografa.IV = TVetor;

                ICryptoTransform Transformador = RMCriptografa.CreateEncryptor(TChave, TVetor);

                MemoryStream mstr = new MemoryStream();
                CryptoStream cs = new CryptoStream(mstr, Transformador, CryptoStreamMode.Write);

                byte[] TextoBytes = ByteConverter.GetBytes(Texto);
                cs.Write(TextoBytes, 0, TextoBytes.Length);

                // FlushFinalBlock writes the padded last block; without it mstr would be missing
                // the final bytes of the ciphertext.
                cs.FlushFinalBlock();
                return mstr.ToArray();
            }
            catch
            {
            }

            // Any failure reaches here, so callers get an empty array rather than an exception.
            return new byte[0];
        }

        public static string Descriptografar(string Texto, string Chave, string Vetor)
        {
            System.Text.Encoding ByteConverter = Encode();
            // Converting the string back through the same one-byte-per-character encoding restores
            // the exact bytes that Criptografar produced.
            return ByteConverter.GetString(DescriptografarParaBytes(ByteConverter.GetBytes(Texto), Chave, Vetor));
        }

        public static string Descriptografar(byte[] Texto, string Chave, string Vetor)
        {
            System.Text.Encoding ByteConverter = Encode();
            return ByteConverter.GetString(DescriptografarParaBytes(Texto, Chave, Vetor));
        }

        public static byte[] DescriptografarParaBytes(byte[] Texto, string Chave, string Vetor)
        {
            try
            {
                System.Text.Encoding ByteConverter = Encode();
                RijndaelManaged RMCriptografa = new RijndaelManaged();
                Chave = PrepararTexto(Chave);
                Vetor = PrepararTexto(Vetor);

                byte[] TChave = ByteConverter.GetBytes(Chave);
                byte[] TVetor = ByteConverter.GetBytes(Vetor);

                ICryptoTransform Transformador = RMCriptografa.CreateDecryptor(TChave, TVetor);

                MemoryStream mstr = new MemoryStream(Texto);
                CryptoStream cs = new CryptoStream(mstr, Transformador, CryptoStreamMode.Read);

                // The buffer is as long as the ciphertext, which is at least the padded plaintext
                // length. Any positions the single Read call does not fill stay zero and are
                // returned with the data.
                byte[] Dados = new byte[Texto.Length];
                cs.Read(Dados, 0, Dados.Length);
                ByteConverter.GetString(Dados);

                return Dados;
            }
            catch (Exception erro)
            {
                // Unlike the encrypt path, a failure here is shown to the user in a message box
                // before the empty array is returned.
                MessageBox.Show(erro.ToString());
            }

            return new byte[0];
        }

        static string PrepararTexto(string Texto)
        {
            // Doubles the text until it has at least 16 characters and then keeps the first 16.
            // For example, "abc" grows to 6, 12, then 24 characters and is cut to
            // "abcabcabcabcabca".
            for (; Texto.Length < 16; Texto += Texto) { }

            if (Texto.Length > 16)
            {
                Texto = Texto.Substring(0, 16);
            }

            return Texto;
        }

        /// <summary>
        /// Writes each byte as a decimal number, separated by single spaces. For example, {1, 20,
        /// 255} gives "1 20 255".
        /// </summary>
        public static string ConverterByteEmString(byte[] Bytes)
        {
            StringBuilder Texto = new StringBuilder();

            for (int Atual = 0; Atual < Bytes.Length; Atual++)
            {
                if (Atual > 0)
                {
                    Texto.Append(" ");
                }

                Texto.Append(Bytes[Atual].ToString());
            }

            return Texto.ToString();
        }

        public static byte[] ConverterStringEmBytes(string Texto)
        {
            if (Texto == null || Texto.Trim() == "") { return new byte[0]; }

            string[] NumerosString;
            // Splitting on a single space keeps empty entries, so doubled spaces or a trailing
            // space give an empty entry. Byte.Parse throws on an empty entry and on any value
            // above 255.
            NumerosString = Texto.Split(new String[] { " " }, StringSplitOptions.None);

            byte[] Bytes = new byte[NumerosString.Length];
            for (int Atual = 0; Atual < NumerosString.Length; Atual++)
            {
                Bytes[Atual] = Byte.Parse(NumerosString[Atual]);
            }
            return Bytes;
        }
    }
}
