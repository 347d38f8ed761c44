/*
 * Gathers one default instance of each helper struct as public fields, so callers reach the trial,
 * update, theme, URL, INI, shell and utility helpers through a single object.
 */
using XStart.Libraries.Variables;

namespace XStart.Libraries.Methods
{
	internal class MethodsLib
	{
		public trial_struct Trial = default(trial_struct);

		public update_struct Update = default(update_struct);

		public theme_struct Theme = default(theme_struct);

		public url_struct Url = default(url_struct);

		public ini_struct Ini = default(ini_struct);

		public explorer_struct Explorer = default(explorer_struct);

		public utility_struct Utility = default(utility_struct);
	}
}
