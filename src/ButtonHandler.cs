/*
 * Starts a new game through CanvasHandler on click, logging the Component string set on this
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonHandler : MonoBehaviour
{
    public Text GameStatusText;
    public CanvasHandler CanvasHandler;

    public string Component = "";

    public void OnClick()
    {
        Debug.Log("click triggered for " + Component);
        CanvasHandler.NewGame();

    }
}
