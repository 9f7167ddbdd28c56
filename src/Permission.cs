/*
 * Shares through ShareService once Android's write-storage permission is held. It shares at once
 * if the permission is already granted; otherwise it requests the permission and shares when the
 * grant event for it arrives, then unsubscribes.
 */
using UnityEngine;

/// <summary>
/// Shares once the write permission is granted, asking for it first when needed.
/// </summary>
public class Permission : MonoBehaviour
{
    public static Permission Instance;

    void Awake()
    {
        Instance = Instance == null ? this : Instance;
    }

    void OnDisable()
    {
        AndroidNativeActivity.OnPermissionGranted -= OnPermissionGranted;
    }

    public void AskWritePermission()
    {
        if (AndroidNativeActivity.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            ShareService.instance.Share();
        }
        else
        {
            // Removing first keeps repeated requests from subscribing twice, which would share
            // twice on one grant.
            AndroidNativeActivity.OnPermissionGranted -= OnPermissionGranted;
            AndroidNativeActivity.OnPermissionGranted += OnPermissionGranted;
            AndroidNativeActivity.RequestPremission(AndroidPermission.WRITE_EXTERNAL_STORAGE);
        }
    }

    private void OnPermissionGranted(string permission)
    {
        // Grants of other permissions are ignored and leave the handler subscribed.
        if (permission != AndroidNativeActivity.GetPermissionString(AndroidPermission.WRITE_EXTERNAL_STORAGE))
            return;

        AndroidNativeActivity.OnPermissionGranted -= OnPermissionGranted;
        ShareService.instance.Share();
    }
}
