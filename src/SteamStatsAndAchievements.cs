/*
 * Tracks ten story achievements against integer milestone values that other scripts set through
 * ChangeAchive, and unlocks them on the Steam platform once the user's stats are known. OnEnable
 * registers the platform callbacks. Update then keeps asking for the current stats until the
 * request is accepted. OnUserStatsReceived marks the stats valid and loads each achievement's
 * unlocked state and the saved death count, and only after that does Update test the milestones
 * every frame. Unlocking or calling StoreStats sets m_bStoreStats, so the next Update writes the
 * death stat and sends everything, retrying on failure. OnUserStatsStored reports the outcome and
 * reloads the values if the server rejected any of them.
 */
using UnityEngine;

using Steamworks;


//-----------------------------------------------------------------------------
// Purpose: Manages stats and achievements
//-----------------------------------------------------------------------------
class SteamStatsAndAchievements : MonoBehaviour {
	//-----------------------------------------------------------------------------
	// Purpose: Stats and Achievement tracking
	//-----------------------------------------------------------------------------
	private enum Achievement : int
    {
        /// <summary>
        /// Each member's ToString() text is the API name passed to SetAchievement and
        /// GetAchievement, so renaming a member changes which platform achievement it addresses.
        /// </summary>
        ACH_Beginning,
        ACH_Checkpoint,
        ACH_Telephone,
        ACH_Boom,
        ACH_Future,
        ACH_FirstDeath,
        ACH_Suicide,
        ACH_Developers,
        ACH_Chapter1,
        ACH_Chapter2,
    };

    /// <summary>
    /// The names and descriptions here are only defaults. OnUserStatsReceived replaces them with
    /// the platform's display attributes whenever the achievement lookup succeeds. Each entry's
    /// m_bAchieved flag keeps Update from unlocking it twice.
    /// </summary>
    private Achievement_t[] m_Achievements = new Achievement_t[] {
        new Achievement_t(Achievement.ACH_Beginning, "Beginning", "Watch the intro"),
        new Achievement_t(Achievement.ACH_Checkpoint, "Audio recording on the entrance", "Find audio record on the entrance"),
        new Achievement_t(Achievement.ACH_Telephone, "Call from the past", "To talk on the phone"),
        new Achievement_t(Achievement.ACH_Boom, "Boom!", "Blow up the truck"),
        new Achievement_t(Achievement.ACH_Future, "Conversation from the future", "Learn about the collapse of the USSR"),
        new Achievement_t(Achievement.ACH_FirstDeath, "First blood", "Die from a monster for the first time"),
        new Achievement_t(Achievement.ACH_Suicide, "Unlucky", "Die 10 times"),
        new Achievement_t(Achievement.ACH_Developers, "Developer Room", "Find a developer room"),
        new Achievement_t(Achievement.ACH_Chapter1, "Chapter 1 is completed", "Finish the first chapter"),
        new Achievement_t(Achievement.ACH_Chapter2, "Chapter 2 is completed", "Finish the second chapter")
    };
    // Our GameID
    private CGameID m_GameID;

    // Did we get the stats from Steam?
    private bool m_bRequestedStats;
    /// <summary>
    /// Stays false until a successful stats callback arrives for this game. Until then Update skips
    /// all evaluation and OnGameStateChange ignores state changes.
    /// </summary>
    private bool m_bStatsValid;

    // Should we store stats this frame?
    private bool m_bStoreStats;

	// Stats
	private int TotalDeaths = 0;
	private int TotalKills = 0;
   private int TotalCheckPoints = 0;

    /// <summary>
    /// Milestone values that ChangeAchive sets by number 1 to 10. A nonzero value means the
    /// milestone was reached. The exception is intAchive7, which holds a death count: it is
    /// compared against 10 and saved as the "Stats_Deaths" stat.
    /// </summary>
    int intAchive1 = 0;
    int intAchive2 = 0;
    int intAchive3 = 0;
    int intAchive4 = 0;
    int intAchive5 = 0;
    int intAchive6 = 0;
    int intAchive7 = 0;
    int intAchive8 = 0;
    int intAchive9 = 0;
    int intAchive10 = 0;
    int intAchive11 = 0;
    int intAchive12 = 0;
    int intAchive13 = 0;
    int intAchive14 = 0;
    int intAchive15 = 0;
    int intAchive16 = 0;
    int intAchive17 = 0;
    int intAchive18 = 0;
    int intAchive19 = 0;
    int intAchive20 = 0;

    /// <summary>
    /// One achievement record: its enum id, the display text, and whether it is unlocked locally.
    /// </summary>
    private class Achievement_t
    {
        public Achievement m_eAchievementID;
        public string m_strName;
        public string m_strDescription;
        public bool m_bAchieved;

        public Achievement_t(Achievement achievementID, string name, string desc)
        {
            m_eAchievementID = achievementID;
            m_strName = name;
            m_strDescription = desc;
            m_bAchieved = false;
        }
    }


    // Callbacks
    protected Callback<UserStatsReceived_t> m_UserStatsReceived;
    protected Callback<UserStatsStored_t> m_UserStatsStored;
    protected Callback<UserAchievementStored_t> m_UserAchievementStored;

	/// <summary>
	/// If Steam is not initialized, no callbacks are registered and the stats are never requested
	/// in this enable cycle.
	/// </summary>
	void OnEnable() {
		if (!SteamManager.Initialized)
			return;

		// Cache the GameID for use in the Callbacks
		m_GameID = new CGameID(SteamUtils.GetAppID());

		// Callbacks
        m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
        m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
        m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);

		// These need to be reset to get the stats upon an Assembly reload in the Editor.
		m_bRequestedStats = false;
		m_bStatsValid = false;

		// Seeds the death counter from the saved stat straight away. OnUserStatsReceived reads the
		// same stat again once the full stats arrive.
		SteamUserStats.GetStat("Stats_Deaths", out intAchive7);
		}

	void Update() {
		if (!SteamManager.Initialized)
			return;

		// The stats are requested only once per enable. If RequestCurrentStats returns false, the
		// flag stays false and the request is repeated on the next frame.
		if (!m_bRequestedStats) {
			// Is Steam Loaded? if no, can't get stats, done
			if (!SteamManager.Initialized) {
				m_bRequestedStats = true;
				return;
			}

			// If yes, request our stats
			bool bSuccess = SteamUserStats.RequestCurrentStats();

			// This function should only return false if we weren't logged in, and we already checked that.
			// But handle it being false again anyway, just ask again later.
			m_bRequestedStats = bSuccess;
		}

		// Achievements stay untouched until OnUserStatsReceived has loaded the authoritative
		// unlocked states. Evaluating earlier could unlock against stale flags.
		if (!m_bStatsValid)
			return;

		// Evaluate achievements
		foreach (Achievement_t achievement in m_Achievements) {
			if (achievement.m_bAchieved)
				continue;
           switch (achievement.m_eAchievementID)
           {
               case Achievement.ACH_Beginning:
                   if (intAchive1 != 0)
               {
                   UnlockAchievement(achievement);
               }
               break;
                  case Achievement.ACH_Checkpoint:
                  if (intAchive2 != 0)
               {
                  UnlockAchievement(achievement);
               }
               break;
                  case Achievement.ACH_Telephone:
                   if (intAchive3 != 0)
               {
                   UnlockAchievement(achievement);
               }
               break;
                  case Achievement.ACH_Boom:
                  if (intAchive4 != 0)
               {
                  UnlockAchievement(achievement);
               }
               break;
                  case Achievement.ACH_Future:
                   if (intAchive5 != 0)
               {
                   UnlockAchievement(achievement);
               }
               break;
                  case Achievement.ACH_FirstDeath:
                  if (intAchive6 != 0)
               {
                  UnlockAchievement(achievement);
               }
               break;
                   case Achievement.ACH_Suicide:
                   // Unlike the other cases this one uses a threshold. With intAchive7 at 9
                   // nothing happens; once ChangeAchive(7, 10) or the loaded stat brings it to 10,
                   // the achievement unlocks on the next evaluated frame.
                   if (intAchive7 >= 10)
               {
                   UnlockAchievement(achievement);
               }
               break;
                   case Achievement.ACH_Developers:
                   if (intAchive8 != 0)
               {
                  UnlockAchievement(achievement);
               }
               break;
                   case Achievement.ACH_Chapter1:
                   if (intAchive9 != 0)
               {
                  UnlockAchievement(achievement);
               }
               break;
                  case Achievement.ACH_Chapter2:
                  if (intAchive10 != 0)
               {
                  UnlockAchievement(achievement);
               }
               break;
            }
         }

		// Store stats in the Steam database if necessary
		if (m_bStoreStats) {
         // already set any achievements in UnlockAchievement

         // set stats
         SteamUserStats.SetStat("Stats_Deaths", intAchive7);

			// StoreStats sends the death stat just set together with any achievements set by
			// UnlockAchievement. On a false return the flag stays true, so the next frame sets the
			// stat and tries again.
			bool bSuccess = SteamUserStats.StoreStats();
			// If this failed, we never sent anything to the server, try
			// again later.
			m_bStoreStats = !bSuccess;
		}
	}

	public void AddDistanceTraveled(float flDistance) {
	}

	//-----------------------------------------------------------------------------
	// Purpose: Add kill
	//-----------------------------------------------------------------------------
	public void AddKill(int kills) {
		TotalKills += kills;
	}

	//-----------------------------------------------------------------------------
	// Purpose: Add Death
	//-----------------------------------------------------------------------------
	public void AddDeaths(int deaths) {
		// TotalDeaths is a separate in-memory counter. The value saved to the server and tested
		// for the ten-deaths achievement is intAchive7.
		TotalDeaths += deaths;
	}

    //-----------------------------------------------------------------------------
    // Purpose: Add checkpoint
    //-----------------------------------------------------------------------------
    public void AddCheckPoint( int checkpoints)
   {
      TotalCheckPoints += checkpoints;
   }


    //-----------------------------------------------------------------------------
    // Purpose: set state
    //-----------------------------------------------------------------------------
    public void ChangeAchive(int numberAchive, int state)
    {
        // Maps a milestone number to its field. Numbers outside 1 to 10 change nothing. For
        // example, ChangeAchive(1, 1) marks the intro as seen, and the next Update with valid
        // stats unlocks ACH_Beginning.
        switch (numberAchive)
        {
            case 1:
                {
                    intAchive1 = state;
                }
                break;
            case 2:
                {
                    intAchive2 = state;
                }
                break;
            case 3:
                {
                    intAchive3 = state;
                }
                break;
            case 4:
                {
                    intAchive4 = state;
                }
                break;
            case 5:
                {
                    intAchive5 = state;
                }
                break;
            case 6:
                {
                    intAchive6 = state;
                }
                break;
            case 7:
                {
                    intAchive7 = state;
                }
                break;
            case 8:
                {
                    intAchive8 = state;
                }
                break;
            case 9:
                {
                    intAchive9 = state;
                }
                break;
            case 10:
                {
                    intAchive10 = state;
                }
                break;
        }
    }
    //-----------------------------------------------------------------------------
    // Purpose: Change net state (main menu to playing to winning etc.)
    //-----------------------------------------------------------------------------
    public void OnGameStateChange(EClientGameState eNewState) {
		// Game state changes are ignored until the stats have been received.
		if (!m_bStatsValid)
			return;

		// The active state changes nothing. Winning or losing schedules a store for the next
		// Update, and losing also adds one to TotalDeaths.
		if (eNewState == EClientGameState.k_EClientGameActive) {
		} else if (eNewState == EClientGameState.k_EClientGameWinner || eNewState == EClientGameState.k_EClientGameLoser) {
			if (eNewState == EClientGameState.k_EClientGameWinner) {
			} else {
				TotalDeaths++;
			}

			// Store stats in the Steam database
			m_bStoreStats = true;
		}
	}
    //-----------------------------------------------------------------------------
    // Purpose: Store the stats
    //-----------------------------------------------------------------------------
    public void StoreStats()
   {
      // Only requests the store. The actual SetStat and StoreStats calls happen in the next
      // Update, and only once the stats are valid.
      m_bStoreStats = true;
   }


    //-----------------------------------------------------------------------------
    // Purpose: Unlock this achievement
    //-----------------------------------------------------------------------------
    private void UnlockAchievement(Achievement_t achievement)
   {
      // Marked locally first so the evaluation loop skips this entry on later frames.
      achievement.m_bAchieved = true;

      // mark it down

      SteamUserStats.SetAchievement(achievement.m_eAchievementID.ToString());

      // Store stats end of frame
      m_bStoreStats = true;
   }

    //-----------------------------------------------------------------------------
    // Purpose: We have stats data from Steam. It is authoritative, so update
    //			our data with those results now.
    //-----------------------------------------------------------------------------
    private void OnUserStatsReceived(UserStatsReceived_t pCallback) {
		if (!SteamManager.Initialized)
			return;

		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID) {
			if (EResult.k_EResultOK == pCallback.m_eResult) {
            Debug.Log("Received stats and achievements from Steam\n");

				m_bStatsValid = true;

				// load achievements
				foreach (Achievement_t ach in m_Achievements) {
					// The out parameter writes the server's unlocked state straight into the
					// entry, so Update never re-unlocks an achievement the user already has.
					bool ret = SteamUserStats.GetAchievement(ach.m_eAchievementID.ToString(), out ach.m_bAchieved);
					if (ret) {
						ach.m_strName = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "name");
						ach.m_strDescription = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "desc");
					} else {
						// The entry keeps its built-in name and description when the lookup fails.
						Debug.LogWarning("SteamUserStats.GetAchievement failed for Achievement " + ach.m_eAchievementID + "\nIs it registered in the Steam Partner site?");
					}
				}

            // Replaces the local death count with the server value, discarding any count set
            // through ChangeAchive before the stats arrived.
            SteamUserStats.GetStat("Stats_Deaths", out intAchive7);
         }
			else {
				Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
			}
		}
	}

	//-----------------------------------------------------------------------------
	// Purpose: Our stats data was stored!
	//-----------------------------------------------------------------------------
	private void OnUserStatsStored(UserStatsStored_t pCallback) {
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID) {
			if (EResult.k_EResultOK == pCallback.m_eResult) {
            Debug.Log("StoreStats - success");
         }
            else if (EResult.k_EResultInvalidParam == pCallback.m_eResult) {
				// One or more stats we set broke a constraint. They've been reverted,
				// and we should re-iterate the values now to keep in sync.
				Debug.Log("StoreStats - some failed to validate");
				// Fake up a callback here so that we re-load the values.
				UserStatsReceived_t callback = new UserStatsReceived_t();
				// Builds an OK result for this game so OnUserStatsReceived passes both of its
				// checks and reloads the achievements and death stat from the reverted server
				// values.
				callback.m_eResult = EResult.k_EResultOK;
				callback.m_nGameID = (ulong)m_GameID;
				OnUserStatsReceived(callback);
			} else {
				Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
			}
		}
	}

	//-----------------------------------------------------------------------------
	// Purpose: An achievement was stored
	//-----------------------------------------------------------------------------
	private void OnAchievementStored(UserAchievementStored_t pCallback) {
		// We may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID) {
			// A zero maximum progress is logged as a full unlock. Any other value is logged as a
			// progress update showing current and maximum progress.
			if (0 == pCallback.m_nMaxProgress) {
				Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
			} else {
				Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
			}
		}
	}

	//-----------------------------------------------------------------------------
	// Purpose: Debug rendering
	//-----------------------------------------------------------------------------
	public void Render() {
		// Uses GUILayout, so Render only draws when called during an OnGUI pass.
		if (!SteamManager.Initialized) {
			GUILayout.Label("Steamworks not Initialized");
			return;
		}

        GUI.contentColor = Color.red;

         GUILayout.Label("stat_01: " + intAchive1);
         GUILayout.Label("stat_02: " + intAchive2);
         GUILayout.Label("stat_03: " + intAchive3);
         GUILayout.Label("stat_04: " + intAchive4);
         GUILayout.Label("stat_05: " + intAchive5);
         GUILayout.Label("stat_06: " + intAchive6);
         GUILayout.Label("stat_07: " + intAchive7);
         GUILayout.Label("stat_08: " + intAchive8);
         GUILayout.Label("stat_09: " + intAchive9);
         GUILayout.Label("stat_10: " + intAchive10);
         GUILayout.Label("stat_11: " + intAchive11);
         GUILayout.Label("stat_12: " + intAchive12);
         GUILayout.Label("stat_13: " + intAchive13);
         GUILayout.Label("stat_14: " + intAchive14);
         GUILayout.Label("stat_15: " + intAchive15);
         GUILayout.Label("stat_16: " + intAchive16);
         GUILayout.Label("stat_17: " + intAchive17);
         GUILayout.Label("stat_18: " + intAchive18);
         GUILayout.Label("stat_19: " + intAchive19);
         GUILayout.Label("stat_20: " + intAchive20);

         // The achievement list and the reset button are drawn in a 500 by 800 area along the
         // right edge of the screen.
         GUILayout.BeginArea(new Rect(Screen.width - 500, 0, 500, 800));
			
			foreach (Achievement_t achievement in m_Achievements) {
				GUILayout.Label(achievement.m_eAchievementID.ToString() + achievement.m_strName + " - " + achievement.m_strDescription + " Achieved: " + achievement.m_bAchieved);
			}

			if (GUILayout.Button("RESET STATS AND ACHIEVEMENTS")) {
				// ResetAllStats(true) clears the achievements as well as the stats.
				// RequestCurrentStats then brings fresh values back through OnUserStatsReceived,
				// which resets the local table.
				SteamUserStats.ResetAllStats(true);
				SteamUserStats.RequestCurrentStats();
				OnGameStateChange(EClientGameState.k_EClientGameActive);
			}

			GUILayout.EndArea();
		}
}
