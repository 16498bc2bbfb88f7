public class ManualButtonScript : UnityEngine.MonoBehaviour
{
    public Manual Manual;

    /// <summary>
    /// Called when the manual button is clicked.
    /// </summary>
    /// Shows or hides the manual.
    
    public void OpenManual()
    {
        Manual.Toggle();
    }
}
