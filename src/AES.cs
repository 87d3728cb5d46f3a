/*
 * Decrypting is not available: Decrypt ignores both arguments and always throws
 * NotSupportedException.
 */
using System;

public static class AES
{
	public static byte[] Decrypt(byte[] data, string key)
	{
		throw new NotSupportedException("encrypted asset bundles are not supported");
	}
}
