/*
 * Rewrites a text field each frame with the navigation distance to the target, the enemy's
 * distance to the player, the move mode and the player's light level.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShowInfo : MonoBehaviour {
	public MoveNavMesh _MNM;
	public Enemy _enemy;
	public Text _infoText;
	public Player _player;
	// Update is called once per frame
	void Update () {
		_infoText.text = "Дистация до цели: " + _MNM._dist;
		_infoText.text +="\nДистация до игрока: " +_enemy.distToPlayer;
		_infoText.text +="\nРежим движдения: " +_MNM.moveMod;
		_infoText.text +="\nОсвещённость игрока: " +_player.amountLight;

	}
}
