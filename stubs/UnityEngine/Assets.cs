// Stand-in for the Unity engine's assets and storage: Resources (assets the host registers),
// Application, PlayerPrefs (in memory), WWW (real HTTP on a worker thread, or a file:// read),
// AssetBundle (a bundle file is plain text, one asset name a line; an empty file is no bundle),
// Texture2D (a blank screen read and encoded as a real JPEG through System.Drawing) and Sprite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		/// <summary>The host's side: what Resources.Load(path) gives.</summary>
		public static void Add(string path, Object asset) { assets[path] = asset; }
		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
		/// <summary>Every component of the type in the scene, inactive objects included.</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Engine.SceneObjects()) list.AddRange(go.GetComponents<T>());
			return list.ToArray();
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class Application
	{
		/// <summary>Set by the host: the app's data folder.</summary>
		public static string persistentDataPath = Path.GetTempPath();
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void DeleteAll() { values.Clear(); }
	}

	/// <summary>Fetches a URL on a worker thread (HTTP follows the http_proxy setting) or reads a file:// path.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public readonly string url;
		volatile bool done;
		long got, total = -1;
		byte[] data;
		string fail;

		public WWW(string url)
		{
			this.url = url;
			Thread t = new Thread(Fetch) { IsBackground = true };
			t.Start();
		}

		void Fetch()
		{
			try
			{
				if (url.StartsWith("file://")) data = File.ReadAllBytes(url.Substring(7));
				else
				{
					HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
					using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
					using (Stream s = res.GetResponseStream())
					{
						total = res.ContentLength;
						MemoryStream m = new MemoryStream();
						byte[] buf = new byte[8192];
						int n;
						while ((n = s.Read(buf, 0, buf.Length)) > 0) { m.Write(buf, 0, n); Interlocked.Add(ref got, n); }
						data = m.ToArray();
					}
				}
			}
			catch (WebException e)
			{
				HttpWebResponse r = e.Response as HttpWebResponse;
				fail = r != null ? (int)r.StatusCode + " " + r.StatusDescription : e.Message;
			}
			catch (Exception e) { fail = e.Message; }
			done = true;
		}

		public bool isDone { get { return done; } }
		public override bool keepWaiting { get { return !done; } }
		public float progress { get { return done ? 1 : total > 0 ? (float)Interlocked.Read(ref got) / total : 0; } }
		public string error { get { return done ? fail : null; } }
		public byte[] bytes { get { return data ?? new byte[0]; } }
		public void Dispose() { data = null; }
	}

	public class AssetBundle : Object
	{
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		internal List<string> names = new List<string>();

		/// <summary>The host's side: what a bundle's asset of this name is (else a blank GameObject).</summary>
		public static void Register(string assetName, Object asset) { registered[assetName] = asset; }

		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			AssetBundleCreateRequest r = new AssetBundleCreateRequest { isDone = true };
			if (File.Exists(path) && new FileInfo(path).Length == 0) Debug.LogError("Unable to read header from archive file: " + path);
			else if (File.Exists(path))
			{
				r.assetBundle = new AssetBundle { name = Path.GetFileName(path) };
				foreach (string line in File.ReadAllLines(path)) if (line.Trim().Length > 0) r.assetBundle.names.Add(line.Trim());
			}
			else Debug.LogError("Unable to open archive file: " + path);
			return r;
		}

		public void Unload(bool unloadAllLoadedObjects) { names.Clear(); }

		public AssetBundleRequest LoadAssetAsync(string assetName, Type type)
		{
			AssetBundleRequest r = new AssetBundleRequest { isDone = true };
			if (!names.Contains(assetName)) return r;
			Object o;
			if (!registered.TryGetValue(assetName, out o) || !o)
			{
				bool loading = Engine.Loading;
				Engine.Loading = true;
				o = new GameObject(assetName);
				Engine.Loading = loading;
			}
			r.asset = o;
			return r;
		}
	}
	public class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle; }
	public class AssetBundleRequest : AsyncOperation { public Object asset; }

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Object
	{
		public readonly int width, height;
		readonly byte[] rgb;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width; this.height = height;
			rgb = new byte[width * height * 3];
		}
		/// <summary>Reads the screen; nothing is rendered here, so it is black.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { Array.Clear(rgb, 0, rgb.Length); }
		public void Apply() { }
		public byte[] EncodeToJPG()
		{
			using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
			using (MemoryStream m = new MemoryStream())
			{
				System.Drawing.Imaging.BitmapData d = bmp.LockBits(new System.Drawing.Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.WriteOnly, bmp.PixelFormat);
				for (int y = 0; y < height; y++)
					System.Runtime.InteropServices.Marshal.Copy(rgb, (height - 1 - y) * width * 3, d.Scan0 + y * d.Stride, width * 3);
				bmp.UnlockBits(d);
				bmp.Save(m, System.Drawing.Imaging.ImageFormat.Jpeg);
				return m.ToArray();
			}
		}
	}

	public class Sprite : Object { }
}
