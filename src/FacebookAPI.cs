/*
 * Keeps one persistent instance across scenes, initialises the Facebook Android plugin and opens a
 * share dialog. The caption is a fixed blurb in level 2 and the player's best distance elsewhere.
 * Without a valid session, PostScoreUpMessage opens the login dialog and sets bHaveToPost. Update
 * then retries the post every frame until the session is valid or 100000 tries have passed.
 * m_MessagePosted records that a dialog was shown.
 */
using UnityEngine;

public class FacebookAPI : MonoBehaviour
{
	public GameObject errorPopup;

    static readonly string s_FacebookGameId = "YOUR_FACEBOOK_APP_ID";
	private static FacebookAPI mInstance;

    private string m_FacebookId = string.Empty;
    private string m_FacebookName = string.Empty;
    private string m_FacebookEmail = string.Empty;

	public bool m_MessagePosted = false;

	private bool bHaveToPost = false;

	private int mSaveScore;
	
	private Callback m_CallbackWhenDone;

	readonly string m_ImageLink = "http://www.game-site.example/DoNotDelete/Icon.jpg";
	readonly string m_Link = "http://www.game-site.example";
	readonly string m_LinkName = "Holy Sheep";
	readonly string m_Caption = "Holy Sheep is an interesting twist on the platformer genre. Instead of jumping, you actually scroll the world under your character's feet as he jumps for you! How crazy is that!";
	readonly string m_Caption2 = "Hey! try to beat me in the race to god's awesome party! I'm currently at ";
	int m_Tries;

    public static FacebookAPI Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);

        // The first instance keeps the static reference; later ones log an error and remove themselves.
        if (mInstance == null)
        {
            mInstance = this;
        }
        else
        {
            Debug.LogError("More than one instance of a singleton created.");
            Destroy(this);
        }
    }

	void OnDestroy()
	{
		if (mInstance == this)
			mInstance = null;
	}

	void Update()
	{
		if(bHaveToPost)
		{
			// Each frame counts as one try. Once the limit is reached, the pending post is dropped
			// and the counter is reset.
			if(m_Tries <100000)
			{
				PostScoreUpMessageONLOG();
				m_Tries++;
			}
			else
			{
				bHaveToPost = false;
				m_Tries = 0;
			}
		}
	}

    void Start()
    {
        FacebookAndroid.init(s_FacebookGameId);
    }

    /// <summary>
    /// Subscriptions are paired with OnDisable, so the handlers fire only while this component is
    /// enabled.
    /// </summary>
    protected void OnEnable()
    {
        FacebookAndroidManager.authDidSucceedEvent += authDidSucceedEvent;
        FacebookAndroidManager.dialogDidSucceedEvent += dialogDidSucceedEvent;
    }

    protected void OnDisable()
    {
        FacebookAndroidManager.authDidSucceedEvent -= authDidSucceedEvent;
        FacebookAndroidManager.dialogDidSucceedEvent -= dialogDidSucceedEvent;
    }

    #region FacebookAndroid.cs wrapper

	public void PostScoreUpMessage()
	{
		if(FacebookAndroid.isSessionValid())
		{
			string tempCap = string.Empty;
			
			// Outside level 2, a best distance of 250 gives the caption "...I'm currently at 250
			// meters!".
			if(Application.loadedLevel==2)
				tempCap = m_Caption;
			else
				tempCap = m_Caption2+GameMaster.Instance.BestDistance.ToString()+" meters!";
			
			FacebookAndroid.showPostMessageDialogWithOptions( m_Link, m_LinkName, m_ImageLink, tempCap);
			m_MessagePosted = true;
			bHaveToPost = false;
		}
		else
		{
			FacebookAndroid.showLoginDialog();
			// Nothing is posted here; the flag lets Update complete the post once the login
			// succeeds.
			bHaveToPost = true;
		}
	}

	public void PostScoreUpMessageONLOG()
	{
		if(FacebookAndroid.isSessionValid())
		{
			string tempCap = string.Empty;

			if(Application.loadedLevel==2)
				tempCap = m_Caption;
			else
				tempCap = m_Caption2+GameMaster.Instance.BestDistance.ToString()+" meters!";

			FacebookAndroid.showPostMessageDialogWithOptions( m_Link, m_LinkName, m_ImageLink, tempCap);
			bHaveToPost = false;
			m_MessagePosted = true;
			// The try count is reset, so a later login wait starts again from zero.
			m_Tries = 0;
		}
	}

    private void authDidSucceedEvent()
    {
        Debug.Log("Successfully logged in to Facebook");
    }

    private void dialogDidSucceedEvent(string dialog)
    {
        Debug.Log("Successfully posted a dialog");
    }
    #endregion

    #region private
	void FacebookPostFailed()
	{
	}
    #endregion
}
