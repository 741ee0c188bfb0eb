/*
 * Turns the four stored upgrade levels (hat, shoes, magnet, cape) into movement settings on other
 * components, and shows or hides the matching wearables. SetUpgrades copies the levels from
 * GameMaster, then calls ApplyUpgrades, which runs one lookup table per item. The hat lowers the
 * maximum fall speed and gravity, the shoes raise the bounce force, the magnet widens the pickup
 * collider and the cape lowers drag deceleration. InitVisual swaps in the wearable objects of the
 * chosen character model before reapplying, so the visual references must be set before any apply
 * runs.
 */
using UnityEngine;


public class PlayerModifiers : MonoBehaviour {

	// modifiers
	public float hatModifier = -1.0f;
	public float shoesModifier = 1.1f;
	public float magnetModifier = 1.1f;
	public float capeModifier = -0.01f;
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; Instance returns null outside that window.
	/// </summary>
	private static PlayerModifiers instance;
	
	public CharacterMotorC characterMotor;
	public Drag dragScript;
	public SheepController sheepController;
	public SphereCollider magnetCollider;
	
	public GameObject hatVisual;
	public GameObject ShoesVisual;
	public GameObject CapeVisual;
	
	public float baseHatStat;
	public float maxHatStat;
	
	public float baseShoesStat;
	public float maxShoesStat;
	
	public float baseMagnetStat;
	public float maxMagnetStat;
	
	public float baseCapeStat;
	public float maxCapeStat;
	
	private int currentHatUpgrade;
	private int currentShoesUpgrade;
	private int currentMagnetUpgrade;
	private int currentCapeUpgrade;
	
	/// <summary>
	/// Levels are plain ints with no range check, so any value above 9 is treated as 10 by every
	/// table below.
	/// </summary>
	public int CurrentHatUpgrade
	{
		get{ return currentHatUpgrade; }
		set{ currentHatUpgrade = value; }
	}
	
	public int CurrentShoesUpgrade
	{
		get{ return currentShoesUpgrade; }
		set{ currentShoesUpgrade = value; }
	}
	
	public int CurrentMagnetUpgrade
	{
		get{ return currentMagnetUpgrade; }
		set{ currentMagnetUpgrade = value; }
	}
	
	public int CurrentCapeUpgrade
	{
		get{ return currentCapeUpgrade; }
		set{ currentCapeUpgrade = value; }
	}
	
	public static PlayerModifiers Instance
	{
		get{ return instance; }
	}
	
	/// <summary>
	/// These setters only store the level; nothing takes effect until ApplyUpgrades runs.
	/// </summary>
	public void SetCurrentHatUpgrade(int i)
	{
		CurrentHatUpgrade = i;
	}
	public void SetCurrentShoesUpgrade(int i)
	{
		CurrentShoesUpgrade = i;
	}
	public void SetCurrentMagnetUpgrade(int i)
	{
		CurrentMagnetUpgrade = i;
	}
	
	public void SetCurrentCapeUpgrade(int i)
	{
		CurrentCapeUpgrade = i;
	}
	
	/// <summary>
	/// Assigning the instance in Awake makes it available to other scripts' Start methods, which
	/// run later.
	/// </summary>
	void Awake () {
		instance = this;
	}
	
	
	void Start () {
		SetUpgrades();
	}
	
	public void SetUpgrades()
	{
		SetCurrentHatUpgrade(GameMaster.Instance.HatPoint);
		SetCurrentShoesUpgrade(GameMaster.Instance.ShoesPoint);
        SetCurrentMagnetUpgrade(GameMaster.Instance.MagnetPoint);
		SetCurrentCapeUpgrade(GameMaster.Instance.CapePoint);
		
		ApplyUpgrades();
	}
	
	public void ApplyUpgrades()
	{
		ApplyHatModifier ();
		ApplyShoesModifier ();
		ApplyMagnetModifier ();
		ApplyCapeModifier ();
	}
	
	public void InitVisual(int index)
	{
		// Indexes 0 to 2 pick the normal, disco and evil models, and any other index, negatives
		// included, falls through to the robot model. Each model must exist in the scene under
		// that exact name with a SheepRef component, or Find returns null and the chained call
		// throws.
		if(index == 0)
		{
			hatVisual = GameObject.Find("SheepNormal").GetComponent<SheepRef>().hatVisualRef;
			ShoesVisual = GameObject.Find("SheepNormal").GetComponent<SheepRef>().shoesVisualRef;
			CapeVisual = GameObject.Find("SheepNormal").GetComponent<SheepRef>().capeVisualRef;
			
			SetUpgrades();
			
			ApplyUpgrades();
		}else if(index == 1)
		{
			hatVisual = GameObject.Find("SheepDisco").GetComponent<SheepRef>().hatVisualRef;
			ShoesVisual = GameObject.Find("SheepDisco").GetComponent<SheepRef>().shoesVisualRef;
			CapeVisual = GameObject.Find("SheepDisco").GetComponent<SheepRef>().capeVisualRef;
			
			SetUpgrades();
			ApplyUpgrades();
		}else if(index == 2){
			hatVisual = GameObject.Find("SheepEvil").GetComponent<SheepRef>().hatVisualRef;
			ShoesVisual = GameObject.Find("SheepEvil").GetComponent<SheepRef>().shoesVisualRef;
			CapeVisual = GameObject.Find("SheepEvil").GetComponent<SheepRef>().capeVisualRef;
			SetUpgrades();
			ApplyUpgrades();
		}else{
			hatVisual = GameObject.Find("SheepRobot").GetComponent<SheepRef>().hatVisualRef;
			ShoesVisual = GameObject.Find("SheepRobot").GetComponent<SheepRef>().shoesVisualRef;
			CapeVisual = GameObject.Find("SheepRobot").GetComponent<SheepRef>().capeVisualRef;
			SetUpgrades();
			ApplyUpgrades();
			
		}
	}
	
	/// <summary>
	/// Clears the static reference so Instance does not hand out a destroyed object.
	/// </summary>
	private void OnDestroy()
	{
		instance = null;
	}
	
	public void ApplyHatModifier ()
	{
		// At level 0 or below the hat is hidden and the motor's fall values are left as they were,
		// not reset to defaults.
		if(CurrentHatUpgrade > 0)
		{
			hatVisual.active = true;
			
			if(currentHatUpgrade == 1)
			{
				// Levels 1 to 4 set both the fall cap and gravity. From level 5 on only the cap
				// changes, and gravity keeps whatever value it already has.
				characterMotor.movement.maxFallSpeed = 27;
				characterMotor.movement.gravity = 20;
			}else if(currentHatUpgrade == 2){
			
				characterMotor.movement.maxFallSpeed = 24;
				characterMotor.movement.gravity = 19.5f;
			}
			else if(currentHatUpgrade == 3)
			{
				characterMotor.movement.maxFallSpeed = 21;
				characterMotor.movement.gravity = 19;
			}else if(currentHatUpgrade == 4){
				characterMotor.movement.maxFallSpeed = 19;
				characterMotor.movement.gravity = 18.5f;
			}else if(currentHatUpgrade == 5){
				characterMotor.movement.maxFallSpeed = 17;
				
			}else if(currentHatUpgrade == 6){
				characterMotor.movement.maxFallSpeed = 15;
				
			}else if(currentHatUpgrade == 7){
				characterMotor.movement.maxFallSpeed = 14;
				
			}else if(currentHatUpgrade == 8){
				characterMotor.movement.maxFallSpeed = 13;
				
			}else if(currentHatUpgrade == 9){
				characterMotor.movement.maxFallSpeed = 12;
				
			}else if(currentHatUpgrade >= 10){
				// Any level of 10 or more uses this last entry; for example, level 15 gives a fall
				// cap of 10.
				characterMotor.movement.maxFallSpeed = 10;
			}
		}else{
			hatVisual.active = false;
		}
	}
	
	public void ApplyShoesModifier() {
      

		if(CurrentShoesUpgrade > 0)
		{
			// SetActiveRecursively switches the shoes object and all its children, whereas the hat
			// and cape toggle only their own active flag.
			ShoesVisual.SetActiveRecursively(true);
			
			if(CurrentShoesUpgrade == 1)
			{
				// Normal and base force get the same value, so each level fixes the bounce force
				// SheepController uses; level 3 gives 20 against the field default of 6.
				sheepController.bouncingNormalForce = 16;
				sheepController.bouncingBaseForce = 16;
			}else if(CurrentShoesUpgrade == 2){
				sheepController.bouncingNormalForce = 18;
				sheepController.bouncingBaseForce = 18;
			}
			else if(CurrentShoesUpgrade == 3)
			{
				sheepController.bouncingNormalForce = 20;
				sheepController.bouncingBaseForce = 20;
			}else if(CurrentShoesUpgrade == 4){
				sheepController.bouncingNormalForce = 21;
				sheepController.bouncingBaseForce = 21;
			}else if(CurrentShoesUpgrade == 5){
				sheepController.bouncingNormalForce = 21.5f;
				sheepController.bouncingBaseForce = 21.5f;
				
			}else if(CurrentShoesUpgrade == 6){
				sheepController.bouncingNormalForce = 22;
				sheepController.bouncingBaseForce = 22;
				
			}else if(CurrentShoesUpgrade == 7){
				sheepController.bouncingNormalForce = 23;
				sheepController.bouncingBaseForce = 23;
				
			}else if(CurrentShoesUpgrade == 8){
				sheepController.bouncingNormalForce = 23.5f;
				sheepController.bouncingBaseForce = 23.5f;
				
			}else if(CurrentShoesUpgrade == 9){
				sheepController.bouncingNormalForce = 24;
				sheepController.bouncingBaseForce = 24;
				
			}else if(CurrentShoesUpgrade >= 10){
				sheepController.bouncingNormalForce = 26;
				sheepController.bouncingBaseForce = 26;
			}
		}else{
			ShoesVisual.SetActiveRecursively(false);
		}
	}
	
	public void ApplyMagnetModifier() {


        // The magnet has no visual to toggle, and level 0 leaves the collider radius unchanged.
        if (CurrentMagnetUpgrade > 0)
        {
            if (CurrentMagnetUpgrade == 1)
            {
                // The radius grows from 2.1 at level 1 to 7.5 at level 10 and above.
                magnetCollider.radius = 2.1f;
            }
            else if (CurrentMagnetUpgrade == 2)
            {
                magnetCollider.radius = 3.2f;
            }
            else if (CurrentMagnetUpgrade == 3)
            {
                magnetCollider.radius = 3.8f;
            }
            else if (CurrentMagnetUpgrade == 4)
            {
                magnetCollider.radius = 4.2f;
            }
            else if (CurrentMagnetUpgrade == 5)
            {
                magnetCollider.radius = 4.8f;
            }
            else if (CurrentMagnetUpgrade == 6)
            {
                magnetCollider.radius = 5.1f;
            }
            else if (CurrentMagnetUpgrade == 7)
            {
                magnetCollider.radius = 5.6f;
            }
            else if (CurrentMagnetUpgrade == 8)
            {
                magnetCollider.radius = 6;
            }
            else if (CurrentMagnetUpgrade == 9)
            {
                magnetCollider.radius = 6.5f;
            }
            else if (CurrentMagnetUpgrade >= 10)
            {
                magnetCollider.radius = 7.5f;
            }
        }
    }
	
	public void ApplyCapeModifier()
	{
		if(CurrentCapeUpgrade > 0)
		{
			CapeVisual.active = true;
			
			if(CurrentCapeUpgrade == 1)
			{
				// Deceleration falls from 1.3 at level 1 to 1.11 at level 10 and above; at level 0
				// the cape is hidden and the drag value is left untouched.
				dragScript.deceleration = 1.3f;
			}else if(CurrentCapeUpgrade == 2){
				dragScript.deceleration = 1.28f;
			}
			else if(CurrentCapeUpgrade == 3)
			{
				dragScript.deceleration = 1.23f;
			}else if(CurrentCapeUpgrade == 4){
				dragScript.deceleration = 1.2f;
			}else if(CurrentCapeUpgrade == 5){
				dragScript.deceleration = 1.17f;
			}else if(CurrentCapeUpgrade == 6){
				dragScript.deceleration = 1.16f;
			}else if(CurrentCapeUpgrade == 7){
				dragScript.deceleration = 1.15f;
			}else if(CurrentCapeUpgrade == 8){
				dragScript.deceleration = 1.14f;
			}else if(CurrentCapeUpgrade == 9){
				dragScript.deceleration = 1.13f;
			}else if(CurrentCapeUpgrade >= 10){
				dragScript.deceleration = 1.11f;
			}
		}else{
			CapeVisual.active = false;
		}
	}
}
