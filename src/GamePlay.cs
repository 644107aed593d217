/*
 * Turns on the weapon object whose name matches the selected weapon name and passes it this
 * component's look limits. The first match wins, and with no match no weapon is turned on.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour {

	public GameObject[] playerWeaponsArray;
				
	// Use this for initialization
	void Start () 
	{
		string weaponName = GameConstants.SelectedWeaponName;
		for (int i=0; i<playerWeaponsArray.Length; i++) 
		{
			if(weaponName == playerWeaponsArray[i].name)
			{
				playerWeaponsArray[i].SetActive(true);	
				playerWeaponsArray[i].GetComponent<FPS>().SetPlayerLimits(Limit_MinX,Limit_MaxX,Limit_MinY,Limit_MaxY);
				break;
			}
		}
	}
		
	public float Limit_MinX = 290f;
	public float Limit_MaxX = 359f;
	public float Limit_MinY = -80f;
	public float Limit_MaxY = 70f;	
}
