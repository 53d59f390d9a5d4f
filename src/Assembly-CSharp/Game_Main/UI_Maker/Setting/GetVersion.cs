/*
 * Returns the app version from Unity's Application.version; a native GetVersionName_ entry point
 * is also declared for statically linked code.
 */
using System.Runtime.InteropServices;

public static class GetVersion
{
    [DllImport("__Internal", EntryPoint = "GetVersionName_")]
    private static extern string GetVersionName_();

    //---------------------------------
    //バージョンチェック

    public static string GetVersionname()
    {
        return UnityEngine.Application.version;
    }
    
}
