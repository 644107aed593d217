/*
 * Moves deer with iTween in two phases. At start, each deers[i] stops its child's Animation and
 * walks to movePos[i] at 2 units per second. startDeerRunning waits three seconds, then sends
 * every Deer-tagged object to a flee point picked by its Enemy tag at 10 units per second.
 */
using UnityEngine;
using System.Collections;


public class DeerMovementScript : MonoBehaviour {

	public Transform[] deers;

	public Vector3[] movePos;
	public Transform[] fleePoint;

	public bool doAlert;

	void Start () {
		StartCoroutine (startMoving(0));
	}

	IEnumerator startMoving(float delay){
		yield return new WaitForSeconds(delay);
		// deers and movePos are paired by index, so movePos needs at least deers.Length entries.
		for(int i=0;i<deers.Length;i++){
			Transform deerToMove=deers[i];
			deerToMove.GetChild(0).GetComponent<Animation>().Stop();
			Vector3 posToMove=movePos[i];
			float distance = Vector3.Distance(transform.position,posToMove);
			float speed=2f;
			// Dividing distance by speed keeps the pace constant under linear easing: 20 units at
			// speed 2 gives a 10-second move.
			float time= distance/speed;
			iTween.MoveTo(deerToMove.gameObject,iTween.Hash("position",posToMove,"time",time,"easetype",iTween.EaseType.linear));
		}
	}

	void startDeerRunning(){
		// doAlert is cleared right away, before the three-second wait.
		doAlert = false;
		StartCoroutine (startRunning ());
	}
	IEnumerator startRunning(){
		yield return new  WaitForSeconds(3);
		GameObject[] allDeer= GameObject.FindGameObjectsWithTag("Deer");
		foreach (GameObject deer in allDeer) {
			// The Enemy tag must index within fleePoint.
			Vector3 posToMove=fleePoint[deer.GetComponent<Enemy>().tag].position;
			float distance = Vector3.Distance(transform.position,posToMove);
			float speed=10f;
			float time =  distance/speed; 
			iTween.MoveTo(deer,iTween.Hash("position",posToMove,"time",time,"easetype",iTween.EaseType.linear,"oncomplete","gameOver"));
		}
	}

	void gameOver(){
	}
}
