// 共有中はボスの時間を止める
public static class Sns
{
    /// <summary>
    /// Set true by FacebookUtil and TwitterUtil only around their OpenURL call.
    /// </summary>
    public static bool isActive;
}
