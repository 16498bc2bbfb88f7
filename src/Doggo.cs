using System;
using UnityEngine;

/// <summary>
/// Doggo represents the robot pet. It has several
/// features that are animated, such as the tail that
/// wags from side-side.
///
/// It has a handle that is used to open a panel into
/// its back. Inside it, there are chips that can be
/// replaced.
/// </summary>
public class Doggo : MonoBehaviour
{
    // different parts of the doggo
    private Transform _head;
    private Vector3 _headAngle;
    private Transform _ear;
    private Vector3 _earAngle;
    private Transform _frontLeg;
    private Vector3 _frontLegAngle;
    private Transform _hindLeg;
    private Vector3 _hindLegAngle;
    private Transform _tail;
    private Vector3 _tailAngle;
    
    private Transform _panel;

    // the rotation of the panel
    private float _panelAngle;

    /// <summary>
    /// Open angle is 160 degrees about the x axis; closed is 0. At 320 deg/s a full open or close
    /// takes about half a second.
    /// </summary>
    private const float PanelOpenAngle = 160f;
    private const float PanelSpeed = 320f; // deg/s

    // the state the panel should move towards (open or closed)
    private enum PanelState
    {
        Open,
        Closed
    }

    private PanelState _requiredPanelState = PanelState.Closed;

    private void Awake()
    {
        // Parts are found by fixed child paths, so renaming or moving a child in the hierarchy
        // leaves the field null and the first Update throws.
        _panel = transform.Find("body/panel");
        
        _head = transform.Find("body/head");
        // Each rest angle is captured once here; the animation adds an offset to it every frame
        // instead of accumulating, so motion never drifts.
        _headAngle = _head.eulerAngles;
        _ear = transform.Find("body/head/ear");
        _earAngle = _ear.eulerAngles;
        _frontLeg = transform.Find("body/front_leg");
        _frontLegAngle = _frontLeg.eulerAngles;
        _hindLeg = transform.Find("body/hind_leg");
        _hindLegAngle = _hindLeg.eulerAngles;
        _tail = transform.Find("body/tail");
        _tailAngle = _tail.eulerAngles;
    }
    public void OpenPanel() => _requiredPanelState = PanelState.Open;
    public void ClosePanel() => _requiredPanelState = PanelState.Closed;
    public bool IsOpen() => _requiredPanelState == PanelState.Open;

    private void Update()
    {
        if (Input.GetKey("up") == true)
            OpenPanel();
        
        if (Input.GetKey("down") == true)
            ClosePanel();
        
        UpdateMovements();
        UpdatePanel();
    }

    private void UpdateMovements()
    {
        // The sine phases use Time.fixedTime and differ per part, so the parts sway out of step.
        // The head swings ±3 degrees with a period of about 31 s.
        _head.eulerAngles = _headAngle + new Vector3(
            0,
            0,
            (float) Math.Sin(Time.fixedTime * 0.2d) * 3f
        );

        _ear.eulerAngles = _earAngle + new Vector3(
            0,
            0,
            (float) -Math.Sin(Time.fixedTime) * 1f
        );
        
        _frontLeg.eulerAngles = _frontLegAngle + new Vector3(
            0,
            0,
            (float) -Math.Sin(Time.fixedTime * 0.1d) * 3.3f
        );

        _hindLeg.eulerAngles = _hindLegAngle + new Vector3(
            0,
            0,
            (float) Math.Sin(Time.fixedTime * 0.12d) * 3f
        );
        
        // The tail is the fastest part: ±4 degrees at 3 rad/s, a period of about 2.1 s.
        _tail.eulerAngles = _tailAngle + new Vector3(
            0,
            0,
            (float) Math.Sin(Time.fixedTime * 3f) * 4f
        );
    }

    private void UpdatePanel()
    {
        float requiredAngle = _requiredPanelState == PanelState.Open
            ? PanelOpenAngle
            : 0f;
        
        // Snapping within 1 degree ends the motion on the exact target. The Min and Max below also
        // keep a large frame delta from overshooting.
        if (Math.Abs(requiredAngle - _panelAngle) < 1f)
        {
            _panelAngle = requiredAngle;
        }
        else
        {
            float delta = PanelSpeed * Time.deltaTime;
            if (requiredAngle > _panelAngle)
            {
                _panelAngle = Math.Min(requiredAngle, _panelAngle + delta);
            }
            else
            {
                _panelAngle = Math.Max(requiredAngle, _panelAngle - delta);
            }
        }

        // This replaces the whole rotation, so any y or z rotation set on the panel in the editor
        // is lost.
        _panel.eulerAngles = new Vector3(_panelAngle, 0, 0);
    }
}
