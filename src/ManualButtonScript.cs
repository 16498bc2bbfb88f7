public class ManualButtonScript : UnityEngine.MonoBehaviour
{
    public Manual Manual;

    /// <summary>
    /// Called when the manual button is clicked. Shows or hides the manual.
    /// </summary>
    public void OpenManual()
    {
        Manual.Toggle();
    }
}
