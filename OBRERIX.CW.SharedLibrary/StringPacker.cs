/*
 * Turns strings into encrypted bytes and back for transport. Pack encrypts the UTF-8 text with AES
 * in CBC mode with PKCS7 padding, Base64-encodes the ciphertext, and returns the UTF-8 bytes of
 * that Base64 text. UnPack undoes these steps in reverse order. Both directions use the same
 * static key and IV, so Pack's output can be unpacked only with identical values.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace OBRERIX.CW.SharedLibrary
{
    /// <summary>
    /// 字串加密傳送用
    /// </summary>
    public static class StringPacker
    {
        /// <summary>
        /// The UTF-8 encoding of this string must be 32 bytes to give a 256-bit AES key, and the IV
        /// must encode to 16 bytes, the AES block size.
        /// </summary>
        static string AesKey = "PLACEHOLDER_AES_KEY_32_BYTES____";
        static string AesIv = "PLACEHOLDER_IV16";

        /// <summary>
        /// string轉換成byte陣列
        /// </summary>
		public static byte[] Pack( string data )
		{
			string encryptStr = StringPacker.EncryptAES256( data, StringPacker.AesKey, StringPacker.AesIv );
			return UTF8Encoding.UTF8.GetBytes( encryptStr );
		}

        /// <summary>
        /// byte陣列轉換成string
        /// </summary>
		public static string UnPack( byte[] data )
		{
			string encryptStr = UTF8Encoding.UTF8.GetString( data );
			return StringPacker.DecryptAES256( encryptStr, StringPacker.AesKey, StringPacker.AesIv );
        }

        /// <summary>
        /// AES256加密
        /// </summary>
		private static string EncryptAES256( string source, string key, string iv )
		{
			byte[] sourceArray = UTF8Encoding.UTF8.GetBytes( source );
			RijndaelManaged rijndael = new RijndaelManaged();
			rijndael.Key = Encoding.UTF8.GetBytes( key );
			rijndael.IV = Encoding.UTF8.GetBytes( iv );
			rijndael.Mode = CipherMode.CBC;
			rijndael.Padding = PaddingMode.PKCS7;
			ICryptoTransform transform = rijndael.CreateEncryptor();
			return Convert.ToBase64String( transform.TransformFinalBlock( sourceArray, 0, sourceArray.Length ) );
		}

        /// <summary>
        /// AES256解密
        /// </summary>
		private static string DecryptAES256( string encryptData, string key, string iv )
		{
			// Throws FormatException if the text is not valid Base64, and TransformFinalBlock
			// throws CryptographicException when the decrypted padding is invalid.
			byte[] encryptArray = Convert.FromBase64String( encryptData );
			RijndaelManaged rijndael = new RijndaelManaged();
			rijndael.Key = Encoding.UTF8.GetBytes( key );
			rijndael.IV = Encoding.UTF8.GetBytes( iv );
			rijndael.Mode = CipherMode.CBC;
			rijndael.Padding = PaddingMode.PKCS7;
			ICryptoTransform transform = rijndael.CreateDecryptor();
			return Encoding.UTF8.GetString( transform.TransformFinalBlock( encryptArray, 0, encryptArray.Length ) );
		}
    }
}
