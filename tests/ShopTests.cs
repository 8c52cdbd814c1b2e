/*
 * Checks the shop's network calls against a local ShopServer stub that records sales. StartServer
 * must run after World.Fresh, because Fresh points SHOP_SERVER at a refused port, and each test
 * stops the server in finally.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	/// <summary>The stub shop server on a free loopback port, with the setting pointing the scripts at it.</summary>
	static ShopServer StartServer()
	{
		// Port 0 lets the OS pick a free loopback port; the probe is then stopped so ShopServer
		// can bind the same number.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		ShopServer server = new ShopServer(port);
		Environment.SetEnvironmentVariable("SHOP_SERVER", "http://127.0.0.1:" + port);
		return server;
	}

	[Fact]
	public void AMobileBuildFetchesThePriceListAndADesktopBuildDoesNot()
	{
		World.Fresh();
		ShopServer server = StartServer();
		try
		{
			// Clearing items first means the Null check shows that the desktop open fetched
			// nothing.
			IAPPricing.items = null;
			World.Open("ChooseLevel");
			Assert.Null(IAPPricing.items);

			GameManager.forMobile = true;
			World.Open("ChooseLevel");
			Assert.Contains("\"id\":\"gibraltar\",\"price\":\"USD$3.99\"", IAPPricing.items.ToString());
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void APaidPurchasePostsItsSaleOnce()
	{
		World.Fresh();
		ShopServer server = StartServer();
		try
		{
			World.Open("ChooseLevel");
			UnityPurchasing.testStorePays = true;
			GameObject.Find("Boston_buy").GetComponent<Button>().onClick.Invoke();
			Engine.Run(0.2f);
			Assert.Single(server.sales);
			Assert.Equal("google_am3d1_boston", server.sales[0].Key);
			Assert.Equal("USD$3.99", server.sales[0].Value);

			// A second purchase through Purchaser leaves the recorded sale count at one.
			GameObject.Find("Purchaser").GetComponent<Purchaser>().Buy_boston();
			Engine.Run(0.2f);
			Assert.Single(server.sales);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void TheOnlineServicesStartInTheProductionEnvironment()
	{
		World.Fresh();
		// No stub server is started here; the test checks only the log line.
		World.Open("ChooseLevel");
		Assert.Contains("Services initialized in environment production", World.log.ToString());
	}
}
