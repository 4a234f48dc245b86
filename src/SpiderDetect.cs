using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component holds no state.
/// </summary>
public class SpiderDetect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
