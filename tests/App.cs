using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using LitJson;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the app in the player, served by the content-server stand-in on a free loopback port.</summary>
static class App
{
	static App()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		ContentServer.Start(url);
		HttpClient.DefaultProxy = new WebProxy(url);
		PlayerPrefs.path = Path.GetTempFileName();
		Console.SetOut(TextWriter.Null);
	}

	/// <summary>A fresh start, run until the home page has loaded; then each command in turn.</summary>
	public static void Start(params string[] commands)
	{
		Player.Start(1);
		Do(commands);
	}

	public static string Do(params string[] commands)
	{
		return string.Concat(commands.Select(Player.Do));
	}

	public static GameObject Find(string path) { return Player.Find(path); }

	public static T Get<T>(string path) where T : class { return Find(path).GetComponent<T>(); }

	public static bool Active(string path) { return Find(path).activeInHierarchy; }

	/// <summary>Serves an edited copy of a JSON file of the server's data while the action runs.</summary>
	public static void Edited(string file, Action<JsonData> edit, Action action)
	{
		string path = Path.Combine(ContentServer.data, file);
		string text = File.ReadAllText(path);
		JsonData json = JsonMapper.ToObject(text);
		edit(json);
		File.WriteAllText(path, json.ToJson());
		try
		{
			action();
		}
		finally
		{
			File.WriteAllText(path, text);
		}
	}

	/// <summary>Hides a file of the server's data while the action runs.</summary>
	public static void Without(string file, Action action)
	{
		string path = Path.Combine(ContentServer.data, file);
		File.Move(path, path + ".hidden");
		try
		{
			action();
		}
		finally
		{
			File.Move(path + ".hidden", path);
		}
	}
}
