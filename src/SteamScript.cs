/*
 * Demonstrates the Steam callback and call-result patterns. At start it logs the user's id,
 * registers an overlay-activation callback and creates a call result for the current player count.
 * Pressing G issues the player-count request, and its answer is delivered to
 * OnNumberOfCurrentPlayers. FriendsStat lists the immediate friends with their persona states.
 */
using UnityEngine;

using Steamworks;

public class SteamScript : MonoBehaviour
{
		protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;
		CallResult<NumberOfCurrentPlayers_t> m_NumberOfCurrentPlayers;
		
    	void Start()
    	{
         

      //Friends Name
      if (SteamManager.Initialized)
        {
            string name = SteamFriends.GetPersonaName();
            CSteamID steamID = SteamUser.GetSteamID();
            Debug.Log(steamID);
        }

			//Test the Callbacks
			if(SteamManager.Initialized){
				m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);
			}
			
			//Test the Call Results
			if(SteamManager.Initialized){
				// The CallResult is created once. Each request's API handle is attached to it
				// through Set in Update, and the latest handle is the one reported.
				m_NumberOfCurrentPlayers = CallResult<NumberOfCurrentPlayers_t>.Create(OnNumberOfCurrentPlayers);
			}					
		}
      void OnGameOverlayActivated(GameOverlayActivated_t pCallback){
      if (pCallback.m_bActive != 0)
      {
         Debug.Log("Steam Overlay has been activated");
      }
      else
      {
         Debug.Log("Steam Overlay has been closed");
      }
   }

      void OnNumberOfCurrentPlayers(NumberOfCurrentPlayers_t pCallback, bool bIOFailure)
   {
      // Reports an error if either the call itself failed or the I/O failed; only when both
      // succeed is the player count logged.
      if (pCallback.m_bSuccess != 1 || bIOFailure)
      {
         Debug.Log("There was an error retrieving the NumberOfCurrentPlayers.");
      }
      else
      { 
         Debug.Log("The number of players playing your game: " + pCallback.m_cPlayers);
      }
   }

   void Update()
   {
            if(Input.GetKeyDown(KeyCode.G)){
                SteamAPICall_t handle = SteamUserStats.GetNumberOfCurrentPlayers();
               m_NumberOfCurrentPlayers.Set(handle);
            }
    }

    //Friend stat code
    void FriendsStat()
    {
        int friendCount = SteamFriends.GetFriendCount(EFriendFlags.k_EFriendFlagImmediate);
        Debug.Log("Listing " + friendCount + " Friends.");
        // The k_EFriendFlagImmediate flag limits both the count and the index lookups to regular
        // friends, so the indices line up.
        for (int i = 0; i < friendCount; ++i)
        {
            CSteamID friendSteamId = SteamFriends.GetFriendByIndex(i, EFriendFlags.k_EFriendFlagImmediate);
            string friendName = SteamFriends.GetFriendPersonaName(friendSteamId);
            EPersonaState friendState = SteamFriends.GetFriendPersonaState(friendSteamId);
            Debug.Log(friendName + " is " + friendState);
        }
    }
}
