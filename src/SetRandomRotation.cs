using UnityEngine;

public class SetRandomRotation : MonoBehaviour {

	public bool fixedY;

	private Quaternion rotation;
	
	public float m_MaxXRotation = 3f;
	public float m_MaxYRotation = 7f;
	public float m_MaxZRotation = 3f;
	
	void OnEnable()
	{
		rotation = Quaternion.identity;
		rotation.x = Random.Range(-m_MaxXRotation,m_MaxXRotation);
		if(!fixedY)
		{
			rotation.y = Random.Range(-m_MaxYRotation,m_MaxYRotation) + 180.0f;
		}
		else
		{
			rotation.y = transform.localRotation.y;
		}
		
		rotation.z = Random.Range(-m_MaxZRotation,m_MaxZRotation);
		
		transform.localRotation = rotation;
	}
}
