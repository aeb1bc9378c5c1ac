namespace PlayerIOClient
{
	/// <summary>
	/// What went wrong in a <see cref="PlayerIOError">PlayerIOError</see>.
	/// </summary>
	public enum ErrorCode
	{
		GeneralError,
		ArgumentOutOfRange,
		CircularReference,
		RoomAlreadyExists,
		UnknownRoom
	}

	/// <summary>
	/// An error reported by the library or by the service.
	/// </summary>
	public class PlayerIOError : System.Exception
	{
		/// <summary>
		/// What went wrong.
		/// </summary>
		public ErrorCode ErrorCode { get; private set; }

		public PlayerIOError(ErrorCode errorCode, string message) : base(message)
		{
			ErrorCode = errorCode;
		}
	}
}
