/*
 * Checks the game's shared helpers and small components by driving the Play host: all tests but
 * the color one call Start first, then advance time with Wait and look up objects with Find before
 * asserting on their components. The Helper tweens are started together and checked midway and
 * after they end, including a count of their callbacks. Button press animations, the theme
 * background, the FPS text, the logo layout and the single persistent root are checked, the last
 * one across a change to the gameplay level. Motion scripts are checked against fixed distances,
 * color and vector helpers against literal values, and AndroidNativeActivity against the stub's
 * immediate answers.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The components and helpers the scenes use.</summary>
public class ComponentTests
{
    [Fact]
    public void HelperTweensReachTheirEndValuesAndCallBack()
    {
        Start();
        var image = Find("Logo").GetComponent<Image>();
        var rect = Find("BestScoreMenu").GetComponent<RectTransform>();
        var cam = Camera.main;
        int callbacks = 0;
        Action done = () => callbacks++;
        Helper.instance.FadeTo(image, Color.white, MyColors.zeroAlpha, 0.2f, done);
        Helper.instance.ScaleTo(rect, Vector3.one, Vector3.one * 2, 0.2f, done);
        Helper.instance.MoveTo(rect, new Vector2(10, 20), 0.2f, done);
        Helper.instance.RotateTo(Find("Ball1"), new Vector3(0, 90, 0), 0.2f, done);
        Helper.instance.CameraZoomInOut(cam, 8f, 6f, 0.2f, done);
        var swapped = new GameObject("Swapped").AddComponent<SpriteRenderer>();
        var sprite = new Sprite();
        Helper.instance.FadeTo(swapped, new Sprite(), sprite, 0.2f, done);
        Helper.instance.FadeTo(new GameObject("SwappedImage").AddComponent<Image>(), new Sprite(), sprite, 0.2f, done);
        // No tween may call back at the moment it is started.
        Assert.Equal(0, callbacks);
        Wait(0.1f);
        // Halfway through the 0.2 s zoom the size must have left 8 but not gone below 6; once the
        // zoom ends it is back at 8.
        Assert.InRange(cam.orthographicSize, 6f, 7.9f);
        Wait(0.3f);
        // Seven tweens were started above, so this proves that each one called back exactly once.
        Assert.Equal(7, callbacks);
        // The sprite swap must end on the second sprite it was given, not on the first.
        Assert.Same(sprite, swapped.sprite);
        Assert.Equal(MyColors.zeroAlpha, image.color);
        Assert.Equal(Vector3.one * 2, rect.localScale);
        Assert.Equal(new Vector2(10, 20), rect.anchoredPosition);
        Assert.Equal(90f, Find("Ball1").transform.localRotation.eulerAngles.y, 2);
        Assert.Equal(8f, cam.orthographicSize);
    }

    [Fact]
    public void APressShrinksAButtonAndReleaseBringsItBack()
    {
        Start();
        var play = Find("Play").GetComponent<ButtonAnimation>();
        play.OnPointerDown(null);
        Wait(0.5f);
        // A press scales the button to 0.85 and a release brings it back to 1; the trailing 2
        // compares to two decimal places.
        Assert.Equal(0.85f, play.rect.localScale.x, 2);
        play.OnPointerUp(null);
        Wait(0.5f);
        Assert.Equal(1f, play.rect.localScale.x, 2);

        Press("Purchase");
        Wait(0.1f);
        var item = Find("char0").GetComponent<ButtonAnimation2>();
        item.OnPointerDown(null);
        Wait(0.2f);
        Assert.Equal(0.9f, item.rect1.localScale.x, 2);
        Assert.Equal(0.9f, item.rect2.localScale.x, 2);
        item.OnPointerUp(null);
        Wait(0.1f);
        // Shortly after release the item overshoots above 1, then settles at 1 by 0.3 s after
        // release.
        Assert.True(item.rect1.localScale.x > 1f);
        Wait(0.2f);
        Assert.Equal(1f, item.rect1.localScale.x, 2);
    }

    [Fact]
    public void ThemeBackgroundFpsLayoutAndOnePersistentRoot()
    {
        Start();
        Wait(0.5f);
        Assert.Same(ThemeManager.instance.GetBackgroundSprite(), Find("Background").GetComponent<SpriteRenderer>().sprite);
        // The FPS text must agree with the 60 frames per second set in targetFrameRate.
        Assert.Contains("text FPS: 60", Show());
        var logo = Find("Logo").GetComponent<ForceResize>();
        // With the stub's fixed 1080 by 1920 screen, the logo is expected to take its iPhone 5
        // scale.
        Assert.Equal(logo.scaleIPhone5, logo.rect.localScale);
        Assert.Equal(60, Application.targetFrameRate);
        Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
        Wait(0.1f);
        // After the change to the gameplay level, exactly one Persistent object may exist, and it
        // must be the one DontDestroy.instance points to.
        Assert.Single(Engine.All.Where(g => g.name == "Persistent"));
        Assert.Same(DontDestroy.instance.gameObject, Engine.All.Single(g => g.name == "Persistent"));
        Assert.Same(ThemeManager.instance.GetBackgroundSprite(), Find("Background").GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void MotionScriptsMoveAsTheirCommentsSay()
    {
        Start();
        var go = new GameObject("Mover");
        var goX = go.AddComponent<GoX>();
        var local = go.AddComponent<LocalPosition>();
        var global = go.AddComponent<GlobalPosition>();
        var up = new GameObject("Up");
        up.AddComponent<GoY>().speed = 2f;
        var fall = new GameObject("Faller");
        fall.AddComponent<Fall>();
        var test = new GameObject("TestBall");
        test.AddComponent<TestBall>();
        var bob = new GameObject("Bob");
        var move = bob.AddComponent<Move>();
        move.moveHeight = 1f;
        Wait(1f);
        // After one second: GoX has moved 9.5 along x, GoY with speed 2 has risen 2, Fall has
        // dropped to -4 and TestBall has moved to 2, each to one decimal.
        Assert.Equal(9.5f, go.transform.position.x, 1);
        Assert.Equal(2f, up.transform.position.y, 1);
        Assert.Equal(-4f, fall.transform.position.y, 1);
        Assert.Equal(2f, test.transform.position.x, 1);
        Wait(2f / 60f);
        // LocalPosition holds the x of one frame earlier: the current x less 9.5/60, one frame's
        // travel at 9.5 units per second.
        Assert.Equal(go.transform.localPosition.x - 9.5f / 60f, local.position.x, 2);
        // Mover has no parent, so its local and world positions are expected to agree.
        Assert.Equal(local.position, global.position);
        float highest = 0;
        for (int i = 0; i < 24; i++)
        {
            Wait(1 / 60f);
            Assert.InRange(bob.transform.localPosition.y, -1f, 1f);
            highest = Math.Max(highest, bob.transform.localPosition.y);
        }
        // Over 24 frames Bob stays within plus or minus moveHeight (1) and must come within 0.05
        // of the top at least once.
        Assert.InRange(highest, 0.95f, 1f);
    }

    [Fact]
    public void ColorsAndVectors()
    {
        Assert.Equal(new Color(1f, 128f / 255f, 0f, 1f), Colors.RGBA(255, 128, 0, 255));
        Assert.Equal(new Color(1f, 0f, 0f, 1f), Colors.RGB(255, 0, 0));
        // An alpha of 51 out of 255 gives exactly 0.2.
        Assert.Equal(new Color(1f, 1f, 1f, 0.2f), Colors.Alpha(Color.white, 51));
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0f), MyColors.GetAlphaFadedColor(new Color(0.5f, 0.5f, 0.5f)));
        Assert.Equal(new Color(1, 1, 1, 1), MyColors.oneAlpha);
        Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 1f), MyColors.GetColor(0.1f, 0.2f, 0.3f));
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), Vectors.v3_zero_point_five);
        Assert.Equal(new Vector2(1.9f, 1.9f), Vectors.v2_one_point_nine);
    }

    [Fact]
    public void AndroidNativeActivityAnswersThroughItsCallbacks()
    {
        Start();
        string granted = null;
        AndroidNativeActivity.Permission handler = p => granted = p;
        AndroidNativeActivity.OnPermissionGranted += handler;
        Assert.False(AndroidNativeActivity.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE));
        // The stub grants at once and calls back through SendMessage before returning, so the
        // handler has the permission name before it is removed.
        AndroidNativeActivity.RequestPremission(AndroidPermission.WRITE_EXTERNAL_STORAGE);
        AndroidNativeActivity.OnPermissionGranted -= handler;
        Assert.Equal("android.permission.WRITE_EXTERNAL_STORAGE", granted);
        Assert.True(AndroidNativeActivity.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE));
        // The stub answers false for every permission.
        Assert.False(AndroidNativeActivity.IsPermissionDeniedForever(AndroidPermission.READ_EXTERNAL_STORAGE));
        bool positive = false;
        // The stub presses the positive button at once, so the callback runs before the call
        // returns.
        AndroidNativeActivity.ShowAndroidAlertDialog("Quit?", "Leave the game", "Yes", "No", () => positive = true);
        Assert.True(positive);
        AndroidNativeActivity.QuitApplication();
        Assert.True(Engine.quitRequested);
    }
}
