namespace Scripts.Syririo.Interface
{
	/// <summary>
	/// The grammar categories of the menu. A category's progress is stored in PlayerPrefs under its name.
	/// </summary>
	public enum Category
	{
		substantiv,
		adjectiv,
		pronume,
		numeral,
		verb,
		adverb,
		prepozitie,
		conjunctie,
		interjectie
	}
}
