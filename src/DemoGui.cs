/*
 * Each frame shows the Player's current weapon name and description, with font sizes scaled to
 * screen width; Escape loads the Menu scene.
 */
using UnityEngine;

public class DemoGui : MonoBehaviour {
private int index;
WeaponController controller;
public GUIText weapon,description,animText;
	// Use this for initialization
	void Start () {
        // Integer division: a 1280-pixel-wide screen gives 4, so weapon text is size 32.
        int width = Screen.width / 320;
		controller = GameObject.FindGameObjectWithTag("Player").GetComponent<WeaponController>();
		animText.text = Strings.animNote;
        weapon.fontSize = 8 * width;
        description.fontSize = 5 * width;
        animText.fontSize = 4 * width;
	}
	
	// Update is called once per frame
	void Update () {
		index = controller.GetIndex ();
		if(controller){
		 weapon.text = controller.weapons[index].name;
		 description.text = Strings.weaponDesc[index];
		}
		if(Input.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel("Menu");	
		}
	}
}
