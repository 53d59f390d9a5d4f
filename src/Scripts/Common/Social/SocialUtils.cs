/*
 * Wraps Unity's Social API for leaderboards and achievements. An action runs at once when the
 * local user is signed in. Otherwise, with signIn true, it authenticates first and runs only on
 * success; with signIn false, it silently does nothing. Score and progress results are ignored.
 * chack_Achievements never signs in.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

// ランキングと実績
public static class SocialUtils
{
    public static void SignIn()
    {
        SignIn(null);
    }

    static void SignIn(Action done)
    {
        Social.localUser.Authenticate(success =>
        {
            // A failed sign-in drops the action without any message.
            if (success && done != null)
            {
                done();
            }
        });
    }

    // サインインしていなければ、signIn の時だけサインインしてから
    static void Run(bool signIn, Action action)
    {
        if (Social.localUser.authenticated)
        {
            action();
        }
        else if (signIn)
        {
            SignIn(action);
        }
    }

    public static void ReportScore(long score, string leaderboardId, bool signIn)
    {
        Run(signIn, () => Social.ReportScore(score, leaderboardId, success => { }));
    }

    public static void ReportProgress(string achievementId, double progress, bool signIn)
    {
        Run(signIn, () => Social.ReportProgress(achievementId, progress, success => { }));
    }

    public static void ShowLeaderboardUI(string leaderboardId, bool signIn)
    {
        Run(signIn, () => Social.ShowLeaderboardUI());
    }

    public static void ShowAchievementsUI(bool signIn)
    {
        Run(signIn, () => Social.ShowAchievementsUI());
    }

    // 達成済みの実績は 2 にする
    public static void chack_Achievements()
    {
        Run(false, () => Social.LoadAchievements(list =>
        {
            foreach (IAchievement a in list)
            {
                for (int i = 0; i < Game_Main.jiseki.Length; i++)
                {
                    // A completed "ACHIEVEMENT_ID_3" sets jiseki[2] to 2; achievements that aren't
                    // completed leave their entries unchanged.
                    if (a.completed && a.id == "ACHIEVEMENT_ID_" + (i + 1))
                    {
                        Game_Main.jiseki[i] = 2;
                    }
                }
            }
        }));
    }
}
