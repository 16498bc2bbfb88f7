/*
 * Lets the mouse drag chip objects and drop them into sockets, then judges each drop. While the
 * button is held, Update calls Drag, which either starts a drag or moves the held chip. On the
 * first frame after release, OnRelease checks every empty socket the chip touches and places it
 * there. _socketed records which chip name sits in each socket, with null meaning empty, and
 * picking a chip up frees its slot. Each placement ends the round and calls CanvasHandler.NewGame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DragAndDrop : MonoBehaviour
{
    /// <summary>
    /// Slot i-1 holds the name of the chip in Socket{i}. It starts with the three original chips
    /// already seated.
    /// </summary>
    private readonly string[] _socketed =
    {
        "Chip1",
        "Chip2",
        "Chip3"
    };

    private bool _dragging;

    private GameObject _draggedObject;
    public Text StatusText;
    public CanvasHandler CanvasHandler;
    private Vector2 _touchOffset;

    /// <summary>
    /// Joins every digit in the name, so "Chip2b" gives 2. A name with no digits makes int.Parse
    /// throw a FormatException.
    /// </summary>
    private int _getNumber(string name)
    {
        return int.Parse(new string(name.Where(char.IsDigit).ToArray()));
    }
    private GameObject _getSocket(int num)
    {
        // Looks up sockets by scene name, so 3 finds "Socket3".
        return GameObject.Find($"Socket{num}");
    }

    private void PlaceChipInSocket(int i, GameObject socket)
    {
        _socketed[i - 1] = _draggedObject.name;
        _draggedObject.transform.position = socket.transform.position;

        // Winning needs both conditions. For socket 2, the faulty chip must be CHIP2 and the
        // dropped object must be named "Chip2b".
        bool socketCorrect = CanvasHandler.GetFaultyChipNumber() == i;
        bool chipCorrect = _draggedObject.name == $"Chip{i}b";
            
        if (socketCorrect && chipCorrect)
        {
            StatusText.text = "You fixed the pet!";
        }
        else
        {
            StatusText.text = "You lose!";
        }
        CanvasHandler.NewGame();
    }
    private void Update()
    {
        // GetMouseButton stays true on every frame the button is held, so the held chip follows
        // the cursor. The return keeps the release branch from running.
        if (Input.GetMouseButton(0))
        {
            Drag();
            return;
        }

        // _dragging is still set on the first frame after release, so OnRelease runs once for each
        // drag.
        if (_dragging)
        {
            OnRelease();
        }
    }

    private void OnRelease()
    {
        // Sockets are numbered from 1 while _socketed is indexed from 0, and occupied sockets are
        // skipped.
        for (int i = 1; i <= _socketed.Length; i++)
        {
            if (_socketed[i - 1] != null)
            {
                continue;
            }

            var socket = _getSocket(i);
            bool overlap = Physics2D.IsTouching(
                socket.GetComponent<BoxCollider2D>(),
                _draggedObject.GetComponent<BoxCollider2D>()
            );
            if(overlap)
            {
                PlaceChipInSocket(i, socket);
            }
        }

        _dragging = false;
        // Undoes the 1.2 enlargement applied in BeginDragging.
        _draggedObject.transform.localScale = new Vector3(1f, 1f, 1f);
    }
    private void Drag()
    {
        // The screen position converted into the world coordinates
        var worldPos = (Vector2) Camera.main.ScreenToWorldPoint(
            Input.mousePosition
        );

        // If we're currently dragging the chip, just set its position
        // and return
        if (_dragging)
        {
            // Adding the stored offset keeps the point that was grabbed under the cursor instead
            // of snapping the chip's center to it.
            _draggedObject.transform.position = worldPos + _touchOffset;
            return;
        }

        BeginDragging(worldPos);
    }

    private void BeginDragging(Vector2 pos)
    {
        var hits = Physics2D.RaycastAll(pos, Vector2.zero, 0.5f);
        if (hits.Length == 0)
        {
            return;
        }
        
        // Only objects whose names start with "Chip" can be dragged. When none is hit, the default
        // RaycastHit2D has a null transform, which the next check rejects.
        var topHit = hits.FirstOrDefault(
            t => t.transform.gameObject.name.StartsWith("Chip")
        );
        if (topHit.transform == null)
        {
            return;
        }

        _dragging = true;
        _draggedObject = topHit.transform.gameObject;
        // For example, a chip at (2, 1) clicked at (2.5, 1) stores the offset (-0.5, 0).
        _touchOffset = (Vector2) topHit.transform.position - pos;
        _draggedObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

        // Frees the socket this chip occupied so a chip can later be dropped there again.
        for (var i = 0; i < _socketed.Length; i++)
        {
            if (_draggedObject != null && _draggedObject.name == _socketed[i])
            {
                _socketed[i] = null;
            }
        }
    }
}
