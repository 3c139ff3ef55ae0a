// Stand-in for the game's ban server: the account check (GET su.php / surod.php ?email=<user id>)
// gets "b" for a banned user, the mod check (GET sumod.php ?mod=<MD5 of the mod's .ini>) gets
// "modbloqueado" for a banned mod, anything else an empty body. The banned user ids and mod hashes
// are the lines of a list file, read again at each request. It listens on 127.0.0.1 and also takes
// a request as a proxy does (the whole URL in the request line), so http_proxy pointed here sends
// the game's checks to it with the game's own URLs.
// Start: dotnet run --project stubs/BanServer -- LIST [PORT]   (port 8765 if none)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

static class BanServer
{
	static void Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.Error.WriteLine("usage: BanServer LIST [PORT]");
			Environment.Exit(2);
		}
		string lista = Path.GetFullPath(args[0]);
		int porta = args.Length > 1 ? int.Parse(args[1]) : 8765;
		TcpListener escuta = new TcpListener(IPAddress.Loopback, porta);
		escuta.Start();
		Console.WriteLine("ban server on http://127.0.0.1:" + porta + "/, list " + lista);
		while (true)
		{
			using (TcpClient cliente = escuta.AcceptTcpClient())
			{
				try { Atende(cliente.GetStream(), lista); }
				catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			}
		}
	}

	static void Atende(NetworkStream rede, string lista)
	{
		StreamReader ler = new StreamReader(rede, Encoding.ASCII);
		string linha = ler.ReadLine() ?? "";	// "GET /su/su.php?email=x HTTP/1.1", or "GET http://host/su/su.php?email=x HTTP/1.1" as a proxy
		while (!string.IsNullOrEmpty(ler.ReadLine())) { }
		string[] partes = linha.Split(' ');
		string status = "200 OK", corpo = "";
		if (partes.Length < 3 || partes[0] != "GET")
		{
			status = "405 Method Not Allowed";
		}
		else
		{
			string[] banidos = File.ReadAllLines(lista).Select(l => l.Trim()).Where(l => l != "").ToArray();
			foreach (string par in new Uri(new Uri("http://127.0.0.1/"), partes[1]).Query.TrimStart('?').Split('&'))
			{
				int igual = par.IndexOf('=');
				if (igual < 0 || !banidos.Contains(Uri.UnescapeDataString(par.Substring(igual + 1)), StringComparer.OrdinalIgnoreCase)) continue;
				if (par.StartsWith("email=")) corpo = "b";
				if (par.StartsWith("mod=")) corpo = "modbloqueado";
			}
		}
		Console.WriteLine(linha + " -> " + status + " \"" + corpo + "\"");
		byte[] resposta = Encoding.UTF8.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain\r\nContent-Length: "
			+ Encoding.UTF8.GetByteCount(corpo) + "\r\nConnection: close\r\n\r\n" + corpo);
		rede.Write(resposta, 0, resposta.Length);
	}
}
