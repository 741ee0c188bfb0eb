using UnityEngine;

/// <summary>
/// A set of reference in the sheep to fetch from different parts of the code
/// </summary>
public class SheepRef : MonoBehaviour
{
    public GameObject hatVisualRef, capeVisualRef, shoesVisualRef, jetVisualRef;
    public GameObject[] jetFx;
}
