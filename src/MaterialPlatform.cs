/*
 * When a Player-tagged collider enters, sends Bounce with this platform to the player's root.
 * Collapsing platforms then cross-fade to their collapse animation, disable their collider and
 * play their audio. OnEnable turns the collider back on and restores the idle animation so the
 * platform can be reused.
 */
using UnityEngine;

public class MaterialPlatform : MonoBehaviour {

	public PlatformMaterials m_Material;
	
	public bool collapsing;
	public Animation animObject;
	private bool alreadyCollapsing = false;
	
	public float increaseHeigthSpeed = 1.2f;
	public float maxHeight = 50f;
	
	
	void OnEnable()
	{
		gameObject.collider.enabled = true;
		if(animObject != null)
		{
			animObject.Play("Idle");
		}
	}
	
	public void OnTriggerEnter(Collider collider)
	{
		if(collider.transform.tag == "Player" && !alreadyCollapsing)
		{
			collider.transform.root.SendMessage("Bounce", this);
			if(collapsing)
			{
				animObject.animation.CrossFade("Collapsing");
				gameObject.collider.enabled = false;
				audio.Play();
			}
		}
	}
}
