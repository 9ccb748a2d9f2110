/*
 * Two fixed store links exposed as static read-only properties, each opened through
 * Application.OpenURL.
 */
using UnityEngine;

public class AppConst: MonoBehaviour
{
	public static string LikeUrl
	{
		get
		{
			return "https://store.example/app/10001";
		}
	}

	public static string MoreGameUrl
	{
		get
		{
			return "https://store.example/developer/20002";
		}
	}

	public static void OpenLike()
	{
		Application.OpenURL(LikeUrl);
	}

	public static void OpenMoreGame()
	{
		Debug.Log(MoreGameUrl);
		Application.OpenURL(MoreGameUrl);
	}
}
