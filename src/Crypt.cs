/*
 * Encrypts strings with Rijndael (ECB mode, PKCS7 padding) under one fixed key and returns Base64.
 * Decrypt undoes this with the same settings when IsBase64String accepts the input, and returns an
 * empty string otherwise.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
 
public static class Crypt
{
    /// <summary>
    /// Its UTF-8 bytes form the key, so its length must give 16, 24 or 32 bytes.
    /// </summary>
    const string _cryptKey = "YOUR-32-CHARACTER-ENCRYPTION-KEY";
 
    public static string Encrypt(string toEncrypt)
    {
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes(_cryptKey);
        byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
		
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
 
        ICryptoTransform cTransform = rDel.CreateEncryptor();
        // PKCS7 pads up to the 16-byte block, so 5 input bytes give 16 bytes, which become 24
        // Base64 characters.
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
 
        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }
 
    public static string Decrypt(string toDecrypt)
    {
		if (toDecrypt.IsBase64String ()) {

						byte [] keyArray = UTF8Encoding.UTF8.GetBytes(_cryptKey);
						byte [] toDecryptArray = Convert.FromBase64String(toDecrypt);
						
						RijndaelManaged rDel = new RijndaelManaged();
						rDel.Key = keyArray;
						rDel.Mode = CipherMode.ECB;
						rDel.Padding = PaddingMode.PKCS7;
						
						ICryptoTransform cTransform = rDel.CreateDecryptor();
						byte [] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
						return UTF8Encoding.UTF8.GetString(resultArray);
				}
		return string.Empty;
	}
	public static bool IsBase64String(this string s)
	 {
		 // Null input throws here.
		 s = s.Trim();
		 return (s.Length % 4 == 0) && Regex.IsMatch(s, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None);

	 }
}
