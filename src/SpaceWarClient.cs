/*
 * Reports the game as active to the stats component on enable, and has that component render
 * itself while the Steam button is held.
 */
using UnityEngine;

class SpaceWarClient : MonoBehaviour
{
	private SteamStatsAndAchievements m_StatsAndAchievements;
	
	void OnEnable()
	{
		m_StatsAndAchievements = FindObjectOfType<SteamStatsAndAchievements>();
		m_StatsAndAchievements.OnGameStateChange(EClientGameState.k_EClientGameActive);
	}
	
	void Update(){
		
	}
	
	void OnGUI()
	{
		
		if(Input.GetButton("Steam")){
			
			m_StatsAndAchievements.Render();  
			
		}
		
		
	}
}
