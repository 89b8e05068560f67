/*
 * Declares an enum of client game states: active, winner and loser.
 */
using UnityEngine;

enum EClientGameState{
	k_EClientGameActive,
	k_EClientGameWinner,
	k_EClientGameLoser
}
