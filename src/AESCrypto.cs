/*
 * Encrypts and decrypts byte arrays with Rijndael in CBC mode, using a key and an IV derived from
 * a password. Both methods build the same transform. The salt is the ASCII digits of the
 * password's length, so a six-character password gives the salt "6". PasswordDeriveBytes then
 * yields 32 key bytes followed by 16 IV bytes, so data is recovered only with the same password.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class AESCrypto
{
	public static byte[] EncryptString(byte[] PlainText, string Password) {
		RijndaelManaged RijndaelCipher = new RijndaelManaged();
		RijndaelCipher.Mode = CipherMode.CBC;
		byte[] Salt = Encoding.ASCII.GetBytes(Password.Length.ToString());
		
		PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(Password, Salt);
		// The key is read before the IV from one derivation stream, and DecryptString reads them
		// in the same order; swapping the calls would give different bytes.
		ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));
		MemoryStream memoryStream = new MemoryStream();
		CryptoStream cryptoStream = new CryptoStream(memoryStream, Encryptor, CryptoStreamMode.Write);
		cryptoStream.Write(PlainText, 0, PlainText.Length);
		cryptoStream.FlushFinalBlock();
		byte[] CipherBytes = memoryStream.ToArray();
		memoryStream.Close();
		cryptoStream.Close();
		return CipherBytes;
	}
	
	public static byte[] DecryptString(byte[] EncryptedData, string Password, ref int DecryptedCount) {
		RijndaelManaged RijndaelCipher = new RijndaelManaged();
		RijndaelCipher.Mode = CipherMode.CBC;
		byte[] Salt = Encoding.ASCII.GetBytes(Password.Length.ToString());
		PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(Password, Salt);
		ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));
		MemoryStream memoryStream = new MemoryStream(EncryptedData);
		CryptoStream cryptoStream = new CryptoStream(memoryStream, Decryptor, CryptoStreamMode.Read);
		// Ciphertext is never shorter than its padded plaintext, so this buffer holds all output;
		// DecryptedCount tells how much of it is real data.
		byte[] PlainText = new byte[EncryptedData.Length];
		DecryptedCount = 0;
		int read;
		while ((read = cryptoStream.Read(PlainText, DecryptedCount, PlainText.Length - DecryptedCount)) > 0)
			DecryptedCount += read;
		memoryStream.Close();
		cryptoStream.Close();
		return PlainText;
	}
}
