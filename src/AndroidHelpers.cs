using UnityEngine;

// Uses AndroidJavaClass and AndroidJavaObject
// Both these types set constructors to private this means I can't instantiate them
// so use static functions instead

public class AndroidHelpers : MonoBehaviour {

    /// <summary>
    /// Stays null until Start runs on Android; the static helpers return 0 or false until then.
    /// </summary>
    public static AndroidJavaClass androidClass = null;

    void Start() {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }

        // The Java side exposes static methods only, so calls go through CallStatic on the class.
        androidClass = new AndroidJavaClass("com.quamefen.quamefenhelpers.UnityBridge");
        // Done via static functions on the Java side
    }

    /// <summary>
    /// check the unity stuff the slow way with check my integers
    /// </summary>
    /// <param name="message"></param>
    public void checkMyIntOnJava(string message) {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }

        // The int is read only once the Java side sends "READY"; other messages are ignored.
        if (message == "READY") {
            int message2 = androidClass.CallStatic<int>("getMyInt");
            D.LogD("My Int: " + message2);
        }
    }

    public static float getBatteryLevel() {
        if (Application.platform != RuntimePlatform.Android) {
            return 0.0f;
        }

        if (androidClass == null) {
            return 0.0f;
        }

        return androidClass.CallStatic <float>("getBatteryLevel");
    }

    public static bool tryOpenURL(string url) {
        if (Application.platform != RuntimePlatform.Android) {
            return false;
        }

        if (androidClass == null) {
            return false;
        }

        return androidClass.CallStatic < bool>("tryOpenURL", url);
    }

}
