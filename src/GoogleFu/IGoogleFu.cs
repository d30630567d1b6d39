namespace GoogleFu
{
	/// <summary>
	/// Marks a row class of the older sheet export.
	/// </summary>
	public interface IGoogleFuRow
	{
	}

	/// <summary>
	/// Marks a table class of the older sheet export.
	/// </summary>
	public interface IGoogleFuDB
	{
	}
}
