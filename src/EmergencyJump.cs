/*
 * Spends one jump booster to launch the character straight up, but only while the shared power-up
 * cooldown is off. Each frame it enables or greys out the on-screen button to match. Activating it
 * starts PowerUpsCooldown, whose Update then sets inCooldown here.
 */
using UnityEngine;

public class EmergencyJump : MonoBehaviour {
	
	public CharacterMotorC characterMotor;
	
	public float jumpHeight = 20.0f;
	public float cooldownTime = 3.0f;
	
	public GameObject visual;
	
	/// <summary>
	/// PowerUpsCooldown writes this every frame; it is true while the shared cooldown is running.
	/// </summary>
	public bool inCooldown = false;
	
	public UIButton emergencyButton;
	
	void Awake()
	{}
	
	public void Activate()
	{
		if(GameMaster.Instance.JumpBooster > 0 && inCooldown == false)
		{
			GameMaster.Instance.JumpBooster--;
			
			
			
			characterMotor.inputJump = true;
			// The whole velocity is replaced, so any sideways motion is lost; with jumpHeight 20
			// the velocity becomes (0, 20, 0).
			characterMotor.movement.velocity = Vector3.up * jumpHeight;
			Instantiate(visual, gameObject.transform.position, Quaternion.Euler(0,180,0));
			
			SheepAnimator.Instance.PlaySpring();
			
			PowerUpsCooldown.Instance.Activate();
			AchievementManager.Instance.AddProgressToAchievement("Good guy Cloud",1);
		}
			
	}
	
	void Update()
	{
		if(GameMaster.Instance.JumpBooster <= 0)
		{
			emergencyButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			emergencyButton.spriteText.color = Color.gray;
		}else if(inCooldown == true)
		{
			emergencyButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			emergencyButton.spriteText.color = Color.gray;
		}else{
			emergencyButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			emergencyButton.spriteText.color = Color.white;
		}
		
	}
}
