/*
 * Hold one or two callback delegates in public fields so that they can be passed around as
 * ordinary objects. CallbackSuccessFail pairs a success handler taking T with a failure handler
 * taking U.
 */
using UnityEngine;

public class CallbackFake
{

    public Callback m_Callback;
    public CallbackFake(Callback i_Callback) { m_Callback = i_Callback; }
}

public class CallbackFake<T>
{
    public Callback<T> m_Callback;
    public CallbackFake(Callback<T> i_Callback) { m_Callback = i_Callback; }
}

public class CallbackSuccessFail<T, U>
{
    public Callback<T> m_CallbackSuccess;
    public Callback<U> m_CallbackFail;

    public CallbackSuccessFail(Callback<T> i_Success, Callback<U> i_Fail)
    {
        m_CallbackSuccess = i_Success;
        m_CallbackFail = i_Fail;
    }
}
