using UnityEngine;

namespace EasyMobile
{
    internal static class AndroidUtil
    {
        // Calls a static method of a Java class.
        // This method will run the Java method on the Unity UI thread.
        internal static void CallJavaStaticMethod(string className, string method, params object[] args)
        {
            AndroidJavaObject activity;
            // The using disposes only UnityPlayer. The activity reference stays alive for
            // runOnUiThread.
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }

            AndroidJavaClass targetClass = new AndroidJavaClass(className);

            activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                {
                    targetClass.CallStatic(method, args);
                    targetClass.Dispose();
                })
            );
        }
    }
}
