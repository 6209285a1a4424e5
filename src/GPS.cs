/*
 * Connects the game to Google Play Games through Unity's Social API to report achievements and
 * leaderboard scores. Init configures and activates the Play Games platform, marks the component
 * initialized and starts sign-in. A successful sign-in sets isSignin and catches up the death
 * achievements from the saved count. Each report or load method first calls Init if it has not
 * run, then acts only while isSignin is true. ShowAchievements and ShowLeaderboard instead check
 * the platform's own authentication and, when needed, sign in and open the screen afterwards.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class GPS : MonoBehaviour
{
    string game_id = "YOUR_GAME_ID";

    /// <summary>
    /// Coin achievements, which Coin_UnlockAchievement unlocks when the super-coin count equals 1,
    /// 5, 15, 25 and 50 respectively.
    /// </summary>
    string achCoin1 = "YOUR_ACHIEVEMENT_ID_COIN_1";
    string achCoin2 = "YOUR_ACHIEVEMENT_ID_COIN_2";
    string achCoin3 = "YOUR_ACHIEVEMENT_ID_COIN_3";
    string achCoin4 = "YOUR_ACHIEVEMENT_ID_COIN_4";
    string achCoin5 = "YOUR_ACHIEVEMENT_ID_COIN_5";

    /// <summary>
    /// Death achievements, which are unlocked once the death count reaches 30, 100, 250, 500 and
    /// 1000 respectively.
    /// </summary>
    string achDeath1 = "YOUR_ACHIEVEMENT_ID_DEATH_1";
    string achDeath2 = "YOUR_ACHIEVEMENT_ID_DEATH_2";
    string achDeath3 = "YOUR_ACHIEVEMENT_ID_DEATH_3";
    string achDeath4 = "YOUR_ACHIEVEMENT_ID_DEATH_4";
    string achDeath5 = "YOUR_ACHIEVEMENT_ID_DEATH_5";

    string achGameCompleted = "YOUR_ACHIEVEMENT_ID_GAME_COMPLETED";

    /// <summary>
    /// The one leaderboard that both Get_Score and Score_UpdateLeaderboard use.
    /// </summary>
    string leaderboard = "YOUR_LEADERBOARD_ID";

    public bool isSignin; // stato dell'utente

    bool isAndroid;

    /// <summary>
    /// Init sets this before it signs in; after that, the lazy checks in the public methods stop
    /// calling Init.
    /// </summary>
    bool initialized;

    void Start()
    {
    }

    public void Init()
    {
        Debug.Log("^^^^^^ 1");
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().WithInvitationDelegate(InvitationDelegate).WithMatchDelegate(MatchDelegate).Build();
        Debug.Log("^^^^^^ 2");
        // Initialize and activate the platform
        PlayGamesPlatform.InitializeInstance(config);
        Debug.Log("^^^^^^ 3");
        PlayGamesPlatform.DebugLogEnabled = true;
        Debug.Log("^^^^^^ 4");
        // Activate makes Play Games the active Social platform, so the Social.* calls in this
        // class go to Google Play Games.
        PlayGamesPlatform.Activate();
        Debug.Log("^^^^^^ 5");

        // This must be set before SignIn, because a successful sign-in calls
        // Death_UnlockAchievement, which would otherwise see initialized as false and call Init
        // again.
        initialized = true;

        SignIn();
        Debug.Log("^^^^^^ 6");

    }

    private void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch)
    {
    }

    private void InvitationDelegate(Invitation invitation, bool shouldAutoAccept)
    {
    }

    // metodo per accedere al gioco, bisogna attivarlo ad ogni lancio dell'app!!!!
    public void SignIn(System.Action onSignedIn = null)
    {
        // Authentication is asynchronous. isSignin keeps its old value until this callback runs,
        // and until then every report method does nothing; onSignedIn runs once it has succeeded.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("aut : succes");
                isSignin = true;
                // Replays the death count saved under "Deaths" (0 if it was never saved), so
                // thresholds passed while signed out are reported now; a count of 0 reports none.
                Death_UnlockAchievement(PlayerPrefs.GetInt("Deaths", 0));
                if (onSignedIn != null)
                {
                    onSignedIn();
                }
            }
            else
            {
                isSignin = false;
            }
        });
    }

    // funzione per uscire dall'account
    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

    /// <summary>
    /// Loads the player's achievements asynchronously and only writes them to the log, one line
    /// each with id, percent, completion flag and last report date; nothing is returned or stored.
    /// </summary>
    public void LoadAchievements()
    {
        if (!initialized)
        {
            Init();
        }

        if (isSignin)
        {
            #region  Social.LoadAchievements

            Social.LoadAchievements(achievements =>
            {
                if (achievements.Length > 0)
                {
                    string myAchievements = "My achievements:\n";
                    foreach (IAchievement achievement in achievements)
                    {
                        myAchievements += "\t" + achievement.id + " " +
                                      achievement.percentCompleted + " " +
                                      achievement.completed + " " +
                                      achievement.lastReportedDate + "\n";
                    }
                    Debug.Log(myAchievements);
                }
                else
                {
                }
            });
            #endregion
        }
    }
    void onLoadAC()
    {

    }


    /// <summary>
    /// Unlocks a coin achievement only when the count passed in is exactly a threshold, unlike the
    /// &gt;= checks for deaths; 5 unlocks achCoin2, but 6 reports nothing. A threshold is therefore
    /// reported only if this method is called while the count equals it.
    /// </summary>
    public void Coin_UnlockAchievement(int supercoins)
    {
        {
            if (!initialized)
            {
                Init();
            }

            if (isSignin)
            {
                // Each unlock is reported as 100 percent progress and is skipped when the platform
                // already shows it unlocked; the result callbacks ignore success.
                if (supercoins == 1 && !PlayGamesPlatform.Instance.GetAchievement(achCoin1).IsUnlocked)
                {
                    Social.ReportProgress(achCoin1, 100f, success => { });
                }
                if (supercoins == 5 && !PlayGamesPlatform.Instance.GetAchievement(achCoin2).IsUnlocked)
                {
                    Social.ReportProgress(achCoin2, 100f, success => { });
                }
                if (supercoins == 15 && !PlayGamesPlatform.Instance.GetAchievement(achCoin3).IsUnlocked)
                {
                    Social.ReportProgress(achCoin3, 100f, success => { });
                }
                if (supercoins == 25 && !PlayGamesPlatform.Instance.GetAchievement(achCoin4).IsUnlocked)
                {
                    Social.ReportProgress(achCoin4, 100f, success => { });
                }
                if (supercoins == 50 && !PlayGamesPlatform.Instance.GetAchievement(achCoin5).IsUnlocked)
                {
                    Social.ReportProgress(achCoin5, 100f, success => { });
                }
            }
        }
    }

    /// <summary>
    /// Reports the single completion achievement as 100 percent, but only when signed in and not
    /// yet unlocked.
    /// </summary>
    public void GameCompleted()
    {
        {
            if (!initialized)
            {
                Init();
            }

            if (isSignin && !PlayGamesPlatform.Instance.GetAchievement(achGameCompleted).IsUnlocked)
            {
                Social.ReportProgress(achGameCompleted, 100f, success => { });
            }
        }
    }

    public void Death_UnlockAchievement(int death)
    {
        {
            if (!initialized)
            {
                Init();
            }

            if (isSignin)
            {
                // Every threshold the count has reached is reported, so a count of 120 reports
                // achDeath1 and achDeath2; the IsUnlocked checks skip those already unlocked.
                if (death >= 30 && !PlayGamesPlatform.Instance.GetAchievement(achDeath1).IsUnlocked)
                {
                    Social.ReportProgress(achDeath1, 100f, success => { });
                }
                if (death >= 100 && !PlayGamesPlatform.Instance.GetAchievement(achDeath2).IsUnlocked)
                {
                    Social.ReportProgress(achDeath2, 100f, success => { });
                }
                if (death >= 250 && !PlayGamesPlatform.Instance.GetAchievement(achDeath3).IsUnlocked)
                {
                    Social.ReportProgress(achDeath3, 100f, success => { });
                }
                if (death >= 500 && !PlayGamesPlatform.Instance.GetAchievement(achDeath4).IsUnlocked)
                {
                    Social.ReportProgress(achDeath4, 100f, success => { });
                }
                if (death >= 1000 && !PlayGamesPlatform.Instance.GetAchievement(achDeath5).IsUnlocked)
                {
                    Social.ReportProgress(achDeath5, 100f, success => { });
                }
            }
        }
    }

    // The player's score from the last load that has come back; -1 until one has.
    int res = -1;

    /// <summary>
    /// The scores load asynchronously, so the value returned comes from an earlier load, not this
    /// call's; the first call after launch still returns -1 even if its load later succeeds.
    /// </summary>
    public int Get_Score() // funzione per ottenere il punteggio sul server
    {
        if (!initialized)
        {
            Init();
        }

        if (isSignin)
        {
            Social.LoadScores(leaderboard, scores =>
            {
                if (scores.Length > 0)
                {
                    Debug.Log("Got " + scores.Length + " scores");
                    string myScores = "Leaderboard:\n";
                    foreach (IScore score in scores)
                    {
                        myScores += "\t" + score.userID + " " +
                                  score.formattedValue + " " +
                                  score.date + "\n";
                        // Only the entry whose userID matches the signed-in player updates res; if
                        // that player is not among the loaded scores, res keeps its previous
                        // value.
                        if (score.userID == Social.localUser.id)
                        {
                            res = (int)score.value;
                        }
                    }
                    Debug.Log(myScores);
                }
                else
                {
                    Debug.Log("No scores loaded");
                }
            });
        }
        return res;
    }

    /// <summary>
    /// Posts the score to the single leaderboard; the callback takes no action on either outcome.
    /// </summary>
    public void Score_UpdateLeaderboard(int score) // funzione per aggiornare il punteggio sul server google
    {
        if (!initialized)
        {
            Init();
        }

        if (isSignin)
        {
            // metodo per aggiornare punteggi,
            Social.ReportScore(score, leaderboard, success =>
            {
                if (success)
                {
                }

            });
        }
    }

    // funzione per testare le altre funzioni
    public void OperazioniInserimento()
    {
        // Reports an unlock, an increment of 5 steps and a score of 12345 with fixed identifiers,
        // without calling Init or checking isSignin first.
        Social.ReportProgress("Cfjewijawiu_QA", 100f, success => { });
        PlayGamesPlatform.Instance.IncrementAchievement("Cfjewijawiu_QA", 5, success => { });
        Social.ReportScore(12345, "Cfji293fjsie_QA", success => { });
    }

    // funzione per stampare l'interfaccia dei risultati
    public void ShowAchievements()
    {
        if (!initialized)
        {
            Init();
        }

        // Checks the platform's authentication state rather than isSignin; when not authenticated,
        // SignIn gets the UI method as its callback, so the achievements screen opens only after a
        // successful sign-in.
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            SignIn(Social.ShowAchievementsUI);
        }
    }

    public void ShowLeaderboard()
    {
        if (!initialized)
        {
            Init();
        }

        // Same flow as ShowAchievements, but it opens the leaderboard screen.
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            SignIn(Social.ShowLeaderboardUI);
        }
    }
}
