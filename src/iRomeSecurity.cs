using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Hashes for the saved progress.
/// </summary>
public class iRomeSecurity
{
	/// <summary>
	/// The MD5 of the string's UTF-8 bytes, as lower-case hex digits.
	/// </summary>
	public static string Md5Sum(string str)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(str));
		StringBuilder hex = new StringBuilder();
		foreach (byte b in hash) hex.Append(b.ToString("x2"));
		return hex.ToString();
	}
}
