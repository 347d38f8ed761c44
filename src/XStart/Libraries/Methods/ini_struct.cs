/*
 * Parses single lines of an INI-style theme file. RemoveSpace must run on each line first, because
 * GetGroup and GetProperty compare against lowercase, space-free text that only it produces.
 * GetValue and GetValues then take the text after the first '='.
 */
using System;

namespace XStart.Libraries.Methods
{

	public struct ini_struct
	{
		/// <summary>
		/// Drops any '#' comment, then lowercases the key and strips its spaces and tabs, trimming
		/// only the ends of the value. Example: " Font Size = 12 # x" becomes "fontsize= 12". A
		/// line with no '=' loses all its spaces.
		/// </summary>
		public string RemoveSpace(string line)
		{
			if (line.IndexOf('#') != -1)
			{
				line = line.Substring(0, line.IndexOf('#'));
			}
			if (line.IndexOf("=") == -1)
			{return line.Replace(" ", "").Replace("\t", "").ToLower();}
			return line.Substring(0, line.IndexOf("=")).Replace("\t", "").Replace(" ", "").ToLower() + line.Substring(line.IndexOf("=")).TrimStart(new char[0]).TrimEnd(new char[0]);
		}

		/// <summary>
		/// Because RemoveSpace has already run, "[Title Bar]" arrives here as "[titlebar]" and
		/// comes back as "[TITLE BAR]". Any other line returns the current group unchanged, so
		/// every line can be passed through.
		/// </summary>
		public string GetGroup(string line, string group)
		{
			if (line == "[theme]")
			{return "[THEME]";}
			if (line == "[window]")
			{return "[WINDOW]";}
			if (line == "[titlebar]")
			{return "[TITLE BAR]";}
			if (line == "[title]")
			{return "[TITLE]";}
			if (line == "[icons]")
			{return "[ICONS]";}
			return group;
		}

		/// <summary>
		/// This is an exact, case-sensitive match on the text before the first '=', so property
		/// must be given in lowercase with no spaces.
		/// </summary>
		public bool GetProperty(string line, string property)
		{
			if (line.IndexOf("=") != -1 && (line.Substring(0, line.IndexOf("=")) == property))
			{return true;}
			return false;
		}

		public string GetValue(string line)
		{
			if (line.IndexOf("=") != -1)
			{return line.Substring(line.IndexOf("=") + 1).TrimStart(new char[0]).TrimEnd(new char[0]);}
			return null;
		}

		/// <summary>
		/// Splits on ';' when one appears anywhere in the line, and trims each piece: "icons= a; b
		/// ;" gives "a", "b" and "". Returns null when there is no '='.
		/// </summary>
		public string[] GetValues(string line)
		{
			string[] values = null;
			if (line.IndexOf("=") != -1)
			{
				if (line.IndexOf(";") == -1)
				{
					values = new string[]{line.Substring(line.IndexOf("=") + 1).TrimStart(new char[0]).TrimEnd(new char[0])};
				}
				else
				{
					string value = line.Substring(line.IndexOf("=") + 1);
					values = value.Split(new char[]{
						';'
					});
					for (int i = 0; i < values.Length; i++)
					{
						values[i] = values[i].TrimStart(new char[0]).TrimEnd(new char[0]);
					}
				}
				return values;
			}
			return null;
		}

		/// <summary>
		/// Returns true only when int.Parse accepts val, so null, empty text and values outside the
		/// Int32 range all give false.
		/// </summary>
		public bool IsIntInString(string val)
		{
			try
			{
				int.Parse(val);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
