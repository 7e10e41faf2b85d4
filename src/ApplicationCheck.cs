using UnityEngine;

/// <summary>
/// Holds no state, and Start does nothing.
/// </summary>
public class ApplicationCheck : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
