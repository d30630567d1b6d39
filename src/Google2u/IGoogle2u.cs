namespace Google2u
{
	/// <summary>
	/// Marks a row class generated from a sheet.
	/// </summary>
	public interface IGoogle2uRow
	{
	}

	/// <summary>
	/// Marks a table class generated from a sheet; it holds the rows.
	/// </summary>
	public interface IGoogle2uDB
	{
	}
}
