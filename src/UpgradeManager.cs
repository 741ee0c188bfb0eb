/*
 * Runs the upgrade screen, where bought points are spent on four items: hat, shoes, magnet and
 * cape. Awake registers the static instance and sizes one sprite array per item from its
 * transform's child count. Start loads the saved levels from GameMaster, lights the matching level
 * sprites, computes the next point's price and pushes the levels into PlayerModifiers. Update
 * enables or disables the plus buttons every frame from coins, the point cap and the purchase
 * state. A plus button buys a point and then raises one level. The Upgrade methods clamp the
 * level, track points used, redraw the sprites, write the level back to GameMaster and reapply the
 * modifier.
 */
using UnityEngine;

public class UpgradeManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null outside that span.
	/// </summary>
	static UpgradeManager instance;
	
	Camera oCamera;
	
	public Transform mHat;
	public Transform mShoes;
	public Transform mMagnet;
	public Transform mCape;
	
	public GameObject hatUnlockBtn;
	public GameObject shoesUnlockBtn;
	public GameObject magnetUnlockBtn;
	public GameObject capeUnlockBtn;
	

	PackedSprite[] mHatPieces;
	PackedSprite[] mShoesPieces;
	PackedSprite[] mMagnetPieces;
	PackedSprite[] mCapePieces;

	/// <summary>
	/// A single loop counter shared by Start and every Upgrade method.
	/// </summary>
	int i;
	
	int currentHatUpgrade;
	int currentShoesUpgrade;
	int currentMagnetUpgrade;
	int currentCapeUpgrade;
	
	public UIButton hatPlus;
	public UIButton hatMinus;
	public UIButton shoesPlus;
	public UIButton shoesMinus;
	public UIButton capePlus;
	public UIButton capeMinus;
	public UIButton magnetPlus;
	public UIButton magnetMinus;
	
	/// <summary>
	/// totalUpgradePoint counts points bought. UpgradePointuses counts points assigned across the
	/// four items, and the Upgrade methods keep it no greater than the total.
	/// </summary>
	int totalUpgradePoint;
	int UpgradePointuses;
	
	public SpriteText txtUpgradePointuses;
	public SpriteText txtNexUpgradePoint;
	
	private UIButton btnBuyUpgrade;
	
	private int moneyNeededForNextUpgrade;
	
	public static UpgradeManager Instance{
		get { return instance; }
	}
	
	void Awake(){
		
		instance = this;
		
		oCamera = GUIManager.Instance.hudCamera;
		
		
		// Only sized here; Start fills each slot from the children named UpgradeLevel1 to
		// UpgradeLevelN.
		mHatPieces = new PackedSprite[mHat.childCount];
		mShoesPieces = new PackedSprite[mShoes.childCount];
		mMagnetPieces = new PackedSprite[mMagnet.childCount];
		mCapePieces = new PackedSprite[mCape.childCount];
	}
	
	// Use this for initialization
	void Start () {
		
		currentHatUpgrade = GameMaster.Instance.HatPoint;
		currentShoesUpgrade = GameMaster.Instance.ShoesPoint;
		currentMagnetUpgrade = GameMaster.Instance.MagnetPoint;
		currentCapeUpgrade = GameMaster.Instance.CapePoint;
		
		for(i = 1;i<=mHatPieces.Length;i++){
			// Lookup is by name, so every child must follow the UpgradeLevel numbering. Pieces at
			// or below the level play animation 1 and the rest play 0. With level 3, pieces 1 to 3
			// play 1.
			mHatPieces[i-1] = mHat.Find("UpgradeLevel" + i.ToString()).GetComponent<PackedSprite>();
			if(i > currentHatUpgrade){
				mHatPieces[i-1].PlayAnim(0);
			}else{
				mHatPieces[i-1].PlayAnim(1);
			}
		}
		
		for(i = 1;i<=mShoesPieces.Length;i++){
			mShoesPieces[i-1] = mShoes.Find("UpgradeLevel" + i.ToString()).GetComponent<PackedSprite>();
			if(i > currentShoesUpgrade){
				mShoesPieces[i-1].PlayAnim(0);
			}else{
				mShoesPieces[i-1].PlayAnim(1);
			}
		}
		
		for(i = 1;i<=mMagnetPieces.Length;i++){
			mMagnetPieces[i-1] = mMagnet.Find("UpgradeLevel" + i.ToString()).GetComponent<PackedSprite>();
			if(i > currentMagnetUpgrade){
				mMagnetPieces[i-1].PlayAnim(0);
			}else{
				mMagnetPieces[i-1].PlayAnim(1);
			}
		}

		for(i = 1;i<=mCapePieces.Length;i++){
			mCapePieces[i-1] = mCape.Find("UpgradeLevel" + i.ToString()).GetComponent<PackedSprite>();
			if(i > currentCapeUpgrade){
				mCapePieces[i-1].PlayAnim(0);
			}else{
				mCapePieces[i-1].PlayAnim(1);
			}
		}
		
		totalUpgradePoint = GameMaster.Instance.TotalUpgradePoint;
		UpdateMoneyNeeded();
		// Points used are not saved on their own; they are rebuilt as the sum of the four saved
		// levels.
		UpgradePointuses = GameMaster.Instance.CapePoint + GameMaster.Instance.MagnetPoint + GameMaster.Instance.HatPoint + GameMaster.Instance.ShoesPoint;
		
		SetTxtUpgradePoint();
		
		txtNexUpgradePoint.Text = moneyNeededForNextUpgrade + "$";
		
		// Levels must be set before each Apply call, which then uses them.
		PlayerModifiers.Instance.SetCurrentHatUpgrade(currentHatUpgrade);
		PlayerModifiers.Instance.SetCurrentShoesUpgrade(currentShoesUpgrade);
		PlayerModifiers.Instance.SetCurrentMagnetUpgrade(currentMagnetUpgrade);
		PlayerModifiers.Instance.SetCurrentCapeUpgrade(currentCapeUpgrade);
		
		PlayerModifiers.Instance.ApplyHatModifier();
		PlayerModifiers.Instance.ApplyShoesModifier();
		PlayerModifiers.Instance.ApplyMagnetModifier();
		PlayerModifiers.Instance.ApplyCapeModifier();
	}
	
	// Update is called once per frame
	void Update () {
		// In the purchased state, the total is capped by MaxTotalUpgradePoint and each item goes
		// up to 10. Otherwise the total is capped at 4, each item stops at level 1, and the item's
		// unlock button is shown.
		if(GameVersion.Instance.isPurchased){
			
			// All plus buttons are disabled when the price exceeds the coins or the cap is
			// reached. "xx" replaces the price only in the cap case.
			if(moneyNeededForNextUpgrade > GameMaster.Instance.BasicCoins || totalUpgradePoint >= GameMaster.Instance.MaxTotalUpgradePoint){					
				if(totalUpgradePoint >= GameMaster.Instance.MaxTotalUpgradePoint)	
						txtNexUpgradePoint.Text = "xx";
				hatPlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				capePlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				magnetPlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				shoesPlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}else{
				hatPlus.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				capePlus.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				magnetPlus.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				shoesPlus.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				
				// This limit of 10 matches the clamp in the Upgrade methods.
				if(currentHatUpgrade >= 10)
					hatPlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				if(currentCapeUpgrade >= 10)
					capePlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				if(currentShoesUpgrade >= 10)
					shoesPlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				if(currentMagnetUpgrade >= 10)
					magnetPlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}			
		
		}else{
			if(moneyNeededForNextUpgrade > GameMaster.Instance.BasicCoins || totalUpgradePoint >= 4){					
				if(totalUpgradePoint >= 4)	
						txtNexUpgradePoint.Text = "xx";
				hatPlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				capePlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				magnetPlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				shoesPlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}else{
				hatPlus.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				capePlus.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				magnetPlus.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				shoesPlus.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			// These checks run after the enable block, so they override the NORMAL state for items
			// already at level 1.
			if(currentHatUpgrade >= 1){
				hatPlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				hatUnlockBtn.SetActiveRecursively(true);
				}
			else
				hatUnlockBtn.SetActiveRecursively(false);
			if(currentCapeUpgrade >= 1){
				capePlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				capeUnlockBtn.SetActiveRecursively(true);
				}
			else
				capeUnlockBtn.SetActiveRecursively(false);
			if(currentShoesUpgrade >= 1){
				shoesPlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				shoesUnlockBtn.SetActiveRecursively(true);
				}
			else
				shoesUnlockBtn.SetActiveRecursively(false);
			if(currentMagnetUpgrade >= 1){
				magnetPlus.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				magnetUnlockBtn.SetActiveRecursively(true);
				}
			else
				magnetUnlockBtn.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// qte is +1 from HatPlusButton; other callers may pass negative values. Worked cases: level 10
	/// + 1 clamps back to 10 and leaves the points used alone. Level 3 with 5 points used and qte
	/// -1 becomes level 2 with 4 used. If adding pushes the points used past the total, the points
	/// used are pinned to the total and the level steps back one. GameMaster and the modifier are
	/// updated in every case.
	/// </summary>
	public void UpgradeHat(int qte){
		
		currentHatUpgrade += qte;
		if(currentHatUpgrade < 0){
			currentHatUpgrade = 0;
		}else if(currentHatUpgrade > 10){
			currentHatUpgrade = 10;
		}else{
			UpgradePointuses += qte;
			
			if(UpgradePointuses > totalUpgradePoint){
				UpgradePointuses = totalUpgradePoint;
				
				currentHatUpgrade--;
			}else{
				for(i = 0;i<mHatPieces.Length;i++){
					if(i < currentHatUpgrade){
						mHatPieces[i].PlayAnim(1);
					}else{
						mHatPieces[i].PlayAnim(0);
					}
				}
			}
			SetTxtUpgradePoint();
		}
		
		GameMaster.Instance.HatPoint = currentHatUpgrade;
		PlayerModifiers.Instance.SetCurrentHatUpgrade(currentHatUpgrade);
		PlayerModifiers.Instance.ApplyHatModifier();
	}
	
	
	/// <summary>
	/// Same clamp and points flow as UpgradeHat, applied to shoes.
	/// </summary>
	public void UpgradeShoes(int qte){
		
		currentShoesUpgrade += qte;
		if(currentShoesUpgrade < 0){
			currentShoesUpgrade = 0;
		}else if(currentShoesUpgrade > 10){
			currentShoesUpgrade = 10;
		}else{
			UpgradePointuses += qte;
			
			if(UpgradePointuses > totalUpgradePoint){
				UpgradePointuses = totalUpgradePoint;
				
				currentShoesUpgrade--;
			}else{
				for(i = 0;i<mShoesPieces.Length;i++){
					if(i < currentShoesUpgrade){
						mShoesPieces[i].PlayAnim(1);
					}else{
						mShoesPieces[i].PlayAnim(0);
					}
				}
			}
			SetTxtUpgradePoint();
		}
		
		GameMaster.Instance.ShoesPoint = currentShoesUpgrade;
		PlayerModifiers.Instance.SetCurrentShoesUpgrade(currentShoesUpgrade);
		PlayerModifiers.Instance.ApplyShoesModifier();
	}
	
	/// <summary>
	/// Same clamp and points flow as UpgradeHat, applied to magnet.
	/// </summary>
	public void UpgradeMagnet(int qte){
		
		currentMagnetUpgrade += qte;
		if(currentMagnetUpgrade < 0){
			currentMagnetUpgrade = 0;
		}else if(currentMagnetUpgrade > 10){
			currentMagnetUpgrade = 10;
		}else{
			UpgradePointuses += qte;
		
			if(UpgradePointuses > totalUpgradePoint){
				UpgradePointuses = totalUpgradePoint;
				
				currentMagnetUpgrade--;
			}else{
				for(i = 0;i<mMagnetPieces.Length;i++){
					if(i < currentMagnetUpgrade){
						mMagnetPieces[i].PlayAnim(1);
					}else{
						mMagnetPieces[i].PlayAnim(0);
					}
				}
			}
			SetTxtUpgradePoint();
		}
		
		GameMaster.Instance.MagnetPoint = currentMagnetUpgrade;
		PlayerModifiers.Instance.SetCurrentMagnetUpgrade(currentMagnetUpgrade);
		PlayerModifiers.Instance.ApplyMagnetModifier();
	}
	
	/// <summary>
	/// Same clamp and points flow as UpgradeHat, applied to cape.
	/// </summary>
	public void UpgradeCape(int qte){
		
		currentCapeUpgrade += qte;
		if(currentCapeUpgrade < 0){
			currentCapeUpgrade = 0;
		}else if(currentCapeUpgrade > 10){
			currentCapeUpgrade = 10;
		}else{
			UpgradePointuses += qte;
			
			if(UpgradePointuses > totalUpgradePoint){
				
				UpgradePointuses = totalUpgradePoint;
				
				currentCapeUpgrade--;
			}else{
				for(i = 0;i<mCapePieces.Length;i++){
					if(i < currentCapeUpgrade){
						mCapePieces[i].PlayAnim(1);
					}else{
						mCapePieces[i].PlayAnim(0);
					}
				}
			}
			SetTxtUpgradePoint();
		}
		
		GameMaster.Instance.CapePoint = currentCapeUpgrade;
		PlayerModifiers.Instance.SetCurrentCapeUpgrade(currentCapeUpgrade);
		PlayerModifiers.Instance.ApplyCapeModifier();
	}
	
	/// <summary>
	/// Charges the current price, adds one point and reprices for the new total. The coin check is
	/// done only through Update's button states.
	/// </summary>
	public void BuyPoint(){
		
			GameMaster.Instance.BasicCoins -= moneyNeededForNextUpgrade;
			GameMaster.Instance.TotalUpgradePoint++;
			totalUpgradePoint = GameMaster.Instance.TotalUpgradePoint;			
			
			// Hides the upgrade tutorial object once a point is bought.
			if(GameMaster.Instance.tutoUpgrade.active)
				GameMaster.Instance.tutoUpgrade.SetActiveRecursively(false);
			
			UpdateMoneyNeeded();
			SetTxtUpgradePoint();
	}
	
	/// <summary>
	/// The order matters: BuyPoint raises totalUpgradePoint first, so the points-used check in
	/// UpgradeHat(1) passes.
	/// </summary>
	public void HatPlusButton(){
		BuyPoint();
		UpgradeHat(1);
	}
	
	public void CapePlusButton(){
		BuyPoint();
		UpgradeCape(1);
	}
	
	public void ShoesPlusButton(){
		BuyPoint();
		UpgradeShoes(1);
	}
	
	public void MagnetPlusButton(){
		BuyPoint();
		UpgradeMagnet(1);
	}
	
	/// <summary>
	/// Price = round(basePrice * priceModifier^total). With basePrice 100, modifier 1.5 and total
	/// 2, that gives 225. At total 0 the base price is truncated to an int instead.
	/// </summary>
	private void UpdateMoneyNeeded(){

		if(totalUpgradePoint > 0)
			moneyNeededForNextUpgrade = (int)Mathf.Round(GameMaster.Instance.basePrice * Mathf.Pow(GameMaster.Instance.priceModifier,totalUpgradePoint));
		else
			moneyNeededForNextUpgrade = (int)GameMaster.Instance.basePrice;	
			
		// Kept in GameMaster as well, so other code can read the price.
		GameMaster.Instance.MoneyNeededForNextPts = moneyNeededForNextUpgrade;
	}
	
	/// <summary>
	/// Refreshes both labels after any change to the points used or the price.
	/// </summary>
	private void SetTxtUpgradePoint(){
		txtUpgradePointuses.Text = UpgradePointuses.ToString();
		txtNexUpgradePoint.Text = moneyNeededForNextUpgrade + "$";
	}
	
	/// <summary>
	/// Clears the static reference so Instance does not point at a destroyed object.
	/// </summary>
	void OnDestroy() {
		instance = null;
	}
}
