namespace KopiLua {}
namespace Holoville.HOTween {}

public class EtceteraAndroid
{
	public static void showWebView(string url) { throw new System.NotImplementedException(); }
}
