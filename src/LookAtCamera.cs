/*
 * Each frame aligns this object's forward and up with the main camera's, so it faces the view
 * plane.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {

    Transform mytransform;

	void Awake () {
        mytransform = transform;
	}

    void Update()
    {
        mytransform.LookAt(mytransform.position + Camera.main.transform.rotation * Vector3.forward, Camera.main.transform.rotation * Vector3.up);   
    }
}
