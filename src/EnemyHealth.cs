/*
 * Tracks an enemy's health and draws a small bar above it when the hit component's i equals 1.
 * AddjustCurrentHealth clamps health to 0..maxHealth and rescales healthBarLength, which starts at
 * one sixth of the screen width.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour {
	
	public int maxHealth = 100;	
	public int curHealth = 100;	
    public bool isScore;
    public Hit_Body hitboddy ;
	public Texture clockBG;
	private Vector3 screenPosition;
	[HideInInspector]public float healthBarLength;
	private float speed=90f;
    
    void Start () {
		healthBarLength = Screen.width/6;
		
	}
    void Update() {
        
    }
    void delayOniggt() {
        isScore = false;
    }
    void delayOnit() {
        isScore = true;
        Invoke("delayOniggt", 1f);
        
    }
    void OnGUI(){
        GUI.backgroundColor = Color.red;
		screenPosition = Camera.main.WorldToScreenPoint(transform.position);
		
		// World-to-screen points count y up from the bottom, while GUI rects count it down from
		// the top, so y is flipped.
		screenPosition.y = Screen.height - (screenPosition.y+1f);

		Rect RectHealthBar = new Rect(screenPosition.x -40f , screenPosition.y - 70f , 70f , 15f );
        if (hitboddy.i == 1)
        {
            GUI.Button(new Rect(screenPosition.x - 40f , screenPosition.y - 70f , 30f, 10f), string.Empty);
            GUI.DrawTexture(RectHealthBar, clockBG);
        }
	}
	

	
	public void AddjustCurrentHealth(int adj) {
		
		curHealth += adj;
		
		if(curHealth < 0)
			curHealth = 0;
		
		if(curHealth > maxHealth)
			curHealth = maxHealth;
		
		
		if(maxHealth < 1)
			maxHealth = 1;
		
		// For example, a width of 1200 gives 200 by integer division, and health of 50 out of 100
		// then gives 100.
		healthBarLength = ((Screen.width/6) * (curHealth / (float)maxHealth ));


	}

}
