/*
 * Calls Java classes in a fixed package to quit the app, to check and request Android permissions,
 * and to show a native alert dialog. The private underscore methods forward a permission name to
 * the matching static event, or a button click to the stored dialog callback. Awake keeps one
 * instance and gives its GameObject a fixed name.
 */
using UnityEngine;

public class AndroidNativeActivity : MonoBehaviour
{
    private const string UNITY_PACKAGE_NAME = "com.ralvetro.game";

    public static AndroidNativeActivity Instance;

    public delegate void Permission(string permission);

    public static event Permission OnPermissionGranted;

    public static event Permission OnPermissionDeniedOnce;

    public static event Permission OnPermissionDeniedForever;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // The object gets this known name however it was named in the scene.
            gameObject.name = "AndroidNativeActivity";
        }
        else
        {
            // A second copy destroys its whole GameObject, not only this component, so Instance
            // keeps pointing at the first copy.
            Destroy(gameObject);
        }
    }

    public static void QuitApplication()
    {
        // Each call creates and disposes its own AndroidJavaClass handle, and nothing is cached
        // between calls.
        using (AndroidJavaClass jc = new AndroidJavaClass(string.Format("{0}.ExtendedUnityPlayerActivity", UNITY_PACKAGE_NAME)))
        {
            jc.CallStatic("quitApplication");
        }
    }

    public static bool IsPermitted(AndroidPermission permission)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(string.Format("{0}.Permission", UNITY_PACKAGE_NAME)))
        {
            // The Java side receives the full permission string that GetPermissionString builds,
            // not the bare name.
            return jc.CallStatic<bool>("hasPermission", GetPermissionString(permission));
        }
    }

    public static bool IsPermissionDeniedForever(AndroidPermission permission)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(string.Format("{0}.Permission", UNITY_PACKAGE_NAME)))
        {
            return jc.CallStatic<bool>("isPermissionDeniedForever", GetPermissionString(permission));
        }
    }

    public static void RequestPremission(AndroidPermission permission)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(string.Format("{0}.Permission", UNITY_PACKAGE_NAME)))
        {
            jc.CallStatic("requestPermission", GetPermissionString(permission));
        }
    }

    public static string GetPermissionString(AndroidPermission permittion)
    {
        // The name comes from permittion.ToString(), so a value whose text is CAMERA gives
        // "android.permission.CAMERA". The text must match the Android constant exactly.
        return "android.permission." + permittion.ToString();
    }

    private void _OnPermissionGranted(string permission)
    {
        // An event with no subscribers is null, so each forwarder checks it before invoking.
        if (OnPermissionGranted != null)
        {
            OnPermissionGranted(permission);
        }
    }

    private void _OnPermissionDeniedOnce(string permission)
    {
        if (OnPermissionDeniedOnce != null)
        {
            OnPermissionDeniedOnce(permission);
        }
    }

    private void _OnPermissionDeniedForever(string permission)
    {
        if (OnPermissionDeniedForever != null)
        {
            OnPermissionDeniedForever(permission);
        }
    }

    /// <summary>
    /// Only one pair of dialog callbacks is kept. Showing a second dialog before a button is
    /// clicked replaces the first dialog's callbacks.
    /// </summary>
    private static System.Action positiveAction;
    private static System.Action negativeAction;

    public static void ShowAndroidAlertDialog(string title, string message, string positiveButtonText, string negativeButtonText, System.Action positiveCallback = null, System.Action negativeCallback = null)
    {
        // The callbacks are stored before the Java call, so they are in place when a click comes
        // back. Passing null makes that button run nothing here.
        positiveAction = positiveCallback;
        negativeAction = negativeCallback;
        using (AndroidJavaClass jc = new AndroidJavaClass(string.Format("{0}.AlertBox", UNITY_PACKAGE_NAME)))
        {
            jc.CallStatic("showAlertDialog", title, message, positiveButtonText, negativeButtonText);
        }
    }

    private void _OnClickPositiveButton()
    {
        if (positiveAction != null)
        {
            positiveAction();
        }
    }

    private void _OnClickNegativeButton()
    {
        if (negativeAction != null)
        {
            negativeAction();
        }
    }

}
