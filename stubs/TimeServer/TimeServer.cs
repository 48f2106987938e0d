// Stand-in for the internet time server that DailyTime asks (it cannot be reached from here): a
// loopback HTTP server that answers any GET, also one sent to it as a proxy, with today's date from
// this machine's clock, as a list of objects holding "Year", "Month" and "Day".
// dotnet run --project stubs/TimeServer -- PORT
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class TimeServer
{
	public static int Main(string[] args)
	{
		Start(int.Parse(args[0]));
		Console.WriteLine("time server on 127.0.0.1:" + args[0]);
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}

	public static TcpListener Start(int port)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(() => Serve(listener));
		return listener;
	}

	static async Task Serve(TcpListener listener)
	{
		while (true)
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(() => Answer(client));
		}
	}

	static void Answer(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream);
			string line;
			while (!string.IsNullOrEmpty(line = reader.ReadLine())) { }
			DateTime now = DateTime.Now;
			byte[] body = Encoding.UTF8.GetBytes(string.Format("[{{\"Year\":\"{0}\",\"Month\":\"{1}\",\"Day\":\"{2}\"}}]", now.Year, now.Month, now.Day));
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
		}
	}
}
