/// <summary>
/// Quits the application when ExitGame is invoked, such as by a button.
/// </summary>
public class ExitGameButton : UnityEngine.MonoBehaviour
{
    public void ExitGame()
    {
        UnityEngine.Application.Quit();
    }
}
