namespace XStart
{
	/// <summary>
	/// Modifier bits of a shortcut key, as RegisterHotKey takes them.
	/// </summary>
	public enum KeyMouseModifiers
	{
		None = 0
	}
}
