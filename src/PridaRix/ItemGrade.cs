namespace PridaRix
{
	// ItemData.grade; 0 is a normal item.
	public enum ItemGrade
	{
		eRare = 1,
		eEpic = 2,
		eUnique = 3,
	}
}
