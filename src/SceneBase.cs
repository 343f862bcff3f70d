/*
 * Base scene state: Run plays EnterState_R and then DoState_R, waiting for each to finish, and
 * Exit logs and then waits for ExitState_R. Subclasses override the three virtual steps; each
 * default just waits one frame.
 */
using UnityEngine;
using System.Collections;

public class SceneBase : MonoBehaviour
{
    protected void Awake()
    {

    }

    protected virtual IEnumerator EnterState_R()
    {
        yield return null;
    }

    protected virtual IEnumerator DoState_R()
    {
        yield return null;
    }

    protected virtual IEnumerator ExitState_R()
    {
        yield return null;
    }

    public IEnumerator Run()
    {
        // Each step is started on this component, so disabling or destroying it stops the
        // sequence.
        yield return StartCoroutine(EnterState_R());
        yield return StartCoroutine(DoState_R());
    }

    public IEnumerator Exit()
    {
        Debug.Log("SceneBase Exit");
        yield return StartCoroutine(ExitState_R());
    }
}
