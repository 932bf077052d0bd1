using System;
using System.Security.Cryptography;
using System.Text;

namespace DradaVio.FwdSvc2.CommonRuntime.Util
{
	/// <summary>
	/// A password as the configuration stores it: protected with the machine's key (DPAPI, machine
	/// scope), because the service reads it under another account than the configurator's.
	/// </summary>
	public static class PasswordProtection
	{
		/// <summary>
		/// Base64 of the protected UTF-8 bytes; null or empty stays as it is.
		/// </summary>
		public static string Protect(string password)
		{
			if (string.IsNullOrEmpty(password))
			{
				return password;
			}
			return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.LocalMachine));
		}

		/// <summary>
		/// The password of a protected value; a value that is no protected data (written before
		/// passwords were protected) is returned as it is.
		/// </summary>
		public static string Unprotect(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}
			try
			{
				return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.LocalMachine));
			}
			catch (FormatException)
			{
				return value;
			}
			catch (CryptographicException)
			{
				return value;
			}
		}
	}
}
