/*
 * Each time it is enabled, shows GameMaster's count of survived apocalypses in its SpriteText.
 */
using UnityEngine;

public class ApocalypseStat : MonoBehaviour {

    SpriteText spriteText;

	void OnEnable () {
        spriteText = transform.GetComponent<SpriteText>();
        spriteText.Text = GameMaster.Instance.NbApocSurvived.ToString();
	}
}
