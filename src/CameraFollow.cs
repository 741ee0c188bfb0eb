/*
 * Moves the camera in two phases. First it holds at a start pose until a short timer runs out,
 * then travels toward a follow position offset from the target. After that it tracks the target's
 * x, pulling back and up as the target rises above a threshold. Reset caches the transform and the
 * zoom ratios, and FixedUpdate relies on them. SetNextPosition computes a goal each physics step
 * and eases toward it with Lerp.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

    public GameObject mTarget;
    public float m_Smoothing = 2.0f;
    public float m_HeightStartZoom = 14.0f;
    /// <summary>
    /// Seconds spent holding at the start pose; Reset overwrites whatever is set in the inspector
    /// with 0.1.
    /// </summary>
    public float m_TimerBackStartCam = 2.0f;
    public Vector3 m_CameraPositionStart = Vector3.zero;
    public Vector3 m_CameraPositionMax = Vector3.zero;
    /// <summary>
    /// Follow offset: x is added to the target's x, while y and z are the resting height and depth
    /// before any zoom.
    /// </summary>
    public Vector3 m_CameraPosition = Vector3.zero;
    public float m_SpeedZoomCamStart;


    Transform mCachedTR;
    Vector3 m_LerpPostion = Vector3.zero;
    Vector3 m_NextPostion = Vector3.zero;
    State mCurState;

    /// <summary>
    /// Distance from the target to its projection on the m_CameraPosition.y plane, which works out
    /// to |target.y - m_CameraPosition.y|.
    /// </summary>
    float m_TargetHeight;
    float mRatioZoom, mRatioZ;

    /// <summary>
    /// Last y computed while z was still inside the max-zoom limit; it is reused as the height once
    /// z is clamped.
    /// </summary>
    float m_HeightAtMaxZoom;

    void Awake()
    {
        Reset();
    }

    public void Reset()
    {
        if (mTarget != null )
        {
            mCachedTR = transform;
            mCachedTR.position = m_CameraPositionStart;
            m_LerpPostion = m_CameraPositionStart;
            mCachedTR.rotation = Quaternion.identity;
            m_TargetHeight = Vector3.Distance(new Vector3(mTarget.transform.position.x, m_CameraPosition.y, mTarget.transform.position.z), mTarget.transform.position);
            // Change in y per unit of |z| between the start and max poses. For example, start
            // (0,5,-10) and max (0,15,-30) give (15-5)/(30-10) = 0.5.
            mRatioZoom = (m_CameraPositionMax.y - m_CameraPositionStart.y) / (Mathf.Abs(m_CameraPositionMax.z) - Mathf.Abs(m_CameraPositionStart.z));
            // Change in |z| per unit of y between the follow offset and the max pose. For example,
            // offset (0,5,-15) and max (0,15,-30) give (30-15)/(15-5) = 1.5.
            mRatioZ = (Mathf.Abs(m_CameraPositionMax.z) - Mathf.Abs(m_CameraPosition.z)) / (Mathf.Abs(m_CameraPositionMax.y) - Mathf.Abs(m_CameraPosition.y));
            m_TimerBackStartCam = 0.1f;
            mCurState = State.START;
        }
    }

    void OnDestroy()
    {
        mCachedTR = null;
        mTarget = null;
        m_LerpPostion = Vector3.zero;
        m_NextPostion = Vector3.zero;
        m_CameraPosition = Vector3.zero;
        m_CameraPositionMax = Vector3.zero;
    }

    void FixedUpdate()
    {
        switch (mCurState)
        {
            case State.START:
                if (mTarget != null)
                {
                    // After the timer, each fixed step moves toward the follow position until
                    // BackCameraOnNormalPos reports arrival and switches to INPROGRESS.
                    if (m_TimerBackStartCam <= 0)
                    {
                        mCurState = BackCameraOnNormalPos();
                    }
                    else
                    {
                        // Keeps the camera pinned to the start pose while the timer counts down.
                        mCachedTR.position = m_CameraPositionStart;
                        m_TimerBackStartCam -= Time.deltaTime;
                    }
                }
                break;
            case State.INPROGRESS:
                if (mTarget != null)
                {
                    SetNextPosition();
                    mCachedTR.position = m_LerpPostion;
                }
                break;
            default:
                break;
        }
    }

    void SetNextPosition()
    {
        // Starts from the current camera position, so axes not set below keep their present value.
        m_NextPostion = mCachedTR.position;
        m_NextPostion.x = mTarget.transform.position.x;
        m_TargetHeight = Vector3.Distance(new Vector3(mTarget.transform.position.x, m_CameraPosition.y, mTarget.transform.position.z), mTarget.transform.position);
        // Zoom applies only when the target is above the follow height by more than
        // m_HeightStartZoom. For example, with offset y 5, threshold 14, target y 24, mRatioZ 1.5
        // and mRatioZoom 0.5, the excess is 5, so z becomes offset.z - 7.5 and y becomes 5 + 3.75.
        if (m_TargetHeight > m_HeightStartZoom)
        {
            if (mTarget.transform.position.y > m_CameraPosition.y)
            {
                m_NextPostion.z = m_CameraPosition.z - (m_TargetHeight - m_HeightStartZoom) * mRatioZ;
                m_NextPostion.y = m_CameraPosition.y + (m_TargetHeight - m_HeightStartZoom) * mRatioZ * mRatioZoom;
            }
        }
        // Pulling back makes z more negative, so z below max.z is past the limit. It is clamped
        // there, and y is held at the last height reached before the clamp.
        if (m_NextPostion.z < m_CameraPositionMax.z)
        {
            m_NextPostion.z = m_CameraPositionMax.z;
            m_NextPostion.y = m_HeightAtMaxZoom;
        }
        else
        {
            m_HeightAtMaxZoom = m_NextPostion.y;
        }
        // Each step covers a fraction m_Smoothing*deltaTime of the remaining gap, for example
        // 2*0.02 = 4%. The x offset is added here rather than in m_NextPostion.
        m_LerpPostion.x = Mathf.Lerp(transform.position.x, m_NextPostion.x+m_CameraPosition.x, m_Smoothing * Time.deltaTime);
        m_LerpPostion.y = Mathf.Lerp(transform.position.y, m_NextPostion.y, m_Smoothing * Time.deltaTime);
        m_LerpPostion.z = Mathf.Lerp(transform.position.z, m_NextPostion.z, m_Smoothing * Time.deltaTime);
    }

    State BackCameraOnNormalPos()
    {
        State result = State.START;
        // Destination: follow offset applied to the target's x, with fixed y and z.
        Vector3 lastPos = new Vector3(m_CameraPosition.x + mTarget.transform.position.x, m_CameraPosition.y, m_CameraPosition.z);
        Vector3 direction = (lastPos - m_CameraPositionStart).normalized;
        // Translate works in local space; with the identity rotation set in Reset, local and world
        // axes coincide.
        mCachedTR.Translate(direction * Time.deltaTime * m_SpeedZoomCamStart);
        // Arrival is judged on x only, snapping once x passes the destination, so the destination
        // must lie on the +x side of the start pose.
        if (mCachedTR.position.x > lastPos.x)
        {
            mCachedTR.position = lastPos;
            result = State.INPROGRESS;
        }
        return result;
    }
    private enum State
    {
        START,
        INPROGRESS,
    }

}
