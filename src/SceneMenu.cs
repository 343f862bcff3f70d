using UnityEngine;

/// <summary>
/// A component whose Start and Update are both empty, so attaching it changes nothing.
/// </summary>
public class SceneMenu : MonoBehaviour {

	void Start () {
        
	}
	
	void Update () {
        
	}
}
