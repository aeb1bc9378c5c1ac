/*
 * Implements Multiplayer by forwarding room requests to the channel, each with a flag saying
 * whether DevelopmentServer is set. Join results first pass through filterEndpoints, and connect
 * then tries the endpoints in order until one opens a Connection. The outcomes of connect go
 * through fireCallback, which queues them on identifier49 instead of calling them in place.
 * syncConnect blocks the calling thread until that same flow reports back.
 */
using System.Collections.Generic;
using System;
using System.Threading;

namespace PlayerIOClient.Internal
{
    internal class identifier950 : Multiplayer
	{
		private identifier115 channel;
        private Action<string> debugChannel;

		public identifier950(identifier115 channel)
		{
			this.channel = channel;
		}
		
		public override void CreateRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Callback<string> successCallback, Callback<PlayerIOError> errorCallback)
		{			
            channel.CreateRoom(roomId, roomType, visible, roomData, DevelopmentServer != null, successCallback, errorCallback);
		}
		
		public override void JoinRoom(string roomId, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
		{
			// Without a success callback, no connection is attempted.
			channel.JoinRoom(roomId, joinData, DevelopmentServer != null, result => {
				if (successCallback != null)
					this.connect(filterEndpoints(result.identifier186), result.identifier185, joinData, successCallback, errorCallback);
			}, errorCallback);
		}
		
		public override void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, Callback<RoomInfo[]> successCallback, Callback<PlayerIOError> errorCallback)
		{
			// A null room list reaches the callback as an empty array.
			channel.ListRooms(roomType, searchCriteria, resultLimit, resultOffset, DevelopmentServer != null, rooms => {
				if (successCallback != null)
					successCallback(rooms ?? new RoomInfo[]{});
			}, errorCallback);
		}

        public override void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
        {
            channel.CreateJoinRoom(roomId, roomType, visible, roomData, joinData, DevelopmentServer != null, result => {
                    if (debugChannel != null)
						debugChannel("got join room response from api server");

                    if (successCallback != null)
                        this.connect(filterEndpoints(result.identifier201), result.identifier200, joinData, successCallback, errorCallback);
            }, errorCallback);
        }

		/// <summary>
		/// Blocks until either callback has fired, then returns the connection or throws the error.
		/// </summary>
		private Connection syncConnect(List<identifier115.identifier187> endpoints, string joinKey, Dictionary<string, string> joinData)
		{
			var evt = new ManualResetEvent(false);

			PlayerIOError resultError = null;
			Connection resultConnection = null;

			connect(
                endpoints, 
				joinKey, 
				joinData, 
				delegate(Connection connection) {
					resultConnection = connection;
					evt.Set();
				},
				delegate(PlayerIOError error) {
					resultError = error;
					evt.Set();
				}
			);
			
			evt.WaitOne();
			
			if (resultConnection != null)
				return resultConnection;
			
			throw resultError;
		}

		/// <summary>
		/// Tries the first endpoint. On failure it drops that endpoint from the list and tries the
		/// next one, in order. The error callback fires only after the last endpoint fails, or at
		/// once if the list is empty. The list is changed in place.
		/// </summary>
		private void connect(List<identifier115.identifier187> endpoints, string joinKey, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
		{
			if (endpoints.Count == 0)
			{
				if (errorCallback != null)
					fireCallback(errorCallback, new PlayerIOError(ErrorCode.GeneralError, "No game server endpoints to connect to."));
				return;
			}
            if (debugChannel != null)
                debugChannel("Connecting to: " + endpoints[0].identifier188 + ":" + endpoints[0].identifier189);

			new Connection(
				identifier29.Convert(endpoints[0]), 
				joinKey, 
				joinData, 
				delegate(Connection connection) {
					fireCallback(successCallback, connection);
				}, 
				delegate(PlayerIOError error) {	
					if (debugChannel != null)
                    	debugChannel(string.Format("Error connecting to: {0}:{1} {2}", endpoints[0].identifier188, endpoints[0].identifier189, error.Message));

					// A failing endpoint is dropped only while others remain. The last one stays
					// in the list, and its error is passed on.
					if (endpoints.Count > 1)
					{
						endpoints.RemoveAt(0);
						connect(endpoints, joinKey, joinData, successCallback, errorCallback);
					}
					else
					{
						if (debugChannel != null)
                    		debugChannel("No more endpoints to try, failing completely and calling errorCallback.");
						if (errorCallback != null)
							fireCallback(errorCallback, error);
					}
				},
                UseSecureConnections
			);
		}
		
		private void fireCallback<T>(Callback<T> callback, T value)
		{
			identifier49.Enqueue(new identifier49.identifier51<T>() { Callback = callback, Value = value }, true);
		}
		
		/// <summary>
		/// Chooses the endpoints to try, after turning a null list into an empty one. A
		/// DevelopmentServer replaces them all with itself. Otherwise a GameServerEndpointFilter
		/// receives them as ServerEndpoint values and its result replaces them. Otherwise, on a
		/// carrier data network, they are reordered.
		/// </summary>
		private List<identifier115.identifier187> filterEndpoints(List<identifier115.identifier187> endpoints)
		{
			if (endpoints == null)
				endpoints = new List<identifier115.identifier187>();
			
			if (this.DevelopmentServer != null)
			{
				endpoints.Clear();
				endpoints.Add(new identifier115.identifier187 { identifier188 = this.DevelopmentServer.Address, identifier189 = this.DevelopmentServer.Port });
				return endpoints;
			}

		    if (this.GameServerEndpointFilter != null) {
                var list = new List<ServerEndpoint>(endpoints.Count);
                foreach (identifier115.identifier187 e in endpoints)
                    list.Add(new ServerEndpoint(e.identifier188, e.identifier189));
                var result = GameServerEndpointFilter(list);
                endpoints.Clear();
                foreach (ServerEndpoint e in result)
                    endpoints.Add(new identifier115.identifier187 { identifier188=e.Address, identifier189=e.Port });
		        return endpoints;
		    }

            // Endpoints with port 1024 or higher move to the front in reverse order, and the rest
            // follow in their original order. For example, A:80, B:8184, C:443, D:9000 becomes D,
            // B, A, C.
            if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                var result = new List<identifier115.identifier187>();
                foreach (identifier115.identifier187 e in endpoints)
                    if (e.identifier189 < 1024) result.Add(e); else result.Insert(0, e);
                return result;
            }
		    
            return endpoints;
		}
	}
}
