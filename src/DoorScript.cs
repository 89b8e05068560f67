/*
 * Swings a door between two local Y angles with a coroutine that slerps toward the target. Which
 * sound plays depends on state: this object's source, the first child's, or the parent's.
 * DoorOrientation separately records which side of the door's parent the player stands on.
 */
using UnityEngine;
using System.Collections;

public class DoorScript : MonoBehaviour 
{
#region public
	// Открыта ли дверь?
	public bool open;
	/// <summary>
	/// When closed is true, ChangeDoorState never moves the door and only plays the parent's
	/// AudioSource.
	/// </summary>
	public bool closed;
	// если дверь открывается 
	// +        /
	// |       /+
	// |      / |
	// |     0  |
	// |   0    |
	// +/-------+--- x
	public float doorOpenAngle = 90f;
	// +   //
	// |  //
	// | //
	// |00
	// +/
	public float doorCloseAngle = 0;

	public float DoorSide;
	//в какую сторону открывается дверь
	public bool DoorSideBool;
	//плавность перехода между состояниями
	public float smooth = 2.0f;
	public bool doorEnable = true;
#endregion

#region private
	// поворот на угол doorOpenAngle по оси y
	private Quaternion targetRotation;
	
#endregion

	// открыть дверь
	public void ChangeDoorState() {
		if(doorEnable && !closed)
		{
			if (open) {
                // The flag is read before it flips: closing plays the first child's AudioSource
                // and opening plays this object's.
                transform.GetChild(0).GetComponent<AudioSource>().Play();
            } 
			if(!open) {
				GetComponent<AudioSource>().Play();
            }
            open = !open;
            // Stopping by name before restarting keeps a single Opening running, so a second click
            // mid-swing retargets the door instead of two loops fighting.
            StopCoroutine ("Opening");
            StartCoroutine ("Opening");
        }

        if (closed) {
            transform.parent.GetComponent<AudioSource>().Play();
        }

	}
	// анимация открытия
	private IEnumerator Opening()
	{
		// определяем в какое положение поставить поворот на ось y
		if(open)
		{
			targetRotation = Quaternion.Euler(0f, doorOpenAngle, 0f);
		}
		else 
		{
			targetRotation = Quaternion.Euler(0f, doorCloseAngle, 0f);
		}
		// пока не достигнуём targetRotation
		while(transform.localRotation != targetRotation)
		{
			// происходит плавная смена вращения
			// Slerp - интерполяция между переменными
			transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRotation, smooth*Time.deltaTime);
			// обращение к дальнейшему cе сеансу Update
			yield return null;
		}
		yield return new WaitForSeconds (0.1f);
	}
	
	//перемножение векторного произведения позиции двери и игрока 
	//во флоат сохранение его в контроллер стороны
	//смена анимации в зависимости положения игрока
	//переменная стороны
	public void DoorOrientation(GameObject Player)
	{
		// Negating the dot of world forward with the player-to-parent direction makes DoorSide
		// positive when the player is on the parent's +Z side. The 10000 factor scales the value
		// but not its sign, and zero counts as true.
		DoorSide = -Vector3.Dot (Vector3.forward, ((transform.parent.position - Player.transform.position).normalized)) * 10000;
		if (DoorSide < 0)
		{
			DoorSideBool = false;
		}
		else 
		{
			DoorSideBool = true;
		}
	}

}
