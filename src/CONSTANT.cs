/*
 * Holds fixed link strings, for example FB_PAGE_LINK, which FbLike opens. RATE_URL is joined at
 * compile time from a store prefix and an app package id.
 */
using UnityEngine;

public class CONSTANT {

	public const string FB_APP_LINK		 = "https://fb.me/FB_APP_ID";
	public const string FB_PAGE_LINK     = "https://www.facebook.com/RalveTro";
	public const string FB_IMAGE         = "https://www.ralvetro.com/common/fb/dove.png";
	public const string FB_PAGE_LINK_W_APP  = "https://www.facebook.com/RalveTro";
	public const string RATE_URL = "https://play.google.com/store/apps/details?id=" + "com.ralvetro.ringle";
	public const string MORE_GAMES_URL = "https://play.google.com/store/apps/developer?id=RalveTro";
}
