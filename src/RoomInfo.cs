using System.Collections.Generic;

namespace PlayerIOClient
{
	/// <summary>
	/// A room as listed by <see cref="Multiplayer.ListRooms(string, Dictionary{string, string}, int, int, Callback{RoomInfo[]})">ListRooms</see>.
	/// </summary>
	public class RoomInfo
	{
		/// <summary>The unique id of the room.</summary>
		public string Id { get; set; }
		/// <summary>The RoomType the room was created with.</summary>
		public string RoomType { get; set; }
		/// <summary>The custom key/value pairs of the room.</summary>
		public Dictionary<string, string> RoomData { get; set; }
	}
}
