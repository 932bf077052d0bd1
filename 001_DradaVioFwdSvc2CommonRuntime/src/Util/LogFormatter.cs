using System;
using System.Globalization;
using System.IO;
using System.Text;
using DradaVio.FwdSvc2.CommonRuntime.Notification;

namespace DradaVio.FwdSvc2.CommonRuntime.Util
{
	/// <summary>
	/// Fills a log line template: each {token} is replaced by a field of the entry. A token may be
	/// written with '-' or '_', e.g. {x-label} or {x_label}.
	/// </summary>
	public static class LogFormatter
	{
		/// <summary>
		/// The tokens a template may use.
		/// </summary>
		public enum Token
		{
			date,
			time,
			x_label,
			x_path,
			x_change_type,
			c_uri_stem,
			s_uri_stem,
			c_uri,
			s_uri,
			bytes
		}

		/// <summary>
		/// Formats the template for the entry; throws FormatException on an unknown token or an
		/// unclosed brace.
		/// </summary>
		public static string Format(string template, NotificationEntry entry)
		{
			if (template == null)
			{
				return string.Empty;
			}
			StringBuilder sb = new StringBuilder();
			int pos = 0;
			while (pos < template.Length)
			{
				int open = template.IndexOf('{', pos);
				if (open < 0)
				{
					sb.Append(template, pos, template.Length - pos);
					break;
				}
				int close = template.IndexOf('}', open);
				if (close < 0)
				{
					throw new FormatException(string.Format("Unclosed '{{' at {0} in \"{1}\".", open, template));
				}
				sb.Append(template, pos, open - pos);
				string name = template.Substring(open + 1, close - open - 1).Replace('-', '_');
				Token token;
				if (name.Length == 0 || char.IsDigit(name[0]) || !Enum.TryParse(name, false, out token) || !Enum.IsDefined(typeof(Token), token))
				{
					throw new FormatException(string.Format("Unknown token {{{0}}} in \"{1}\".", name, template));
				}
				sb.Append(GetValue(token, entry));
				pos = close + 1;
			}
			return sb.ToString();
		}

		private static string GetValue(Token token, NotificationEntry entry)
		{
			switch (token)
			{
				case Token.date:
					return entry.TimeStamp.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
				case Token.time:
					return entry.TimeStamp.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
				case Token.x_label:
					return entry.Label;
				case Token.x_path:
					return entry.Path;
				case Token.x_change_type:
					return entry.Action.ToString();
				case Token.c_uri_stem:
					return entry.Name;
				case Token.s_uri_stem:
					return entry.OldName;
				case Token.c_uri:
					return CombinePath(entry.Path, entry.Name);
				case Token.s_uri:
					return CombinePath(entry.Path, entry.OldName);
				default:
					return entry.FileSize.ToString(CultureInfo.InvariantCulture);
			}
		}

		private static string CombinePath(string path, string name)
		{
			return (path == null || name == null) ? name : Path.Combine(path, name);
		}
	}
}
