/*
 * Checks that save bytes survive AESCrypto encryption and decryption with one key string, and that
 * FNVLikeHash32 hashes only the given prefix length yet changes when one bit inside it flips.
 */
using System.Text;
using PridaRix;
using Xunit;

public class SaveCryptoTests
{
	[Fact]
	public void SaveBytesSurviveEncryptAndDecrypt()
	{
		byte[] plain = new byte[5000];
		for (int i = 0; i < plain.Length; i++)
			plain[i] = (byte)(i * 7);
		byte[] enc = AESCrypto.EncryptString(plain, "install-key");
		int count = 0;
		// count is filled by the call, and only the first count bytes of dec are compared.
		byte[] dec = AESCrypto.DecryptString(enc, "install-key", ref count);
		Assert.Equal(plain.Length, count);
		Assert.Equal(plain, dec[..count]);
	}

	[Fact]
	public void ChecksumCoversOnlyTheGivenLengthAndSeesEveryByte()
	{
		byte[] data = Encoding.ASCII.GetBytes("gold=500;gem=5");
		int hash = FNVLikeHash32.ComputeHash(data, data.Length);
		// The 8 extra zero bytes lie past the hashed length, so the hash must match.
		byte[] padded = new byte[data.Length + 8];
		data.CopyTo(padded, 0);
		Assert.Equal(hash, FNVLikeHash32.ComputeHash(padded, data.Length));
		// Flips the lowest bit of '5' in "gold=500", giving '4'.
		data[5] ^= 1;
		Assert.NotEqual(hash, FNVLikeHash32.ComputeHash(data, data.Length));
	}
}
