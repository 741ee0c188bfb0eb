/*
 * Each frame copies m_target's world x onto this object, leaving its own y and z unchanged.
 */
using UnityEngine;

public class XTranslate : MonoBehaviour {

    public GameObject m_target;
    Vector3 myPos;
    Transform mytransform;

    void Awake()
    {
        mytransform = transform;
    }

    void Update()
    {
        myPos = mytransform.position;
        myPos.x = m_target.transform.position.x;

        mytransform.position = myPos;
    }
}
