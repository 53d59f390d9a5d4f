/*
 * Opens Facebook's share dialog with the app id, the link and subject plus body as the quote, each
 * URL-escaped. The callback always gets true.
 */
using System;
using UnityEngine;

public static class FacebookUtil
{
    public static void Share(string subject, string body, string app_id, string url, Action<bool> callback)
    {
        Sns.isActive = true;
        Application.OpenURL("https://www.facebook.com/dialog/share?app_id=" + Uri.EscapeDataString(app_id)
            + "&href=" + Uri.EscapeDataString(url) + "&quote=" + Uri.EscapeDataString(subject + "\n" + body));
        Sns.isActive = false;
        callback(true);
    }
}
