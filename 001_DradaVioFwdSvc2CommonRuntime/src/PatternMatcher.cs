using System;

namespace DradaVio.FwdSvc2.CommonRuntime
{
	/// <summary>
	/// File name wildcards as Windows reads them: '*' is any run of characters, '?' one character,
	/// case is ignored, and "*.*" takes every name.
	/// </summary>
	public static class PatternMatcher
	{
		public static bool MatchWildcard(string wildcard, string name)
		{
			if (wildcard == null || name == null)
			{
				return false;
			}
			if (wildcard == "*.*")
			{
				return true;
			}
			return Match(wildcard.ToUpperInvariant(), 0, name.ToUpperInvariant(), 0);
		}

		private static bool Match(string wildcard, int w, string name, int n)
		{
			while (w < wildcard.Length)
			{
				char c = wildcard[w];
				if (c == '*')
				{
					for (int rest = n; rest <= name.Length; rest++)
					{
						if (Match(wildcard, w + 1, name, rest))
						{
							return true;
						}
					}
					return false;
				}
				if (n >= name.Length || (c != '?' && c != name[n]))
				{
					return false;
				}
				w++;
				n++;
			}
			return n == name.Length;
		}
	}
}
