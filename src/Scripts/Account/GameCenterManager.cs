/*
 * Wraps Unity's Social API for iOS leaderboards, keeping the first awakened instance as a static
 * singleton. When authentication succeeds, HandleAuthenticated stores the local user's name, id
 * and underage flag in userInfo, then requests scores for two leaderboards whose IDs are
 * GameCenterID enum names. ReportScore posts a score only on iPhone with an authenticated user,
 * sending each of the two known leaderboards to its own result logger. ShowLeaderboard opens the
 * system leaderboard UI or logs that the user is not signed in. The remaining handlers only log
 * what they receive.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class GameCenterManager : MonoBehaviour
{

    /// <summary>
    /// Holds the first instance whose Awake runs; later copies leave it unchanged and are not
    /// destroyed.
    /// </summary>
    public static GameCenterManager instance;

    [HideInInspector]
    public string userInfo;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void Start()
    {
        if (Android2Unity.InIPhone)
        {
        }
    }


    void HandleAuthenticated(bool success)
    {
        if (success)
        {
            DebugGame.Log("苹果游戏中心初始化成功！", DebugColor.Green);
            // Set only on successful authentication, so it stays null until then.
            userInfo = "Username: " + Social.localUser.userName +
                "\nUser ID: " + Social.localUser.id +
                    "\nIsUnderage: " + Social.localUser.underage;
            DebugGame.Log(userInfo, DebugColor.Null);
            // The leaderboard ID is the enum member's name, e.g. "Magic_Diamond", so enum names
            // must match the IDs configured for the leaderboards.
            Social.LoadScores(GameCenterID.Magic_Diamond.ToString(), LoadScoreCallBack);

            Social.LoadScores(GameCenterID.PlayerRank.ToString(), LoadRankCallBack);
        }
        else
        {
            Debug.LogError("苹果游戏中心初始化失败！");
        }
    }

    public void HandleDiamondScoreReported(bool success)
    {
        Debug.Log("*** DiamondReported: success = " + success);
    }
    public void HandleRankScoreReported(bool success)
    {
        Debug.Log("*** RankReported: success = " + success);
    }


    void HandleProgressReported(bool success)
    {
        Debug.Log("*** HandleProgressReported: success = " + success);
    }

    void HandleFriendsLoaded(bool success)
    {
        Debug.Log("*** HandleFriendsLoaded: success = " + success);
        foreach (IUserProfile user in Social.localUser.friends)
        {
            Debug.Log("* friend = " + user);
        }
    }

    void HandleAchievementsLoaded(IAchievement[] achievements)
    {
        Debug.Log("* HandleAchievementsLoaded");
        foreach (IAchievement achievement in achievements)
        {
            Debug.Log("* achievement = " + achievement);
        }
    }

    void HandleAchievementDescriptionsLoaded(IAchievementDescription[] achievementDescriptions)
    {
        Debug.Log("*** HandleAchievementDescriptionsLoaded");
        foreach (IAchievementDescription achievementDescription in achievementDescriptions)
        {
            Debug.Log("* achievementDescription = " + achievementDescription);
        }
    }

    /// <summary>
    /// Logs each returned score's leaderboard id, value, global rank and last update date; an empty
    /// array logs nothing.
    /// </summary>
    void LoadScoreCallBack(IScore[] myScores)
    {
        foreach (var t in myScores)
        {
            Debug.Log("类型id" + t.leaderboardID);
            Debug.Log("类型值" + t.value);
            Debug.Log("该值在全球实时排名为：" + t.rank);
            Debug.Log("该值上次更新时间：" + t.date);
        }
    }

    void LoadRankCallBack(IScore[] myScores)
    {
        foreach (var t in myScores)
        {
            Debug.Log("类型id" + t.leaderboardID);
            Debug.Log("类型值" + t.value);
            Debug.Log("该值在全球实时排名为：" + t.rank);
            Debug.Log("该值上次更新时间：" + t.date);
        }
    }
    public void ReportScore(GameCenterID centerID, int score)
    {
        if (Android2Unity.InIPhone)
        {
            if (Social.localUser.authenticated)
            {
                // Enum values other than PlayerRank and Magic_Diamond fall through and report
                // nothing.
                switch (centerID)
                {
                    case GameCenterID.PlayerRank:
                        // The int score is widened to the long that Social.ReportScore takes.
                        Social.ReportScore((long)score, centerID.ToString(), HandleRankScoreReported);
                        break;
                    case GameCenterID.Magic_Diamond:
                        Social.ReportScore((long)score, centerID.ToString(), HandleDiamondScoreReported);
                        break;
                }
            }

        }
    }
    public void ShowLeaderboard()
    {
        // Without an authenticated user the UI is not opened; only a message is logged.
        if (!Social.localUser.authenticated)
            DebugGame.Log("GameCenter 未登录！", DebugColor.Null);
        else
            Social.ShowLeaderboardUI();

    }
}
