/*
 * Sends the keypad's typed code to CanvasHandler on click, clearing the display before the code is
 * judged.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterButtonScript : MonoBehaviour
{
    public Text DisplayText;
    public CanvasHandler CanvasHandler;
    public void OnClick()
    {	
        var code = DisplayText.text;
		DisplayText.text = "";
        CanvasHandler.CommitCode(code);
    }
}
