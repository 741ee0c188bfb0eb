/*
 * Buys the disco, evil or robot sheep from their confirm popups: a sheep not yet bought costs its
 * price in coins, and too few coins buy nothing. A bought sheep is then the one played.
 */
using UnityEngine;

public class CharacterPanel : MonoBehaviour
{
	private static CharacterPanel instance;

	private void Awake()
	{
		instance = this;
	}

	public void DiscoBuyConfirm()
	{
		BuyCharacter(1);
	}

	public void EvilBuyConfirm()
	{
		BuyCharacter(2);
	}

	public void RobotBuyConfirm()
	{
		BuyCharacter(3);
	}

	private void BuyCharacter(int index)
	{
		CharacterSheep sheep = CharacterManager.Instance.sheeps[index];

		if (!sheep.bought && GameMaster.Instance.BasicCoins >= sheep.price) {
			GameMaster.Instance.BasicCoins -= sheep.price;
			sheep.bought = true;
		}

		if (sheep.bought) {
			CharacterManager.Instance.ChangeCharacter(index);
		}
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public static CharacterPanel Instance {
		get { return instance; }
	}
}
