/*
 * Holds a GameObject reference and two flags, both on by default, and defines no behaviour.
 */
using UnityEngine;

public class MeshFaceOptimizationCombine : MonoBehaviour {
	public GameObject go;
	public bool isDelEmptyGO = true;
	public bool isSaveHierarchy = true;
}
