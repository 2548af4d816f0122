/*
 * Shared helpers: type conversion with a fallback value, today's date as text, HTML encoding, AES
 * decryption from a key string, and ODBC queries. A DB is built by CreateDB, which stores the
 * connection string that each later Query call uses. Query reports failure through its return
 * value and the public Exception field and does not throw.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;

namespace BaseClass
{
    public static class Convert
    {
        /// <summary>
        /// Any exception from the conversion returns defaultValue instead, for example "abc" to int
        /// or null to a value type.
        /// </summary>
        public static T ChangeType<T>(object value, T defaultValue)
        {
            try
            {
                return (T)System.Convert.ChangeType(value, typeof(T));
            }
            catch
            {
                return defaultValue;
            }
        }
    }

    public static class Date
    {
        public static string GetCurrentAdDate()
        {
            // Gives eight digits with no separators: year, then month, then day.
            return DateTime.Today.ToString("yyyyMMdd");
        }
    }

    public static class Text
    {
        public static string SecureText(string text)
        {
            return System.Web.HttpUtility.HtmlEncode(text);
        }

        public static class Encryption
        {
            public static string AESDecode(string cipherText, string key)
            {
                byte[] keyBytes = Encoding.UTF8.GetBytes(key);
                byte[] data = System.Convert.FromBase64String(cipherText);
                // The SHA-256 hash of the key bytes is the 32-byte AES-256 key, and the MD5 hash
                // of the same bytes is the 16-byte IV. Decryption uses the default CBC mode with
                // PKCS7 padding, so the data must have been encrypted with the same key string and
                // settings.
                var aes = Aes.Create().CreateDecryptor(SHA256.Create().ComputeHash(keyBytes), MD5.Create().ComputeHash(keyBytes));
                return Encoding.UTF8.GetString(aes.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}

namespace BaseClass.Data
{
    public class DBParam : Tuple<string, object>
    {
        public DBParam(string name, object value) : base(name, value)
        {
        }
    }

    public class DBParams : System.Collections.Generic.List<DBParam>
    {
    }

    public class DB
    {
        private string m_ConnString;
        public Exception Exception;

        public static DB CreateDB(string connString)
        {
            return new DB { m_ConnString = connString };
        }

        public bool Query(ref DataRow dr, string sqlCmd, DBParam[] parms)
        {
            var table = new DataTable();
            try
            {
                var adapter = new System.Data.Odbc.OdbcDataAdapter(sqlCmd, m_ConnString);
                foreach (DBParam parm in parms)
                    adapter.SelectCommand.Parameters.AddWithValue(parm.Item1, parm.Item2);
                adapter.Fill(table);
            }
            catch (Exception ex)
            {
                // On failure dr keeps its previous value, and the cause stays here until the next
                // failure replaces it.
                Exception = ex;
                return false;
            }
            // Only the first row is handed back; an empty result sets dr to null and returns
            // false.
            dr = table.Rows.Count > 0 ? table.Rows[0] : null;
            return dr != null;
        }
    }
}
