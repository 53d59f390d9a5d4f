/*
 * Opens the tweet page with the text URL-escaped. Sns.isActive is raised only during the call, and
 * the callback always gets true.
 */
using System;
using UnityEngine;

public static class TwitterUtil
{
    public static void Tweet(MonoBehaviour owner, string text, Action<bool> callback)
    {
        Sns.isActive = true;
        Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(text));
        Sns.isActive = false;
        callback(true);
    }
}
