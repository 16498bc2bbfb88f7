using UnityEngine;

/// <summary>
/// Has no behaviour yet; the tool's buttons are handled by ToolButonHandler.
/// </summary>
public class ToolScript : MonoBehaviour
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
