/*
 * Gives this object's renderer one material picked at random from the list, once, on wake.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomMaterial : MonoBehaviour {
    public List<Material> Materials;
    void Awake(){
        var renderer = GetComponent<Renderer>();
        renderer.material = Materials[UnityEngine.Random.Range(0, Materials.Count)];
    }
}
