/*
 * On Android, reads the running app's package info through the JNI bridge with the signatures flag
 * and stores the hashCode of its first signature in MMMMM5. On other platforms HashSign does
 * nothing and MMMMM5 keeps its previous value, which is 0 until first set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

//校验代码
public class SignatureVerify
{
    public static int MMMMM5;
    public static void HashSign()
    {   
        if (Android2Unity.InAndroid)
        {
            // The current activity is used as the Android Context that supplies the package
            // manager and the package name.
            AndroidJavaObject context = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>(
                "currentActivity");
            AndroidJavaObject package_manager = context.Call<AndroidJavaObject>("getPackageManager");
            String package_name = context.Call<String>("getPackageName");
            // The flag value is read from PackageManager at runtime rather than written as a
            // literal.
            int GET_SIGNATURES = package_manager.GetStatic<int>("GET_SIGNATURES");
            AndroidJavaObject package_info = package_manager.Call<AndroidJavaObject>("getPackageInfo", package_name, GET_SIGNATURES);
            AndroidJavaObject[] signatures = package_info.Get<AndroidJavaObject[]>("signatures");
            // With no signatures returned, MMMMM5 is left unchanged.
            if (signatures != null && signatures.Length > 0)
            {
                MMMMM5 = signatures[0].Call<int>("hashCode");
            }
        }
    }
    public static void SendSign()
    {
    }
}
