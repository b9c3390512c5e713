using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 保存データの暗号化.
/// AES with the key and IV taken from the SHA-256 of the seed, so the same text and seed always
/// give the same ciphertext; the result is base64.
/// </summary>
public static class EncDec
{
	public static string EncryptString( string _text, string _seed )
	{
		using( Aes _aes = CreateAes( _seed ) ){
			byte[] _data = Encoding.UTF8.GetBytes( _text );
			return Convert.ToBase64String( _aes.CreateEncryptor().TransformFinalBlock( _data, 0, _data.Length ) );
		}
	}

	public static string DecryptString( string _text, string _seed )
	{
		using( Aes _aes = CreateAes( _seed ) ){
			byte[] _data = Convert.FromBase64String( _text );
			return Encoding.UTF8.GetString( _aes.CreateDecryptor().TransformFinalBlock( _data, 0, _data.Length ) );
		}
	}

	private static Aes CreateAes( string _seed )
	{
		byte[] _hash = SHA256.HashData( Encoding.UTF8.GetBytes( _seed ) );
		Aes _aes = Aes.Create();
		_aes.Key = _hash;
		_aes.IV = SHA256.HashData( _hash )[ 0..16 ];
		return _aes;
	}
}
