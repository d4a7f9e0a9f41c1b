namespace obritia.Shop
{
	/// <summary>
	/// Mirrors TorchStringTable.LangID value for value, so the two are cast into each other.
	/// </summary>
	public enum Lang
	{
		e_None = 0,
		e_Korean = 1,
		e_English = 2,
		e_Japanese = 3,
		e_Chinese_Simplified = 4,
		e_Chinese_Traditional = 5
	}
}
