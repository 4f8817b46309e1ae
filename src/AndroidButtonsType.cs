/*
 * Connects to an Android Java plugin that reports the device's navigation button type. Start hands
 * the current Unity activity to the plugin's singleton. isSoft queries the plugin and returns true
 * only when it answers "soft". It always returns true in the editor and false on any other
 * non-Android platform.
 */
using UnityEngine;

public class AndroidButtonsType : MonoBehaviour
{
    AndroidJavaObject playerActivityContext;

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                // currentActivity is the static field on UnityPlayer that holds the running
                // activity.
                playerActivityContext = actClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
            using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.briravel.test.UnityGetButtonsType"))
            {
                if (pluginClass != null)
                {
                    AndroidJavaObject Instance = pluginClass.CallStatic<AndroidJavaObject>("instance");
                    Instance.Call("setContext", playerActivityContext);
                }
            }
        }
    }

    public static bool isSoft()
    {
        if (Application.isEditor)
            return true;
        if (Application.platform != RuntimePlatform.Android)
            return false;
        // Each call builds fresh Java wrappers and disposes both of them after reading the string.
        AndroidJavaClass pluginClass = new AndroidJavaClass("com.briravel.test.UnityGetButtonsType");
        AndroidJavaObject Instance = pluginClass.CallStatic<AndroidJavaObject>("instance");
        string sb = Instance.Call<string>("GetButtonsType");
        Instance.Dispose();
        pluginClass.Dispose();
        if (sb == "soft")
            return true;
        else
            return false;
    }

}
