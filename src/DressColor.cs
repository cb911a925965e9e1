namespace DressProfile
{
	/// <summary>
	/// The princess's dress colours. Saved as the int value, so the order must stay as it is; a
	/// missing save reads 0, which is red.
	/// </summary>
	public enum DressColor
	{
		Red,
		Blue,
		Green,
		Orange,
		Purple
	}
}
