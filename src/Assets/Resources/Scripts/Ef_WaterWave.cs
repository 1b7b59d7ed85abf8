/*
 * Animates a surface by swapping the renderer's main texture every 0.1 seconds. It cycles through
 * textures in order and wraps back to the first after the last.
 */
using UnityEngine;

public class Ef_WaterWave : MonoBehaviour {

    public Texture[] textures;        

    private Material material;        
    private int index;                                     
    void Start()
    {
        material = GetComponent<MeshRenderer>().material;
        InvokeRepeating("ChangeTextures", 0, 0.1f);
    }
    private void ChangeTextures()
    {
        material.mainTexture = textures[index];                 
        index = (index + 1) % textures.Length;                  
    }
}
