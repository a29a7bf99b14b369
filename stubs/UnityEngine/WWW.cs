// Stand-in for the Unity engine's WWW, WWWForm and AssetBundle: WWW does the real HTTP request
// (through the http_proxy setting, where one is set) and is done when its constructor returns.
// An asset bundle here is a plain text file: the path of each object of its trees, one a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly string url;
		readonly byte[] bytes = new byte[0];
		public readonly string error;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				HttpResponseMessage response = form == null ? client.GetAsync(url).Result : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		string fileName { get { return Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath); } }

		public Texture2D texture
		{
			get
			{
				Texture2D tx = new Texture2D(1, 1);
				LoadImageIntoTexture(tx);
				return tx;
			}
		}

		/// <summary>Takes the PNG's own size from its header.</summary>
		public void LoadImageIntoTexture(Texture2D tx)
		{
			if (bytes.Length < 24) return;
			tx.width = BigEndian(16);
			tx.height = BigEndian(20);
			tx.name = fileName;
		}

		int BigEndian(int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }

		/// <summary>The WAV's length: its data size over its byte rate.</summary>
		public AudioClip audioClip
		{
			get { return new AudioClip(fileName, (float)BitConverter.ToInt32(bytes, 40) / BitConverter.ToInt32(bytes, 28)); }
		}

		public AssetBundle assetBundle { get { return new AssetBundle(text); } }
	}

	public class AssetBundle : Object
	{
		string[] paths;

		internal AssetBundle(string list)
		{
			paths = list.Split('\n').Select(p => p.Trim()).Where(p => p != "").ToArray();
		}

		/// <summary>Builds the named object's tree, each object with a renderer, the top one with an animation.</summary>
		public Object LoadAsset(string name)
		{
			if (!paths.Contains(name)) return null;
			GameObject top = Build(name, null);
			top.AddComponent<Animation>();
			List<GameObject> tree = top.Tree().ToList();
			Engine.objects.RemoveAll(tree.Contains);
			return top;
		}

		/// <summary>After this the bundle loads nothing; the objects built from it stay.</summary>
		public void Unload(bool unloadAllLoadedObjects) { paths = new string[0]; }

		GameObject Build(string path, Transform parent)
		{
			GameObject go = new GameObject(path.Split('/').Last());
			go.transform.SetParent(parent, false);
			go.AddComponent<Renderer>();
			foreach (string child in paths.Where(p => p.StartsWith(path + "/") && p.IndexOf('/', path.Length + 1) < 0))
				Build(child, go.transform);
			return go;
		}
	}
}
