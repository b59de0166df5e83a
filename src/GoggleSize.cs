public enum GoggleSize
{
	/// <summary>
	/// Lowercase none is 0; Small to Large are 1 to 3 and Hidden is 4.
	/// </summary>
	none,
	/// <summary>
	/// 小型
	/// </summary>
    Small,
    /// <summary>
	/// 中型
	/// </summary>
 	Middle,

    /// <summary>
	/// 大型
	/// </summary>
    Large,

    Hidden,

}
