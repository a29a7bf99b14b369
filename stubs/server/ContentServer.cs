// Stand-in for the app's content server (every host that the scripts post to and fetch from):
// getCategories answers the categories document, getSlides the slides document of the posted
// category_id, and any other GET the file of that name from the data folder. It listens on
// loopback only; the app reaches it through the http_proxy setting.
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

public static class ContentServer
{
	public static readonly string data = Path.Combine(System.AppContext.BaseDirectory, "data");

	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "http://127.0.0.1:5080").WaitForShutdown();
	}

	public static WebApplication Start(string url)
	{
		WebApplication app = WebApplication.Create();
		app.Urls.Add(url);
		app.Run(Answer);
		app.StartAsync().Wait();
		return app;
	}

	static async Task Answer(HttpContext context)
	{
		string path = context.Request.Path.Value ?? "";
		string file = null;
		if (path.EndsWith("/getCategories")) file = "categories.json";
		else if (path.EndsWith("/getSlides") && context.Request.HasFormContentType)
			file = "slides" + Path.GetFileName((await context.Request.ReadFormAsync())["category_id"].ToString()) + ".json";
		else if (context.Request.Method == "GET") file = Path.GetFileName(path);
		if (string.IsNullOrEmpty(file) || !File.Exists(Path.Combine(data, file)))
		{
			context.Response.StatusCode = 404;
			return;
		}
		await context.Response.SendFileAsync(Path.Combine(data, file));
	}
}
