/*
 * Runs one cooldown shared by the rocket boost and the emergency jump. Activate restarts the
 * timer, and Update pushes inCooldown to both components every frame until the timer reaches zero.
 */
using UnityEngine;

public class PowerUpsCooldown : MonoBehaviour {
	
	private static PowerUpsCooldown instance;
	private float tempTimer;
	public float globalCooldownTime = 5.0f;
	
	public RocketBoost rocketBoost;
	public EmergencyJump emergencyJump;
	
	private bool activated = false;
	
	public static PowerUpsCooldown Instance
	{
		get{ return instance; }
	}
	
	void Start () {
		instance = this;
		tempTimer = globalCooldownTime;
	}
	
	public void Activate()
	{
		if(CharacterManager.Instance.currentCharacterIndex == 1)
		{
			// For character index 1 the cooldown becomes 3.5 seconds and stays that way for later
			// activations.
			globalCooldownTime = 3.5f;
		}
		tempTimer = globalCooldownTime;
		
		activated = true;
	}
		
	void Update () {
		if(activated)
		{
			rocketBoost.inCooldown = true;
			emergencyJump.inCooldown = true;
			
			tempTimer -= Time.deltaTime;
			if(tempTimer <=0)
			{
				tempTimer = globalCooldownTime;
				activated = false;
			}	
		}else{
			rocketBoost.inCooldown = false;
			emergencyJump.inCooldown = false;
		}
		
		
	}
}
