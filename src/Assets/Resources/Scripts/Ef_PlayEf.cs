/*
 * PlayEffect instantiates every EffectPrefabs entry at the prefab's own position, without a
 * parent.
 */
using UnityEngine;

public class Ef_PlayEf : MonoBehaviour {

    public GameObject[] EffectPrefabs;

    public void PlayEffect()
    {
        foreach (var EfPrefabs in EffectPrefabs)
        {
            Instantiate(EfPrefabs);
        }
    }
}
