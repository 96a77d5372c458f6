/*
 * Waits one frame at a time until the game server connection is up, then uploads the shared
 * statistics every five seconds for as long as the coroutine runs.
 */
using UnityEngine;
using System.Collections;
using PVPSdk;

public class GameStatisticUploader : MonoBehaviour {
    void Start() {
        StartCoroutine(uploadStatistic());
    }

    IEnumerator uploadStatistic() {
        while (!PVPGlobal.connectedToGameServer) { yield return 0; }
        WaitForSeconds wait = new WaitForSeconds(5);
        while (true) {
            GameStatistic.localStatistic.Upload();
            yield return wait;
        }
    }
}
