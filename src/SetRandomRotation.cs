/*
 * On every enable, gives the object a fresh random tilt within plus or minus m_MaxXRotation and
 * m_MaxZRotation degrees. Its yaw becomes 180 degrees plus or minus m_MaxYRotation, unless fixedY
 * keeps the current local y.
 */
using UnityEngine;

public class SetRandomRotation : MonoBehaviour {

	public bool fixedY;

	private Vector3 rotation;
	
	public float m_MaxXRotation = 3f;
	public float m_MaxYRotation = 7f;
	public float m_MaxZRotation = 3f;
	
	void OnEnable()
	{
		rotation = Vector3.zero;
		rotation.x = Random.Range(-m_MaxXRotation,m_MaxXRotation);
		if(!fixedY)
		{
			rotation.y = Random.Range(-m_MaxYRotation,m_MaxYRotation) + 180.0f;
		}
		else
		{
			rotation.y = transform.localEulerAngles.y;
		}
		
		rotation.z = Random.Range(-m_MaxZRotation,m_MaxZRotation);
		
		transform.localEulerAngles = rotation;
	}
}
