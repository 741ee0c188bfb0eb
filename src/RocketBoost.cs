/*
 * Spends one rocket booster to fly the character sideways at a fixed speed for a set time, then
 * restores normal movement. Activate uses up the booster, zeroes gravity and vertical speed, shows
 * the jet visuals and starts the shared cooldown. After 0.67 seconds SetActive lets Update run the
 * flight, calling EnableRocket each frame until the timer runs out, when DisableRocket resets
 * everything. InitVisual must run before Activate, because it supplies the visual and effect
 * objects that both paths use.
 */
using UnityEngine;

public class RocketBoost : MonoBehaviour {
	
	private static RocketBoost instance;

	public Drag dragScript;
	
	public float boostTime = 3f;
	public float speed;
	public float robotBoostTime;
	public float robotSpeed;
	public GameObject player;
	
	public GameObject rocketVisual;
	private GameObject[] rocketFx;
	
	public CharacterMotorC characterMotor;
	public CharacterController controller;

	public UIButton rocketbutton;
	
	
	private bool active = false;
	private float tempTimer;
	
	private float initGravity;
	
	private SheepRef refSheep;

	public bool inCooldown = false;
	private SpriteText buttonText;

	void Awake()
	{
		instance = this;
		
		// Saves the gravity from before any boost so DisableRocket can restore it after Activate
		// sets it to zero.
		initGravity = characterMotor.movement.gravity;
		
		// Character index 3 uses the robot duration; DisableRocket makes the same choice when it
		// reloads the timer.
		if(CharacterManager.Instance.currentCharacterIndex == 3)
		{
			tempTimer = robotBoostTime;
		}else{
			tempTimer = boostTime;
		}
	
	}
	
	public void InitVisual(int index)
	{
		if(index ==0)
		{
			refSheep = GameObject.Find("SheepNormal").GetComponent<SheepRef>();
			
			rocketVisual = refSheep.jetVisualRef;
			rocketFx = refSheep.jetFx;
			
			DisableRocket();
			
		}else if(index == 1)
		{
			refSheep = GameObject.Find("SheepDisco").GetComponent<SheepRef>();
			rocketVisual = refSheep.jetVisualRef;
			rocketFx = refSheep.jetFx;
			
			DisableRocket();
		}else if(index == 2){
			refSheep = GameObject.Find("SheepEvil").GetComponent<SheepRef>();
			rocketVisual = refSheep.jetVisualRef;
			rocketFx = refSheep.jetFx;
			DisableRocket();
		}
		else
		{
			refSheep = GameObject.Find("SheepRobot").GetComponent<SheepRef>();
			rocketVisual = refSheep.jetVisualRef;
			rocketFx = refSheep.jetFx;
			DisableRocket();
		}
	}
	
	public void Activate()
	{
		if(GameMaster.Instance.RocketBooster > 0 && inCooldown == false)
		{
		
		GameMaster.Instance.RocketBooster--;
		
		// Flight starts after this delay; until then the character hangs in place with zero
		// gravity and zero vertical speed.
		Invoke("SetActive", 0.67f);
		
		SheepAnimator.Instance.PlayRocket();
		foreach(GameObject fx in rocketFx)
		{
			fx.active = true;
		}
		rocketVisual.SetActiveRecursively(true);
		
		PowerUpsCooldown.Instance.Activate();
		
		
		characterMotor.movement.gravity = 0; 
		characterMotor.movement.velocity.y = 0;
		
		AchievementManager.Instance.AddProgressToAchievement("Rocket Master",1);
		
		}
			
	}
	
	private void SetActive()
	{
		active = true;
	}
		
	void Update () {

		if(active)
		{
			tempTimer -= Time.deltaTime;
			
			// With boostTime 3, the timer counts down over about three seconds of frames while
			// EnableRocket reapplies the speed each frame; then a single DisableRocket call clears
			// active.
			if(tempTimer > 0)
			{
					EnableRocket();
			}else{
					DisableRocket();
			}
		}
		
		if(GameMaster.Instance.RocketBooster <= 0)
		{
			rocketbutton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			rocketbutton.spriteText.color = Color.gray;
		}else if(inCooldown == true)
		{
			rocketbutton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			rocketbutton.spriteText.color = Color.gray;
		}else{
			rocketbutton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			rocketbutton.spriteText.color = Color.white;
		}
	}

	public void EnableRocket() {
		
		// Drag is switched off so it does not slow the fixed horizontal speed set below;
		// DisableRocket switches it back on.
		dragScript.enabled = false;
		
		
		if(CharacterManager.Instance.currentCharacterIndex == 3){
			characterMotor.movement.velocity.x = robotSpeed;
		}else
		{
			characterMotor.movement.velocity.x = speed;
		}
		
		
		characterMotor.movement.velocity.y = 0;
		
		// The player stays on layer 11 for the whole flight; DisableRocket puts it back on layer
		// 0.
		player.layer = 11;
	}
	
	public void DisableRocket() {
		active = false;
		player.layer = 0;
		dragScript.enabled = true;
		characterMotor.movement.gravity = initGravity;
		
		if(CharacterManager.Instance.currentCharacterIndex == 3)
		{
			tempTimer = robotBoostTime;
		}else{
			tempTimer = boostTime;
		}

			rocketVisual.SetActiveRecursively(false);
		
			foreach(GameObject fx in rocketFx)
			{
				fx.active = false;
			}
		
	}

	public static RocketBoost Instance{
		get{ return instance; }
	}
	
	private void OnDestroy()
	{
		instance = null;
	}
	
}
