/*
 * Computes MD5 digests as 32-character lowercase hex strings. The string overload first trims the
 * input and encodes it as ASCII, so each non-ASCII character is hashed as a '?' byte.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;

class MD5Tool
{
	public static string Encrypt(string str)
	{
		str = str.Trim();
		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] hashData = md5.ComputeHash(Encoding.ASCII.GetBytes(str));
		return BitConverter.ToString(hashData).Replace("-", string.Empty).ToLower();
	}

	public static string Encrypt(byte[] str)
	{
		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] hashData = md5.ComputeHash((str));
		return BitConverter.ToString(hashData).Replace("-", string.Empty).ToLower();
	}
}
