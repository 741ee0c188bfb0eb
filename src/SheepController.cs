/*
 * Handles the character's bounces off platforms and the on-screen long-jump and super-bounce
 * bonuses. Each frame, Update picks the rising or falling animation and measures the distance
 * since the last bounce. ShowJumpBonus turns that distance into cash (4% of the whole distance
 * once it passes 300), and ShowTrampoBonus displays the bounce bonus. Bounce pays out the pending
 * bonuses, records the longest jump, then sets the upward speed from the platform material. Solid
 * platforms use the normal force and end the bounce chain, while bouncy ones raise the height with
 * each bounce up to a cap.
 */
using UnityEngine;

public class SheepController : MonoBehaviour {

	private static SheepController instance;
	
	// jump and bounce
	public float bouncingNormalForce = 6.0f;
	public float bouncingBaseForce =  4.0f;

	public int maxBounce = 3;
		
	/// <summary>
	/// Counts consecutive bouncy-platform hits; it is capped at maxBounce and reset to 0 by
	/// RemoveTrampoBonus.
	/// </summary>
	private int bounce = 2;
	
	// vfx
	public GameObject jumpFX;
	
	// jump distance bonus
	public GameObject jumpBonusObject;
	public GameObject trampoBonusObject;
	
	public SpriteText jumpBonusText;
	public SpriteText trampoBonusText;
	
	private float jumpHeight;
	
	private RaycastHit hitInfo;

	private CharacterMotorC m_CharacterMotor;
	
	private int jumpStartDistance;
	private int jumpEndDistance;
	private int jumpDistance;
	private int jumpBonus;
	private int trampoBonus;
	
	private bool jumpBonusIsShown;
	private bool trampBonusIsShown;
	
	private Animation trampoBonusAnim;
	private Animation jumpBonusAnim;
	
	private GameMaster gameMaster;
	
	private SheepAnimator animator;
	
	private bool trampoOutPlayed = false;
	private bool jumpOutPlayed = false;
	
	public int CurrentBounce
	{
		get{ return bounce; }
	}
	
	void Awake()
	{
		instance = this;
	}
	
	void Start() {
		m_CharacterMotor = CharacterMotorC.Instance;
		gameMaster = GameMaster.Instance;
		
		animator = SheepAnimator.Instance;
		
		jumpBonusIsShown = false;
		jumpBonusObject.SetActiveRecursively(false);
		
		trampBonusIsShown = false;
		trampoBonusObject.SetActiveRecursively(false);
		
		jumpOutPlayed = false;
		trampoOutPlayed = false;
		
		jumpBonusAnim = gameMaster.jumbBonusAnim;
		trampoBonusAnim = gameMaster.trampoBonusAnim;
		
		
	}
	
	void Update()
	{
		// Upward speeds between 0 and 1 trigger neither animation, so the current one keeps
		// playing.
		if(m_CharacterMotor.movement.velocity.y <= 0)
		{
			animator.PlayGoingDown();
		}else if(m_CharacterMotor.movement.velocity.y > 1)
		{
			animator.PlayGoingUp();
		}
		
		if(gameMaster){
			jumpEndDistance = gameMaster.CurrentDistance;
			jumpDistance = jumpEndDistance - jumpStartDistance;
		
			ShowTrampoBonus();
			ShowJumpBonus();
		}
		
	}
	
	public void RemoveJumpBonus()
	{
		jumpBonus = 0;
		
		if(jumpBonusIsShown)
		{
			// If the out animation has already played and finished, only the flags are cleared;
			// otherwise it is started and marked as played.
			if(jumpBonusAnim["BonusJumpOut"].enabled == false && jumpOutPlayed)
			{
				 jumpBonusIsShown = false;
				 jumpOutPlayed = false;
			}else
			{
				jumpBonusAnim.Play("BonusJumpOut", PlayMode.StopAll);
				jumpOutPlayed = true;
				jumpBonusIsShown = false;
			}
		}
	}
	
	public void RemoveTrampoBonus()
	{
		bounce = 0;
		trampoBonus = 0;
		
		if(trampBonusIsShown)
		{
			if(trampoBonusAnim["BonusTrampolineOut"].enabled == false && trampoOutPlayed)
			{
				Debug.Log("NO ANIM PLAY");
				trampBonusIsShown = false;
				trampoOutPlayed = false;
				
			}else
			{
				Debug.Log("ANIM PLAY");
				trampoBonusAnim.Play("BonusTrampolineOut", PlayMode.StopAll);
				trampoOutPlayed = true;
				trampBonusIsShown = false;
			}
		}
	}
	
	public void ShowTrampoBonus()
	{
		if(trampoBonus != 0)
		{
			if(!trampBonusIsShown)
			{
				if(!trampoBonusObject.active)
				{	
					trampoBonusObject.SetActiveRecursively(true);
				}
				
				trampoBonusAnim.Play("BonusTrampolineIn", PlayMode.StopAll);
				
				trampBonusIsShown  = true;
				trampoOutPlayed = false;
			}else{
				// Comparing the text stops the pop from replaying every frame; it pops only when
				// the amount has changed and neither the pop nor the in animation is running.
				if(trampoBonusText.Text != "Super Bounce! +"+trampoBonus.ToString()+"$")
				{
					if(trampoBonusAnim["BonusTrampolinePop"].enabled == false && trampoBonusAnim["BonusTrampolineIn"].enabled == false)
					{
						Debug.Log("BonusTrampolinePop");
						trampoBonusAnim.Play("BonusTrampolinePop", PlayMode.StopAll);
					}
					
					trampoBonusText.Text = "Super Bounce! +"+trampoBonus.ToString()+"$";
				}
			}
		}
	}
	
	public void ShowJumpBonus()
	{
		if(jumpDistance > 300)
		{
			if(!jumpBonusIsShown)
			{
				if(!jumpBonusObject.active)
				{	
					jumpBonusObject.SetActiveRecursively(true);
				}
				
				jumpBonusAnim.Play("BonusJumpIn");
				
				jumpBonusIsShown  = true;
				jumpOutPlayed = false;
			}else{
				if(jumpBonusText.Text != "Long Jump! +" + jumpBonus.ToString()+"$")
				{
					jumpBonusText.Text = "Long Jump! +" + jumpBonus.ToString()+"$";
				}
			}
			
			// This runs after the text update, so the label lags one frame behind; a distance of
			// 500 gives (int)20 = 20.
			jumpBonus = (int)(jumpDistance * 0.04f);
		}
	}
	
	private void Bounce(MaterialPlatform platform)
	{
		m_CharacterMotor.inputJump = true;
	
		// The jump bonus must be paid before RemoveJumpBonus zeroes it.
		gameMaster.GiveCashForDistance(jumpBonus);
		RemoveJumpBonus();
		
			if(gameMaster)
			{
				if(jumpDistance > gameMaster.LongestJump)
				{
					gameMaster.LongestJump = jumpDistance;
				
					AchievementManager.Instance.SetProgressToAchievement("Not bad!", jumpDistance);
					AchievementManager.Instance.SetProgressToAchievement("Like a boss!", jumpDistance);
					AchievementManager.Instance.SetProgressToAchievement("Imposibruuuu!!!", jumpDistance);
				}
		
			// Moves the start point so the next jump is measured from this bounce.
			jumpStartDistance = gameMaster.CurrentDistance;
		}
		
		switch (platform.m_Material)
		{
		case PlatformMaterials.SOLID:
			jumpHeight = bouncingNormalForce;
			
			if(trampoBonus > 0)
			{
				gameMaster.GiveCashForDistance(trampoBonus);
			}
			
			RemoveTrampoBonus();
			
			break;
		case PlatformMaterials.REBONDISSANT:
			
			if(bounce < maxBounce)
			{
				bounce++;
			}
		
			if(bounce > 1)
			{
				// Example with maxBounce 3 after a reset to 0: hits raise bounce to 1, 2 and 3,
				// adding 10 from the second hit on, so three hits give 20. Each further hit keeps
				// bounce at 3 and adds another 10.
				trampoBonus += 10;
			}
		
			// Height rises by increaseHeigthSpeed per bounce above the normal force and never
			// exceeds platform.maxHeight; for example, force 16, increase 2 and bounce 3 give
			// min(maxHeight, 22).
			jumpHeight = Mathf.Min(platform.maxHeight,bouncingNormalForce +  platform.increaseHeigthSpeed * bounce);
			
			if(bounce >= maxBounce)
			{
				AchievementManager.Instance.SetProgressToAchievement("Me Jumpsta",1);
			}
			break;
		// Other materials leave jumpHeight at the value from the previous bounce.
		default:
			
			break;
		}
		
		m_CharacterMotor.movement.velocity = Vector3.up *  jumpHeight;

		animator.PlayJump();
		
		Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.4f, transform.position.z);
		// The pool is looked up by the effect prefab's name.
		ObjectPool.instance.GetObjectForType(jumpFX.name, pos, true);
		
	}
	
	private void OnDestroy()
	{
		instance = null;
	}
	
	public static SheepController Instance
	{
		get{ return instance; }
	}
}
