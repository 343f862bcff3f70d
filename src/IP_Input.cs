/*
 * Base class for input sources that publish events: subclasses override InputUpdate and raise
 * events through the protected On methods. Enable starts a coroutine that calls InputUpdate once
 * per frame until Disable clears isEnabled. Focus and Unfocus gate every event except AnyKey, and
 * focus starts false, so only AnyKey reaches subscribers until Focus is called.
 */
using UnityEngine;
using System.Collections;

public class IP_Input : MonoBehaviour {
    protected bool isEnabled;
    protected bool focus;
    /// <summary>
    /// An action has been generated.
    /// </summary>
    public event System.EventHandler AnyKey;
    public event System.Action<bool> EscapeButton;
    public event System.Action<bool> Action1;
    public event System.Action<float> SailValue;
    public event System.Action<Vector2> DirectionValue;

    protected void OnAnyKey()
    {
        // Fires whether or not the source has focus, passing null as the event arguments.
        if (AnyKey != null) AnyKey(this, null);
    }

    protected void OnEscapeButton(bool b)
    {
        if (!focus) return;
        if (EscapeButton != null) EscapeButton(b);
    }

    protected void OnAction1(bool b)
    {
        if (!focus) return;
        if (Action1 != null) Action1(b);
    }

    protected void OnSailValue(float v)
    {
        if (!focus) return;
        if (SailValue != null) SailValue(v);
    }

    protected void OnDirectionValue(Vector2 v)
    {
        if (!focus) return;
        if (DirectionValue != null) DirectionValue(v);
    }

    public void Focus()
    {
        focus = true;
    }

    public void Unfocus()
    {
        focus = false;
    }

    public void Enable()
    {
        // Each call starts another loop, and all loops share isEnabled, so calling Enable twice
        // runs InputUpdate twice per frame.
        StartCoroutine(KeyListener_R());
    }

    public void Disable()
    {
        // The loop ends at its next check, after the current frame's yield.
        isEnabled = false;
    }

    protected IEnumerator KeyListener_R()
    {
        isEnabled = true;
        while (isEnabled)
        {
            InputUpdate();
            yield return null;
        }
    }

    protected virtual void InputUpdate()
    {
    }
}
