/*
 * Places the player, runs its spawn routine to the end, then sets whether its controls respond.
 */
using UnityEngine;
using System.Collections;

public class Mg_Player : Singleton<Mg_Player>
{
    public Player player;

    public IEnumerator Spawn_R(Vector3 pos, Vector3 dir, bool controlsActive)
    {
        player.HardSetPosition(pos, dir);
        yield return StartCoroutine(player.Spawn_R(dir));
        player.controlsActive = controlsActive;
    }
}
