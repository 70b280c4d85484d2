/*
 * Marks a skin prefab and exposes its optional mask transform, which the controller instantiates
 * separately.
 */
using UnityEngine;

namespace Assets._GetOverIt.Content._Programmers.Scripts.Character
{
    public class SkinBehaviour : MonoBehaviour
    {
        [SerializeField]
        private Transform _mask;
        public Transform Mask => _mask;
    }
}
