// Stand-in for SQL Server: the T-SQL that SQLite does not take, rewritten before it runs.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
	static class SqlDialect
	{
		static readonly Regex top = new Regex(@"\G(SELECT\s+(?:DISTINCT\s+)?)TOP\s*(?:\(\s*(\d+)\s*\)|(\d+))", RegexOptions.IgnoreCase);

		/// <summary>
		/// "SELECT TOP n" becomes "LIMIT n" at the end of that SELECT's scope (the statement, or the parentheses it
		/// stands in); quoted names and literals are left alone.
		/// </summary>
		public static string Rewrite(string sql)
		{
			var text = new StringBuilder();
			var limits = new Stack<KeyValuePair<int, string>>();
			int depth = 0;
			for (int i = 0; i < sql.Length; i++)
			{
				char c = sql[i];
				if (c == '\'' || c == '[' || c == '"')
				{
					char close = c == '[' ? ']' : c;
					int end = sql.IndexOf(close, i + 1);
					while (end > 0 && end + 1 < sql.Length && sql[end + 1] == close)
						end = sql.IndexOf(close, end + 2);
					end = end < 0 ? sql.Length : end + 1;
					text.Append(sql, i, end - i);
					i = end - 1;
					continue;
				}
				if (c == '(')
					depth++;
				else if (c == ')')
				{
					Close(text, limits, depth);
					depth--;
				}
				else if (i == 0 || !char.IsLetterOrDigit(sql[i - 1]) && sql[i - 1] != '_')
				{
					Match match = top.Match(sql, i);
					if (match.Success)
					{
						text.Append(match.Groups[1].Value);
						limits.Push(new KeyValuePair<int, string>(depth, match.Groups[2].Success ? match.Groups[2].Value : match.Groups[3].Value));
						i += match.Length - 1;
						continue;
					}
				}
				text.Append(c);
			}
			if (limits.Count > 0)
			{
				string trimmed = text.ToString().TrimEnd(' ', '\t', '\r', '\n', ';');
				text.Length = trimmed.Length;
				Close(text, limits, 0);
			}
			return text.ToString();
		}

		static void Close(StringBuilder text, Stack<KeyValuePair<int, string>> limits, int depth)
		{
			while (limits.Count > 0 && limits.Peek().Key == depth)
				text.Append(" LIMIT ").Append(limits.Pop().Value);
		}
	}
}
