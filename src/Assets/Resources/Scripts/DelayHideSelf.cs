/*
 * The coroutine waits Delay seconds, then deactivates its GameObject; run it with StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayHideSelf : MonoBehaviour {

    public IEnumerator HideSelf(float Delay)
    {
        yield return new WaitForSeconds(Delay);
        gameObject.SetActive(false);
    }
}
