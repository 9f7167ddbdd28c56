/*
 * Shares a screenshot with a localized message. Share builds the text, putting the best score in
 * place of the first "100", or using a fallback message when the best score is 0. Sharing then
 * captures the screen at the end of a frame, and ShareImage passes the title, the message and the
 * PNG as Base64 to a native Android Java class.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;

public class ShareService : MonoBehaviour
{
	public static ShareService instance;

    void Awake()
    {
        instance = (instance == null) ? this : instance;
    }

    public void Share()
    {
    string message = string.Empty;
    message = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.just_managed_a_score));

    message = Replace100(message, message.IndexOf("100"), 3, Stats.GetBestScore("Default").ToString());

    if (Stats.GetBestScore("Default") == 0)
    {
        message = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.download_this_amazing_game));
    }

    this.Share(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.shared_title)), message);
  }

  public string Replace100(string str, int index, int length, string replace)
  {
    // For example, "ab100cd" at index 2 with "42" gives "ab42cd". Math.Min shortens the removal
    // when fewer than three characters follow the index.
    return str.Remove(index, Math.Min(length, str.Length - index)).Insert(index, replace);
  }

  public void Share(string title, string message)
  {
    StartCoroutine(Sharing(title, message));
  }

  private IEnumerator Sharing(string title, string message)
  {
    // Waiting for the end of the frame lets ReadPixels copy the fully rendered screen.
    yield return new WaitForEndOfFrame();

    int width = Screen.width;
    int height = Screen.height;
    Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
    // Read screen contents into the texture
    tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
    tex.Apply();

    ShareService.ShareImage(title, message, tex);
    // The texture can be destroyed here because ShareImage has already encoded it to PNG bytes.
    Destroy(tex);
  }

  public static void ShareImage(string title, string message, Texture2D texture)
  {
    byte[] imageData = texture.EncodeToPNG();
    string imageDataToString = Convert.ToBase64String(imageData);
    AndroidJavaClass sharingClass = new AndroidJavaClass("thecyravan.com.nativeshare.NativeShare");
    using (sharingClass)
    {
      sharingClass.CallStatic("shareImage", new string[] { title, message, imageDataToString });
    }
  }
}
