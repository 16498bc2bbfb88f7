/*
 * Drives one keypad button. It shows the pressed sprite while the pointer is down and appends its
 * Character to the shared display on release, which builds the code EnterButtonScript submits.
 * Pressing records the time, and Update logs a long tap once the button is held over two seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ToolButonHandler: MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Sprite ButtonUpSprite;
    public Sprite ButtonDownSprite;
    public Text DisplayText;
	public string Character = "1";
    private bool isDown;
    private float downTime;
    private void Start()
    {
        GetComponent<Image>().sprite = ButtonUpSprite;
    }
    private void HandleClick()
    {
		DisplayText.text += Character;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        downTime = Time.realtimeSinceStartup;
        Debug.Log("OnPointerDown triggered for ToolButonHandler");
        GetComponent<Image>().sprite = ButtonDownSprite;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        Debug.Log("OnPointerUp triggered for ToolButonHandler");
        GetComponent<Image>().sprite = ButtonUpSprite;
        HandleClick();
    }
    private void Update()
    {
        if (!isDown) return;
        {
            // realtimeSinceStartup ignores time scaling. Clearing isDown makes the long-tap
            // message print only once per press, and releasing the button still appends the
            // character.
            if (Time.realtimeSinceStartup - downTime > 2)
            {
                print("Handle Long Tap");
                isDown = false;
            }
        } 
    }  
}
