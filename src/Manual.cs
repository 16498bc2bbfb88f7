using UnityEngine;
using UnityEngine.UI;

public class Manual : MonoBehaviour
{
    private Text _text;
    private AudioSource _audio;
    
    // strings that store all the codes
    private string _ledCodes = "";
    /// <summary>
    /// Entries are appended as "code - value" lines, and ClearCodes empties them. The shown text
    /// changes only when UpdateText is called.
    /// </summary>
    private string _errorCodes = "";
    
    // the two states of the manual,
    // plus the transitioning ones
    private enum State
    {
        Show,
        Hide,
        ToShow,
        ToHide
    }

    /// <summary>
    /// Show and Hide are at rest; ToShow and ToHide interpolate over TransitionTime, using
    /// _transitionStartTime as the start.
    /// </summary>
    private State _state = State.Hide;

    // the time at which a transition starts
    // it's used to linearly interpolate the
    // manual between its shown and hidden places
    private const float TransitionTime = 0.5f; // in seconds
    private float _transitionStartTime;

    // the interpolable properties. Note
    // that merely the position & angle of
    // the object is animated, which gives
    // it the feel that it is animated
    private Vector3 ShowPosition = new Vector3(544, 267, 0);
    private Vector3 ShowAngles = new Vector3(0, 0, 7);
    private Vector3 HidePosition = new Vector3(1923, 386, 0);
    private Vector3 HideAngles = new Vector3(0, 0, -10);

    private void Awake()
    {
        _text = transform.Find("Canvas/Text").gameObject
            .GetComponent<Text>();
        _audio = GetComponent<AudioSource>();
    }

    private void Start()
    {
        // These entries duplicate the tables in CanvasHandler. Both must be edited together or the
        // manual will point to the wrong answers.
        AddLedCode("Blue", "4234");
        AddLedCode("Red", "1313");
        AddLedCode("Yellow", "2314");
        AddLedCode("Green", "2434");
        
        AddErrorCode("F22", "IO");
        AddErrorCode("F11", "Memory");
        AddErrorCode("F23", "IO");
        AddErrorCode("E07", "CPU");

        UpdateText();
    }

    public void ClearCodes()
    {
        _ledCodes = "";
        _errorCodes = "";
    }
    
    public void AddLedCode(string color, string code)
    {
        _ledCodes += $"{color} - {code}\n";
    }
    
    public void AddErrorCode(string code, string chip)
    {
        _errorCodes += $"{code} - {chip}\n";
    }

    public void UpdateText()
    {
        _text.text = 
            "A malfunctioning CyberPet will need to undergo chip "
            + "replacement. In order to find out which chip is "
            + "faulty you need to use the CyberPet Interfacting Tool "
            + "(CIT). First open up the pet with code 123 on the CIT "
            + "and locate the LED. The color of the LED will indicate "
            + "which instruction you need to send - using the CIT - in "
            + "order to retrieve the error code:\n\n"
            + _ledCodes +
            "\nOnce you have the error code, use the following "
            + "lookup table to determine which chip requires replacement:"
            + "\n\n"
            + _errorCodes;
    }
    
    /// <summary>
    /// If called during a transition, Show reverses it from its current spot without jumping. Each
    /// accepted call plays the sound.
    /// </summary>
    public void Show()
    {
        if (_state == State.Show || _state == State.ToShow)
            return;

        // special case: Hidden
        if (_state == State.Hide)
        {
            _transitionStartTime = Time.time;
        }

        // if it was in ToHide, compute the transitionTime
        // such that:
        //    currentTime - transitionTime = animationTime - elapsedAnimationTime
        if (_state == State.ToHide)
        {
            var elapsed = Time.time - _transitionStartTime;
            // The new start is shifted so the remaining progress mirrors the elapsed time.
            // Example: 0.2 s into a 0.5 s hide, the start becomes now − 0.3 s, so the reverse
            // begins at prog 0.6, which is the same spot.
            _transitionStartTime = Time.time - (TransitionTime - elapsed);
        }

        _state = State.ToShow;
        _audio.Play();
    }

    public void Hide()
    {
        if (_state == State.Hide || _state == State.ToHide)
            return;

        // special case: manual is shown
        if (_state == State.Show)
        {
            _transitionStartTime = Time.time;
        }

        // if it was in ToShow, compute the transitionTime
        // such that:
        //    currentTime - transitionTime = animationTime - elapsedAnimationTime
        if (_state == State.ToShow)
        {
            var elapsed = Time.time - _transitionStartTime;
            _transitionStartTime = Time.time - (TransitionTime - elapsed);
        }
        
        _state = State.ToHide;
        _audio.Play();
    }

    public void Toggle()
    {
        if (_state == State.Hide || _state == State.ToHide)
        {
            Show();
            return;
        }

        Hide();
    }
    
    private void Update()
    {
        // Holding the key calls Show every frame; the state guard makes repeat calls do nothing.
        if (Input.GetKey("left") == true)
            Show();
        
        if (Input.GetKey("right") == true)
            Hide();

        if (_state == State.Show || _state == State.Hide)
            return; // nothing to do

        // Time.time advances every frame, so the manual moves smoothly, and it matches the start
        // time stored by Show and Hide.
        var t = Time.time - _transitionStartTime;

        // animationEnded
        if (t >= TransitionTime)
        {
            // When the time runs out, the end pose is set exactly, so it does not depend on frame
            // timing.
            if (_state == State.ToShow)
            {
                _state = State.Show;
                transform.position = ShowPosition;
                transform.eulerAngles = ShowAngles;
                return;
            }

            _state = State.Hide;
            transform.position = HidePosition;
            transform.eulerAngles = HideAngles;
            return;
        }

        float prog = t / TransitionTime;

        // the from/to vectors are set depending on the direction
        var fromPos = _state == State.ToShow ? HidePosition : ShowPosition;
        var fromAngle = _state == State.ToShow ? HideAngles : ShowAngles;
        var toPos = _state == State.ToShow ? ShowPosition : HidePosition;
        var toAngle = _state == State.ToShow ? ShowAngles : HideAngles;

        transform.position = fromPos + (toPos - fromPos) * prog;
        // Euler angles are lerped linearly, which is fine for these small z angles: 7 degrees to
        // −10 degrees.
        transform.eulerAngles = fromAngle + (toAngle - fromAngle) * prog;
    }
}
