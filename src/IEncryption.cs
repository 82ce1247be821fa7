/// <summary>
/// Password-keyed string encryption; TryDecrypt returns success and hands back the plaintext via
/// out.
/// </summary>
public interface IEncryption {
	string Encrypt(string plainText, string password);
	bool TryDecrypt(string cipherText, string password, out string plainText);
}
