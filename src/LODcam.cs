/*
 * Each frame applies lodDistances as the main camera's per-layer cull distances, one entry per
 * layer index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LODcam : MonoBehaviour
{
        public float[] lodDistances = new float[32];

        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            Camera.main.layerCullDistances = lodDistances;
        }
    
}
