// Stand-in for Google's real-time multiplayer servers: a small relay on this machine (TCP on 127.0.0.1) that pairs
// two players into a room, forwards their messages and invitations, and tells each when the other leaves.
// GP_RelayClient is host side too: a test can open a second client to play the other side in the same process.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

// Messages are lines of space-separated words; names and data are base64.
// To the relay: HELLO id name, FIND, SEND data, LEAVE, INVITE, ACCEPT invite, DECLINE invite.
// From it: WELCOME, WAIT, ROOM room creatorId peerId peerName, DATA data, ACK data, LEFT peerId, INVITED invite peerId peerName,
// NOONE, INVITE invite peerId peerName, DECLINED peerId, REMOVED invite; CLOSED is added when the connection ends.
public class GP_RelayClient
{
	private readonly TcpClient tcp;
	private readonly StreamWriter writer;
	private readonly BlockingCollection<string[]> inbox = new BlockingCollection<string[]>();

	public GP_RelayClient(string playerId, string playerName, int port)
	{
		PlayerId = playerId;
		PlayerName = playerName;
		try {
			tcp = new TcpClient("127.0.0.1", port);
		} catch (SocketException) {
			GP_RelayServer.Start(port);
			tcp = new TcpClient("127.0.0.1", port);
		}
		writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
		StreamReader reader = new StreamReader(tcp.GetStream(), Encoding.UTF8);
		// Known to the relay once it answers WELCOME.
		Write("HELLO", playerId, Encode(playerName));
		tcp.ReceiveTimeout = 5000;
		if (reader.ReadLine() != "WELCOME") throw new IOException("no relay on port " + port);
		tcp.ReceiveTimeout = 0;
		new Thread(() => {
			try {
				string line;
				while ((line = reader.ReadLine()) != null) inbox.Add(line.Split(' '));
			} catch (Exception) {
			}
			inbox.Add(new[] { "CLOSED" });
		}) { IsBackground = true }.Start();
	}

	internal string PlayerId { get; private set; }
	internal string PlayerName { get; private set; }

	public void FindMatch() { Write("FIND"); }
	public void SendData(byte[] data) { Write("SEND", Convert.ToBase64String(data)); }
	public void Leave() { Write("LEAVE"); }
	public void Invite() { Write("INVITE"); }
	internal void Accept(string invitationId) { Write("ACCEPT", invitationId); }
	internal void Decline(string invitationId) { Write("DECLINE", invitationId); }
	public void Close() { tcp.Close(); }

	// The next message from the relay, or null when none comes within timeoutMs.
	public string[] Next(int timeoutMs)
	{
		string[] message;
		return inbox.TryTake(out message, timeoutMs) ? message : null;
	}

	private static string Encode(string text) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty)); }
	internal static string Decode(string text) { return Encoding.UTF8.GetString(Convert.FromBase64String(text)); }

	private void Write(params string[] words)
	{
		try {
			lock (writer) writer.WriteLine(string.Join(" ", words));
		} catch (Exception) {
		}
	}
}

internal static class GP_RelayServer
{
	private class Conn
	{
		public TcpClient Tcp;
		public StreamWriter Writer;
		public string Id = string.Empty, Name = string.Empty;
		public Conn Peer;
	}

	private static readonly object sync = new object();
	private static readonly List<Conn> conns = new List<Conn>(), waiting = new List<Conn>();
	private static readonly Dictionary<string, Conn[]> invites = new Dictionary<string, Conn[]>();
	private static TcpListener listener;
	private static int counter;

	static GP_RelayServer()
	{
		UnityEngine.EngineHost.Resetting += Stop;
	}

	// Listens on the port unless it is taken (then another process is the relay).
	internal static void Start(int port)
	{
		lock (sync) {
			Stop();
			TcpListener l = new TcpListener(IPAddress.Loopback, port);
			try {
				l.Start();
			} catch (SocketException) {
				return;
			}
			listener = l;
			new Thread(() => {
				try {
					while (true) {
						TcpClient tcp = l.AcceptTcpClient();
						new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
					}
				} catch (Exception) {
				}
			}) { IsBackground = true }.Start();
		}
	}

	internal static void Stop()
	{
		lock (sync) {
			if (listener != null) listener.Stop();
			listener = null;
			foreach (Conn c in conns) c.Tcp.Close();
			conns.Clear();
			waiting.Clear();
			invites.Clear();
		}
	}

	private static void Serve(TcpClient tcp)
	{
		Conn c = new Conn { Tcp = tcp, Writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" } };
		lock (sync) conns.Add(c);
		try {
			StreamReader reader = new StreamReader(tcp.GetStream(), Encoding.UTF8);
			string line;
			while ((line = reader.ReadLine()) != null) {
				lock (sync) Handle(c, line.Split(' '));
			}
		} catch (Exception) {
		}
		lock (sync) {
			Leave(c);
			Withdraw(c, 1, "DECLINED");
			conns.Remove(c);
		}
		tcp.Close();
	}

	private static void Handle(Conn c, string[] m)
	{
		Conn[] invite;
		switch (m[0]) {
		case "HELLO":
			c.Id = m[1];
			c.Name = m[2];
			Send(c, "WELCOME");
			break;
		case "FIND":
			// Automatching never pairs a player with themself; the first searcher creates the room.
			Conn other = waiting.Find(w => w.Id != c.Id);
			if (other == null) {
				if (!waiting.Contains(c)) waiting.Add(c);
				Send(c, "WAIT");
			} else {
				Pair(other, c);
			}
			break;
		case "SEND":
			if (c.Peer != null) {
				Send(c.Peer, "DATA", m[1]);
				Send(c, "ACK", m[1]);
			}
			break;
		case "LEAVE":
			Leave(c);
			break;
		case "INVITE":
			Conn to = conns.Find(o => o != c && o.Peer == null && o.Id != string.Empty && o.Id != c.Id);
			if (to == null) {
				Send(c, "NOONE");
			} else {
				string id = "invite-" + (++counter);
				invites[id] = new[] { c, to };
				Send(c, "INVITED", id, to.Id, to.Name);
				Send(to, "INVITE", id, c.Id, c.Name);
			}
			break;
		case "ACCEPT":
		case "DECLINE":
			if (invites.TryGetValue(m[1], out invite) && invite[1] == c) {
				invites.Remove(m[1]);
				if (m[0] == "DECLINE") Send(invite[0], "DECLINED", c.Id);
				else if (invite[0].Peer == null) Pair(invite[0], c);
			}
			break;
		}
	}

	private static void Pair(Conn creator, Conn joiner)
	{
		waiting.Remove(creator);
		waiting.Remove(joiner);
		creator.Peer = joiner;
		joiner.Peer = creator;
		string room = "room-" + (++counter);
		Send(creator, "ROOM", room, creator.Id, joiner.Id, joiner.Name);
		Send(joiner, "ROOM", room, creator.Id, creator.Id, creator.Name);
	}

	private static void Leave(Conn c)
	{
		waiting.Remove(c);
		if (c.Peer != null) {
			Send(c.Peer, "LEFT", c.Id);
			c.Peer.Peer = null;
			c.Peer = null;
		}
		Withdraw(c, 0, "REMOVED");
	}

	// Drops the invitations c sent (side 0: the invitee hears REMOVED invite) or got (side 1: the inviter hears DECLINED c).
	private static void Withdraw(Conn c, int side, string word)
	{
		foreach (KeyValuePair<string, Conn[]> i in new List<KeyValuePair<string, Conn[]>>(invites)) {
			if (i.Value[side] == c) {
				invites.Remove(i.Key);
				Send(i.Value[1 - side], word, side == 0 ? i.Key : c.Id);
			}
		}
	}

	private static void Send(Conn c, params string[] words)
	{
		try {
			c.Writer.WriteLine(string.Join(" ", words));
		} catch (Exception) {
		}
	}
}
