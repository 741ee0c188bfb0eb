/*
 * Lays out pooled platforms in a chain under this object, keeping at most platformCount children.
 * Every frame it reads day or night from DayNightManager and distance from GameMaster. It then
 * picks the last bundle in array order whose start distance has been reached and draws a prefab
 * index from that bundle's cumulative frequency table. The piece is placed after the previous one
 * using collider half-widths plus a random gap. currentPosition and lastObjColliderHalfSize carry
 * the chain across frames and across day/night switches. Initialise pools existing children and
 * restarts the chain at startPoint.
 */
using UnityEngine;

[System.Serializable]
public class PlateformBundle {

	/// <summary>
	/// Distance from which this bundle becomes eligible; bundles are scanned from the end of the
	/// array backward.
	/// </summary>
	public float startDistance;
    /// <summary>
    /// Range of the random extra gap added along direction between consecutive pieces.
    /// </summary>
    public float ecartMin;
    public float ecartMax;
    /// <summary>
    /// Weights indexed like dayPlatform.prefabs. Each weight is clamped to 0 to 1 before being
    /// summed.
    /// </summary>
    public float[] Dayfrequencies;
    public float[] Nightfrequencies;
}
[System.Serializable]
public class PlateformDay
{
    public GameObject[] prefabs;
}
[System.Serializable]
public class PlateformNight
{
    public GameObject[] prefabs;
}


public class ObjectGenerator : MonoBehaviour {

    public PlateformDay dayPlatform;
    public PlateformNight nightPlatform;
    public int platformCount = 10;

    /// <summary>
    /// Local position where the chain begins after Initialise.
    /// </summary>
    public Vector3 startPoint;
    /// <summary>
    /// Normalized in Start so that the random gap is measured in world units along it.
    /// </summary>
    public Vector3 direction;
    public float m_MaxXRotation;
    public float m_MaxYRotation;
    public float m_MaxZRotation;

    public PlateformBundle[] plateformBundles;
    /// <summary>
    /// Vertical jitter range applied to each piece only, not carried into the chain.
    /// </summary>
    public float yMin;
    public float yMax;

    private Vector3 currentPosition;
    private float currentdistance;
    private int currentBundleID;
    private PlateformBundle currentBundle;
    /// <summary>
    /// Half the x-size of the previous piece's collider, added before the next piece so the pieces
    /// sit edge to edge.
    /// </summary>
    private float lastObjColliderHalfSize;
    /// <summary>
    /// Sum of consecutive start-distance gaps, which equals last minus first. For example, bundles
    /// at 0, 100 and 250 give 250.
    /// </summary>
    private float totalDist;
    private GameMaster masterScript;
    private bool isDay;

    void Start()
    {
        // Initialise runs before currentBundle is read; currentBundleID is still 0 here, so at
        // least one bundle is needed.
        isDay = DayNightManager.Instance.isDay;
        Initialise();
        direction.Normalize();
        masterScript = GameMaster.Instance;
        currentBundle = plateformBundles[currentBundleID];
    }

    public void Initialise()
    {
        // GetComponentsInChildren includes this object itself, which the check below skips.
        ObjectDestroy[] objects = GetComponentsInChildren<ObjectDestroy>();
        foreach (ObjectDestroy obj in objects)
        {
            if (obj.gameObject != this.gameObject)
            {
                ObjectPool.instance.PoolObject(obj.gameObject);
            }
        }
        currentPosition = startPoint;

        // Visits Length-1 neighbouring pairs, so a single bundle adds nothing.
        for (int i = 0; i < plateformBundles.Length-1; i++)
        {
            totalDist += plateformBundles[i+1].startDistance - plateformBundles[i].startDistance;
        }
        
    }

    void Update()
    {
        isDay = DayNightManager.Instance.isDay;
        // Distance is read once per frame and shared by whichever generator method runs.
        currentdistance = masterScript.CurrentDistance;
        if(isDay)
        {
            GenerateDayPlatforms();
        }
        else
        {
            GenerateNightPlatforms();
        }
    }

    public void GenerateDayPlatforms()
    {
        // At most one platform per frame, and only while this object has fewer than platformCount
        // children.
        if (transform.childCount < platformCount)
        {
            Collider col = null;
            // Takes the first bundle, scanning backward, whose startDistance has been reached; the
            // break at the end stops after that one attempt. If no bundle is reached, nothing
            // spawns.
            for (currentBundleID = plateformBundles.Length - 1; currentBundleID >= 0; currentBundleID--)
            {
                currentBundle = plateformBundles[currentBundleID];
                if (currentdistance >= currentBundle.startDistance)
                {
                    float total = 0;

                    float[] tempArray = new float[currentBundle.Dayfrequencies.Length];

                    // Builds a running total. For example, weights 0.5, 0.3, 0.2 become 0.5, 0.8,
                    // 1.0; a weight of 1.4 counts as 1 and -0.2 as 0.
                    for (int i = 0; i < currentBundle.Dayfrequencies.Length; i++)
                    {
                        float freq = currentBundle.Dayfrequencies[i];
                        total += Mathf.Clamp01(freq);
                        tempArray[i] = total;
                    }
                    // The draw below uses total as its upper bound, so weights still act relative
                    // to one another when they exceed 1.
                    if (total > 1)
                        Debug.LogWarning("Ratio Plus grand que 100%, il y a un total de: " + total + " sur: " + transform.name);
                    // The first entry whose running total exceeds rand wins: rand 0.65 with 0.5,
                    // 0.8, 1.0 picks index 1. Zero-weight entries can never win. If rand equals
                    // total exactly, nothing spawns that frame. Frequency entries must not
                    // outnumber the prefab array.
                    float rand = Random.Range(0, total);
                    for (int i = 0; i < tempArray.Length; i++)
                    {
                        if (rand < tempArray[i])
                        {
                            // Fetched at the generator's world position; the real spot is set
                            // afterwards as a local position once the piece is parented.
                            GameObject obj = ObjectPool.instance.GetObjectForType(dayPlatform.prefabs[i].name, transform.position, true);
                            if (obj != null)
                            {
                                col = obj.collider;
                                obj.transform.parent = transform;

                                float randEcart = Random.Range(currentBundle.ecartMin, currentBundle.ecartMax);

                                if (col != null)
                                {
                                    // Advances by the previous half-width and then the new one.
                                    // For example, widths 4 then 6 move the chain 2 + 3 = 5 along
                                    // world x, whatever direction is. A piece without a collider
                                    // leaves the stored half-width unchanged.
                                    currentPosition += Vector3.right * lastObjColliderHalfSize;
                                    lastObjColliderHalfSize = col.bounds.size.x * 0.5f;
                                    currentPosition += Vector3.right * lastObjColliderHalfSize;
                                }
                                // Adds the random gap along direction, for example (1,0,0) times
                                // 3.
                                currentPosition += direction * randEcart;
                                Vector3 pos = currentPosition;
                                // Jitter goes on a copy, so later pieces are not shifted by it.
                                pos.y += Random.Range(yMin, yMax);
                                // Clears only the local y rotation, keeping x and z.
                                obj.transform.localEulerAngles = new Vector3(obj.transform.localEulerAngles.x, 0.0f, obj.transform.localEulerAngles.z);
                                // currentPosition is in the generator's local space, which is why
                                // localPosition is set here.
                                obj.transform.localPosition = pos;

                            }
                            else
                            {
                                Debug.Log("*********** OBJECT: " + dayPlatform.prefabs[i].name + " RETURNED NULL **************");
                            }
                            // Stops at the first matching entry, so one platform per call.
                            break;
                        }
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Same procedure as GenerateDayPlatforms, using Nightfrequencies and nightPlatform.prefabs. It
    /// shares currentPosition and the stored half-width, so the chain continues across a day/night
    /// switch.
    /// </summary>
    public void GenerateNightPlatforms()
    {
        if (transform.childCount < platformCount)
        {
            Collider col = null;
            for (currentBundleID = plateformBundles.Length - 1; currentBundleID >= 0; currentBundleID--)
            {
                currentBundle = plateformBundles[currentBundleID];
                if (currentdistance >= currentBundle.startDistance)
                {
                    float total = 0;

                    float[] tempArray = new float[currentBundle.Nightfrequencies.Length];

                    for (int i = 0; i < currentBundle.Nightfrequencies.Length; i++)
                    {
                        float freq = currentBundle.Nightfrequencies[i];
                        total += Mathf.Clamp01(freq);
                        tempArray[i] = total;
                    }
                    if (total > 1)
                        Debug.LogWarning("Ratio Plus grand que 100%, il y a un total de: " + total + " sur: " + transform.name);
                    float rand = Random.Range(0, total);
                    for (int i = 0; i < tempArray.Length; i++)
                    {
                        if (rand < tempArray[i])
                        {
                            GameObject obj = ObjectPool.instance.GetObjectForType(nightPlatform.prefabs[i].name, transform.position, true);
                            if (obj != null)
                            {
                                col = obj.collider;
                                obj.transform.parent = transform;

                                float randEcart = Random.Range(currentBundle.ecartMin, currentBundle.ecartMax);

                                if (col != null)
                                {
                                    currentPosition += Vector3.right * lastObjColliderHalfSize;
                                    lastObjColliderHalfSize = col.bounds.size.x * 0.5f;
                                    currentPosition += Vector3.right * lastObjColliderHalfSize;
                                }
                                currentPosition += direction * randEcart;
                                Vector3 pos = currentPosition;
                                pos.y += Random.Range(yMin, yMax);
                                obj.transform.localEulerAngles = new Vector3(obj.transform.localEulerAngles.x, 0.0f, obj.transform.localEulerAngles.z);
                                obj.transform.localPosition = pos;

                            }
                            else
                            {
                                Debug.Log("*********** OBJECT: " + nightPlatform.prefabs[i].name + " RETURNED NULL **************");
                            }
                            break;
                        }
                    }
                    break;
                }
            }
        }
    }


    public void ShuffleArray(object[] array)
    {
        if (array.Length > 1)
        {
            for (int i = array.Length - 1; i > 0; i--)
            {
                int a = (int)array[i];
                int rand = Random.Range(i + 1, 0);
                array[i] = array[rand - 1];
                array[rand - 1] = a;
            }
        }
    }
}
