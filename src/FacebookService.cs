/*
 * Holds Facebook link and message constants. LikeCyravanOnFacebook opens FB_CYRAVAN_PAGE_LINK
 * through Application.OpenURL.
 */
using System;
using UnityEngine;

public class FacebookService : MonoBehaviour
{
    public const string FB_APP_LINK = "https://fb.me/FB_APP_ID_PLACEHOLDER";
    public const string FB_PHOTO_LINK = "https://www.samplestudio.example/common/fb/dove.png";

    public const string FB_CYRAVAN_PAGE_LINK = "https://www.facebook.com/SampleStudioPage";
    public const string FB_GAME_PAGE_LINK = "https://www.facebook.com/SampleStudioPage";

    public const string messageTitle = "Title";
    public const string messageDescription = "Short Description";

    private static Uri appURL;
    private static Uri photoURL;

    public static void LikeCyravanOnFacebook()
    {
        Application.OpenURL(FB_CYRAVAN_PAGE_LINK);
    }
}
