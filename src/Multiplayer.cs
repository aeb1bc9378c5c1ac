using System.Collections.Generic;

namespace PlayerIOClient
{
	/// <summary>
	/// Multiplayer manages creation and joining of multiplayer rooms (games)
	/// </summary>
	public abstract class Multiplayer
	{
		/// <summary>
		/// When developing you can set the local <see cref="ServerEndpoint">DevelopmentServer</see> to connect to a specific IP without searching for a server. 
		/// </summary>
		[System.Obsolete("Please use DevelopmentServer property instead")]
		public ServerEndpoint DevServer
		{
			// Obsolete alias. Reading or writing it is the same as using DevelopmentServer.
			get { return DevelopmentServer; }
			set { DevelopmentServer = value; }
		}
		/// <summary>
		/// When developing you can set the local <see cref="ServerEndpoint">DevelopmentServer</see> to connect to a specific IP without searching for a server. 
		/// </summary>
		public ServerEndpoint DevelopmentServer { get; set; }

		/// <summary>
		/// You can set a <see cref="GameServerEndpointFilterDelegate">GameServerEndpointFilterDelegate</see> in order to filter/change/reorder the game server endpoints used when connecting to a multiplayer game.
		/// </summary>
		public GameServerEndpointFilterDelegate GameServerEndpointFilter { get; set; }

        /// <summary>
        /// Used to specify if multiplayer messages should be transmitted securely (this will create an initial connection delay)
        /// </summary>
        public bool UseSecureConnections { get; set; }
		
		/// <summary>
		/// Places a new <see cref="ConnectionAPI.Room">Room</see> on the logged in PlayerIO Game.
		/// </summary>
		/// <param name="roomId">The unique <see cref="ConnectionAPI.Room.Id">id</see> of the new room.</param>
		/// <param name="roomType">Specifies what RoomType of room to create.</param>
        /// <param name="visible">Specifies if the Room should be visible in the Lobby</param>
		/// <param name="roomData">Custom key/value pairs given to the RoomInfo object.</param>
		/// <param name="successCallback">On success the method will return <see cref="ConnectionAPI.Room.Id">id</see> of the created room.</param>
		/// <param name="errorCallback">On error the method will return a <see cref="PlayerIOError">PlayerIOError</see> object.</param>
		public abstract void CreateRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Callback<string> successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Connect to an existing room on the logged in PlayerIO Game.
		/// </summary>
		/// <param name="roomId">The unique <see cref="ConnectionAPI.Room.Id">id</see> of the new room.</param>
		/// <param name="joinData">Can be used to pass variables to the room during the join process. </param>
		/// <param name="successCallback">On success the method will return an instance of the <see cref="Connection"/> object.</param>
		/// <param name="errorCallback">On error the method will return a <see cref="PlayerIOError">PlayerIOError</see> object.</param>
		/// <example>
		/// client.Multiplayer.JoinRoom(
		///     roomId,
		///     joinData,
		///     OnConnection,
		///     OnError
		/// );
		/// </example>
		public abstract void JoinRoom(string roomId, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Lists all rooms on the logged in PlayerIO Game.
		/// </summary>
		/// <param name="roomType">Filters the returned list of rooms based on their <see cref="ConnectionAPI.Room.RoomType">RoomType</see></param>
		/// <param name="searchCriteria">Used to filter the found rooms by their <see cref="ConnectionAPI.Room.Data">RoomData</see> property.</param>
		/// <param name="resultLimit">States the maximum amount of rooms to return.</param>
		/// <param name="resultOffset">Specifies the amount room that will be skipped from the result, allowing retrieval of additional results.</param>
		/// <param name="successCallback">On success the method will return an array of <see cref="RoomInfo">RoomInfo</see> objects.</param>
		/// <param name="errorCallback">On error the method will return a <see cref="PlayerIOError">PlayerIOError</see> object.</param>
		public abstract void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, Callback<RoomInfo[]> successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Tries to create a room and then join it right after
		/// </summary>
		/// <param name="roomId"></param>
		/// <param name="roomType"></param>
		/// <param name="visible"></param>
		/// <param name="roomData"></param>
		/// <param name="joinData"></param>
		/// <param name="successCallback"></param>
		/// <param name="errorCallback"></param>
        public abstract void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback);
		
		/// <summary>
		/// Places a new <see cref="ConnectionAPI.Room">Room</see> on the logged in PlayerIO Game.
		/// </summary>
		/// <param name="roomId">The unique <see cref="ConnectionAPI.Room.Id">id</see> of the new room.</param>
		/// <param name="roomType">Specifies what RoomType of room to create.</param>
        /// <param name="visible">Specifies if the Room should be visible in the Lobby</param>
		/// <param name="roomData">Custom key/value pairs given to the RoomInfo object.</param>
		/// <param name="successCallback">On success the method will return the <see cref="ConnectionAPI.Room.Id">id</see> of the created room.</param>
		/// <example>
		/// client.Multiplayer.CreateRoom(
		///     "new room one",
		///     "TempRoomType",
		///     true,
		///     new Dictionary&lt;string, string&gt;(),
		///     CreateRoomSuccess
		/// );
		/// </example>
		public void CreateRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Callback<string> successCallback)
		{
			// Forwards to the full overload with a null error callback. How a failure is handled
			// then is up to the implementing class.
			CreateRoom(roomId, roomType, visible, roomData, successCallback, null);
		}

		/// <summary>
		/// Connect to an existing room on the logged in PlayerIO Game.
		/// </summary>
		/// <param name="roomId">The unique <see cref="ConnectionAPI.Room.Id">id</see> of the new room.</param>
		/// <param name="joinData">Can be used to pass variables to the room during the join process. </param>
		/// <param name="successCallback">On success the method will return an instance of the Connection object.</param>
		/// <example>
		/// client.Multiplayer.JoinRoom(
		///     roomId,
		///     joinData,
		///     OnConnection
		/// );
		/// </example>
		public void JoinRoom(string roomId, Dictionary<string, string> joinData, Callback<Connection> successCallback)
		{
			// Forwards with a null error callback. In the channel-based implementation, a failure
			// while connecting then goes unreported.
			JoinRoom(roomId, joinData, successCallback, null);
		}

		/// <summary>
		/// Lists all rooms on the logged in PlayerIO Game.
		/// </summary>
		/// <param name="roomType">Filters the returned list of rooms based on their <see cref="ConnectionAPI.Room.RoomType">RoomType</see></param>
		/// <param name="searchCriteria">Used to filter the found rooms by their <see cref="ConnectionAPI.Room.Data">RoomData</see> property.</param>
		/// <param name="resultLimit">States the maximum amount of rooms to return.</param>
		/// <param name="resultOffset">Specifies the amount room that will be skipped from the result, allowing retrieval of additional results.</param>
		/// <param name="successCallback">On success the method will return an array of <see cref="RoomInfo">RoomInfo</see> objects.</param>
		public void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, Callback<RoomInfo[]> successCallback)
		{
			// Forwards with a null error callback.
			ListRooms(roomType, searchCriteria, resultLimit, resultOffset, successCallback, null);
		}
		
		/// <summary>
		/// Tries to create a room and then join it right after
		/// </summary>
		/// <param name="roomId"></param>
		/// <param name="roomType"></param>
		/// <param name="visible"></param>
		/// <param name="roomData"></param>
		/// <param name="joinData"></param>
		/// <param name="successCallback"></param>
        public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback) 
        {
            // Forwards with a null error callback. In the channel-based implementation, a failure
            // while connecting then goes unreported.
            CreateJoinRoom(roomId, roomType, visible, roomData, joinData, successCallback, null);
        }
	}
}
