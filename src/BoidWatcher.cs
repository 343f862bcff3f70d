/*
 * Checks each frame, after all Updates, whether a boidController transform is assigned.
 */
using UnityEngine;

public class BoidWatcher : MonoBehaviour {

  public Transform boidController;

  void LateUpdate() {
    if ( boidController ) {
      
    }
  }
}
