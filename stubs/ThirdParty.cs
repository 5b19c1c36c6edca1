// Third-party stand-ins: the KopiLua and Holoville.HOTween namespaces (imported by the game, nothing
// in them used) and the Prime31 EtceteraAndroid plug-in, whose in-app web view here only prints the
// address it would open (and, for a bundled android_asset page, whether the build carries it).
using System;
using System.IO;

namespace KopiLua {}
namespace Holoville.HOTween {}

public class EtceteraAndroid
{
	public static void showWebView(string url)
	{
		const string assets = "file:///android_asset/";
		string note = "";
		if (url != null && url.StartsWith(assets))
			note = File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", "android_asset", url.Substring(assets.Length))) ? " (exists)" : " (missing)";
		Console.WriteLine("WebView: " + url + note);
	}
}
