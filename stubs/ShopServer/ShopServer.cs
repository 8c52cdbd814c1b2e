// Stand-in for the game's shop servers (the price list, GetPrices.php, and the sale records, addSale.php),
// written for this project: not their code. A small HTTP server on a loopback port; the price list comes from
// prices.json beside it, and the sales it receives are kept in memory and logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class ShopServer
{
	public readonly List<KeyValuePair<string, string>> sales = new List<KeyValuePair<string, string>>();
	readonly HttpListener listener = new HttpListener();
	readonly string prices = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "prices.json"));

	/// <summary>Listens at http://127.0.0.1:port/ until stopped.</summary>
	public ShopServer(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Close(); }

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			var form = HttpUtility.ParseQueryString(body);
			string reply = "";
			switch (context.Request.Url.AbsolutePath)
			{
				case "/shop/GetPrices.php":
					reply = prices;
					Console.WriteLine("Shop server: sent the price list");
					break;
				case "/sales/addSale.php":
					lock (sales) sales.Add(new KeyValuePair<string, string>(form["sale_name"], form["sale_amount"]));
					Console.WriteLine("Shop server: sale " + form["sale_name"] + " " + form["sale_amount"]);
					reply = "OK";
					break;
				default:
					context.Response.StatusCode = 404;
					break;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	/// <summary>Serves on the port given (8090 by default) until ended.</summary>
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
		new ShopServer(port);
		Console.WriteLine("Shop server listening on http://127.0.0.1:" + port + "/");
		Thread.Sleep(Timeout.Infinite);
	}
}
