/*
 * Handles the player entering a tree trigger: with GUIController.safeCollision at 0 or less it
 * disables its collider and marks the player dead, otherwise it spends one, strips the last
 * character of "access_" and passes it to OnPlayerProtected.
 */
using UnityEngine;
using System.Collections;

public class TreeCollider : MonoBehaviour {
	public static System.Action<char> OnPlayerProtected;
	
	private string items;
	
    void OnTriggerEnter(Collider col)
    {
        if(!GUIController.savePlayerDeath && col.transform.tag == "Player")
        {	
        	if(GUIController.safeCollision <= 0)
        	{
        		collider.enabled = false;
            	PlayerDeath.deadplayer = true;
            	GUIController.treeCollision = true;
            	
            	StartCoroutine(waitforRestart());
        	}
        	else
        	{
        		GUIController.safeCollision --;
        		camAnimation.collisionanimation = true;
        	
				items = PlayerPrefs.GetString("access_");
        		// Needs a nonempty string: for "ab" the item is 'b' and "a" is saved back.
        		char item = items[items.Length-1];
        		items = items.Remove(items.Length-1);
        		RemotePlayerPrefs.SetString("access_",items);
        	
        		if(OnPlayerProtected != null) {
					OnPlayerProtected.Invoke(item);			
				}
			}
		}
    }
    IEnumerator waitforRestart()
    {
        yield return new WaitForSeconds(6);
    }
}
