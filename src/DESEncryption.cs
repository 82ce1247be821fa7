using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// DES under a key derived from the password, with a random IV and a MAC, written as base64 so
/// that PlayerPrefs can keep it. TryDecrypt is false for another password or for text that
/// Encrypt did not make.
/// </summary>
public class DESEncryption : IEncryption {
	static readonly byte[] salt = Encoding.UTF8.GetBytes("SecurePlayerPrefs");
	const int MAC_LENGTH = 16;

	// 8 bytes of DES key, then 32 bytes of MAC key
	static byte[] keys(string password) {
		return Rfc2898DeriveBytes.Pbkdf2(password, salt, 1000, HashAlgorithmName.SHA256, 40);
	}

	public string Encrypt(string plainText, string password) {
		byte[] k = keys(password);
		using (DES des = DES.Create()) {
			des.Key = k[0..8];
			des.GenerateIV();
			byte[] data = Encoding.UTF8.GetBytes(plainText);
			byte[] cipher = des.EncryptCbc(data, des.IV);
			byte[] body = new byte[8 + cipher.Length];
			des.IV.CopyTo(body, 0);
			cipher.CopyTo(body, 8);
			byte[] mac = HMACSHA256.HashData(k[8..], body);
			byte[] all = new byte[body.Length + MAC_LENGTH];
			body.CopyTo(all, 0);
			Array.Copy(mac, 0, all, body.Length, MAC_LENGTH);
			return Convert.ToBase64String(all);
		}
	}

	public bool TryDecrypt(string cipherText, string password, out string plainText) {
		plainText = "";
		byte[] all;
		try {
			all = Convert.FromBase64String(cipherText ?? "");
		} catch (FormatException) {
			return false;
		}
		if (all.Length < 16 + MAC_LENGTH || (all.Length - MAC_LENGTH) % 8 != 0)
			return false;
		byte[] k = keys(password);
		byte[] body = all[0..^MAC_LENGTH];
		byte[] mac = HMACSHA256.HashData(k[8..], body)[0..MAC_LENGTH];
		if (!CryptographicOperations.FixedTimeEquals(mac, all[^MAC_LENGTH..]))
			return false;
		using (DES des = DES.Create()) {
			des.Key = k[0..8];
			try {
				plainText = Encoding.UTF8.GetString(des.DecryptCbc(body[8..], body[0..8]));
			} catch (CryptographicException) {
				return false;
			}
		}
		return true;
	}
}
