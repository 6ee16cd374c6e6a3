using System.Collections.Generic;

namespace LorvoTix.Shadow
{
	/// <summary>
	/// A realtime match found by matchmaking: where to connect, with which token, and who plays.
	/// </summary>
	public class RTSessionInfo
	{
		public class RTPlayer
		{
			public string id;
			public int peerId;
			public bool isOnline;
		}

		public string hostURL;
		public int port;
		public string accessToken;
		public List<RTPlayer> players = new List<RTPlayer>();

		public RTSessionInfo(ShadowJSON jo)
		{
			hostURL = jo["host"] ? jo["host"].str : null;
			port = jo["port"] ? jo["port"].i : 0;
			accessToken = jo["accessToken"] ? jo["accessToken"].str : null;
			for (int i = 0; jo["participants"] && i < jo["participants"].Count; i++)
			{
				var p = jo["participants"][i];
				players.Add(new RTPlayer { id = p["id"].str, peerId = p["peerId"].i });
			}
		}
	}
}
