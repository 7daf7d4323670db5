/*
 * Turns text into Base64 of its UTF-8 bytes and back; Decode throws on text that is not valid
 * Base64.
 */
using System;
using System.Text;

//只是编码（Base64），不是加密
public static class MD5Code
{
	public static string Encode (string str)
	{
		return Convert.ToBase64String (Encoding.UTF8.GetBytes (str));
	}

	public static string Decode (string str)
	{
		return Encoding.UTF8.GetString (Convert.FromBase64String (str));
	}
}
