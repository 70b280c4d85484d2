/*
 * Holds inspector data only: original and optimized meshes, their materials and a Y cut height.
 */
using UnityEngine;

public class MeshFaceOptimizationYSlice : MonoBehaviour
{
    public GameObject go;
    public Mesh originalMesh;
    public Mesh optimizedMesh;
    public float cutYPos;
    public Material [] matOriginal;
    public Material [] matOptimized;

}
