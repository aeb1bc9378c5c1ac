namespace PlayerIOClient
{
	/// <summary>
	/// Receives the result of a call once it arrives.
	/// </summary>
	public delegate void Callback<T>(T value);
}
