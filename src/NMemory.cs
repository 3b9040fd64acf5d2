using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class NMemory : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Starts an asynchronous unload of unreferenced assets on every frame.
        Resources.UnloadUnusedAssets();
    }
}
