/*
 * Drives a physics character: it polls a downward box cast to track whether the body is on the
 * ground, pushes the character off the contact normal when jumping, and swaps cosmetic skins per
 * skin type. A skin request from SetProfile or ActivateItem goes through LoadSkinItem, which
 * caches one SkinItem per type and name in _skins. On a cache miss, LoadSkinResource and
 * CreateInstance load a prefab from Resources and either copy its mesh onto a shared
 * SkinnedMeshRenderer or instantiate it under a pivot. _activeItems records which item each type
 * currently shows. The hammer is enabled, disabled and told to ignore the character's colliders
 * from here.
 */
namespace Assets._GetOverIt.Content._Programmers.Scripts.Character
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    public class CharacterController : MonoBehaviour
    {
        public Transform m_body = null;
        private bool _isGrounded = false;
        private Rigidbody m_rigidbody = null;

        [SerializeField]
        private CharacterSkinDefinition _skinDefinitions = default;

        [SerializeField]
        private global::_GetOverIt.Content._Programmers.Scripts.Character.HammerController m_hammer = default;

        /// <summary>
        /// Holds at most one entry per skin type, added the first time that type is activated and
        /// updated in place after that.
        /// </summary>
        [SerializeField]
        private List<CharacterSkin> _activeItems = new();

        /// <summary>
        /// Per-type load rules used by ActivateItem. Each SkinResource is a format string whose {0}
        /// takes the skin name, so Body with Basic resolves to Skins/BodySkins/Basic. When a
        /// definition's pivots are left empty, instances go under this controller's transform.
        /// </summary>
        [SerializeField]
        private List<SkinDefinition> _skinsDefinitions = new List<SkinDefinition>
        {
            new SkinDefinition
            {
                SkinResource = "Skins/BodySkins/{0}",
                SkinType = SkinType.Body
            },
            new SkinDefinition
            {
                SkinResource = "Skins/BoxSkins/{0}",
                SkinType = SkinType.Box
            },
            new SkinDefinition
            {
                SkinResource = "Skins/WeaponSkins/{0}",
                SkinType = SkinType.Weapon
            }
        };

        /// <summary>
        /// Cache of every SkinItem loaded so far, grouped by type. Entries are never removed, so
        /// switching back to a skin reuses its earlier instance.
        /// </summary>
        [SerializeField]
        private List<CharacterSkins> _skins = new();

        public CharacterSkinDefinition SkinDefinition => _skinDefinitions;

        public global::_GetOverIt.Content._Programmers.Scripts.Character.HammerController hammer => m_hammer;

        /// <summary>
        /// Raised by the polling routine only when the grounded state flips, and carries the new
        /// value.
        /// </summary>
        public event System.Action<bool> groundedChanged;

        public IReadOnlyList<CharacterSkinsItem> SkinItems => _skinDefinitions.Skins;

        public IReadOnlyList<CharacterSkin> ActiveSkinItems => _activeItems;

        /// <summary>
        /// Applies every type in the profile and skips a type whose shown item already has the
        /// requested name, compared ignoring case. Types the profile leaves out keep their current
        /// skin.
        /// </summary>
        public void SetProfile(CharacterProfile profile)
        {
            foreach (var item in profile.SkinItems)
            {
                var skinType = item.Key;
                var skinValue = item.Value;

                var active = _activeItems.FirstOrDefault(x => x.SkinType == skinType);
                if (active != null)
                {
                    var activeItem = active.Item;
                    var isEqual = activeItem != null && string.Equals(activeItem.name, skinValue, System.StringComparison.OrdinalIgnoreCase);
                    if (isEqual)
                    {
                        continue;
                    }
                }

                ActivateItem(skinType, skinValue);
            }
        }

        /// <summary>
        /// Sets the position directly, without changing Rigidbody velocity. It then moves the
        /// object named MainCamera to the same x and y, with z fixed at -12, so the scene needs an
        /// object with exactly that name.
        /// </summary>
        public void TeleportTo(Vector3 position)
        {
            transform.position = position;
            var cameraGO = GameObject.Find("MainCamera");
            cameraGO.transform.position = new Vector3(position.x, position.y, -12);
        }

        private void OnEnable()
        {
            // Started on each enable; the loop inside ends the next time it finds the component
            // disabled.
            StartCoroutine(CheckGroundedRoutine());
            if (!m_hammer)
                return;

            // Requires m_body to be assigned whenever a hammer is. Both the root collider and the
            // body collider are excluded from hammer contacts.
            m_hammer.IgnoreCollisionWith(GetComponent<Collider>());
            m_hammer.IgnoreCollisionWith(m_body.GetComponent<Collider>());
        }

        private IEnumerator CheckGroundedRoutine()
        {
            // Realtime wait, so polling keeps its 0.1 s interval even when Time.timeScale is 0.
            WaitForSecondsRealtime interval = new WaitForSecondsRealtime(0.1f);

            while (this.enabled)
            {
                var old = _isGrounded;
                Vector3 normal;
                // CheckIsGrounded writes _isGrounded itself, so comparing with the value saved
                // just before is what detects a change.
                CheckIsGrounded(out normal);

                if (_isGrounded != old)
                    groundedChanged?.Invoke(_isGrounded);

                yield return interval;
            }
        }

        public void Jump()
        {
            Vector3 normal;
            if (CheckIsGrounded(out normal))
            {
                // The force is an impulse, so the velocity change is 1600 divided by the Rigidbody
                // mass, along the surface normal rather than straight up.
                this.GetComponent<Rigidbody>().AddForce(normal * 1600f, ForceMode.Impulse);
            }
        }

        /// <summary>
        /// Sweeps a flattened copy of the body's box collider along the body's local down axis,
        /// against the Default layer only and ignoring triggers, and stores the result in
        /// _isGrounded. On a miss, normal is the default RaycastHit normal, Vector3.zero.
        /// </summary>
        private bool CheckIsGrounded(out Vector3 normal)
        {
            if (m_body == null)
            {
                normal = Vector3.up;
                return false;
            }

            int mask = LayerMask.GetMask("Default");
            // m_body must have a BoxCollider; no other collider shape is read.
            var boxCollider = m_body.GetComponent<BoxCollider>();
            Vector3 bodyPosition = m_body.position + boxCollider.center;

            // Gives half extents in world units. A collider of 1 x 2 x 1 with lossy scale 1 gives
            // 0.5 x 1 x 0.5.
            Vector3 size = Vector3.Scale(boxCollider.size, m_body.lossyScale) * 0.5f;
            float maxDistance = 0.1f;

            var height = size.y;
            // Continuing that example, the cast box's half height drops from 1 to 0.5 and the cast
            // distance grows from 0.1 to 0.35.
            size.y -= height * 0.5f;
            maxDistance += height * 0.25f;

            _isGrounded = Physics.BoxCast(bodyPosition, size, -m_body.up, out RaycastHit hit, m_body.rotation, maxDistance, mask, QueryTriggerInteraction.Ignore);
            normal = hit.normal;

            return _isGrounded;
        }

        /// <summary>
        /// Shows the named skin for a type and hides the previous one. It returns early when that
        /// type already shows the name, compared ignoring case.
        /// </summary>
        public void ActivateItem(SkinType skinType, string skinName)
        {
            CharacterSkin activeSkin = _activeItems.FirstOrDefault(x => x.SkinType == skinType);
            if (activeSkin != null)
            {
                var activeItem = activeSkin.Item;
                if (string.Equals(activeItem.name, skinName, System.StringComparison.OrdinalIgnoreCase))
                    return;

                // The old item is hidden before the definition lookup. If a type has no
                // definition, nothing is shown for it while _activeItems still points to the old
                // item.
                if (activeItem.gameObject)
                    activeItem.gameObject.SetActive(false);

                if (activeItem.mask)
                    activeItem.mask.SetActive(false);
            }

            SkinDefinition skinDefinition = _skinsDefinitions.FirstOrDefault(x => x.SkinType == skinType);
            if (skinDefinition == null)
            {
                Debug.LogErrorFormat("Character skin definition of type {0} not found", skinType);
                return;
            }

            SkinItem skinItem = LoadSkinItem(skinDefinition, skinType, skinName);

            // A mesh-renderer skin is applied by copying its mesh and materials onto the
            // definition's shared renderer instead of showing an instance.
            if (skinItem.meshRenderer && skinDefinition.SkinnedMeshRenderer)
            {
                skinDefinition.SkinnedMeshRenderer.sharedMaterials = skinItem.meshRenderer.sharedMaterials;
                skinDefinition.SkinnedMeshRenderer.sharedMesh = skinItem.meshRenderer.sharedMesh;
            }

            if (skinItem.mask)
                skinItem.mask.SetActive(true);

            if (skinItem.gameObject)
                skinItem.gameObject.SetActive(true);

            // An item whose resource failed to load still becomes the active one, carrying only
            // its name.
            if (activeSkin == null)
            {
                _activeItems.Add(new CharacterSkin()
                {
                    SkinType = skinType,
                    Item = skinItem
                });
            }
            else
            {
                activeSkin.Item = skinItem;
            }
        }

        /// <summary>
        /// Returns the cached item for the type and name, matched ignoring case, or loads and
        /// caches it. Failed loads are cached too, so Resources.Load is not retried for that name.
        /// </summary>
        private SkinItem LoadSkinItem(SkinDefinition skinDefinition, SkinType skinType, string skinName)
        {
            SkinItem skinItem = null;

            var skins = _skins.FirstOrDefault(x => x.SkinType == skinType);
            if (skins == null)
            {
                skins = new CharacterSkins()
                {
                    SkinType = skinType,
                    Items = new List<SkinItem>()
                };

                _skins.Add(skins);
            }

            skinItem = skins.Items.FirstOrDefault(x => string.Equals(x.name, skinName, System.StringComparison.OrdinalIgnoreCase));
            if (skinItem == null)
            {
                skinItem = LoadSkinResource(skinDefinition, skinName);
                skins.Items.Add(skinItem);
            }

            return skinItem;
        }

        private SkinItem LoadSkinResource(SkinDefinition skinDefinition, string skinId)
        {
            // A name not listed in SkinsInfo resolves to the default skin path, but the returned
            // item keeps the requested name, so later requests for that name hit the cache.
            var skinName = skinDefinition.GetSkinName(skinId);
            var skinResource = Resources.Load<GameObject>(skinName);
            if (!skinResource)
            {
                Debug.LogErrorFormat("Skin {0} loading error", skinName);
                return new SkinItem() { name = skinId };
            }

            var skinBehaviour = skinResource.GetComponent<SkinBehaviour>();
            var serializedSkinnedMeshRenderer = skinResource.GetComponent<SkinnedMeshRenderer>();

            GameObject skinGameObject = null;
            // An instance is made only when the prefab has no SkinnedMeshRenderer or the
            // definition has no target renderer.
            if (!serializedSkinnedMeshRenderer || !skinDefinition.SkinnedMeshRenderer)
            {
                skinGameObject = CreateInstance(skinResource, skinDefinition.Pivot);
            }

            // The prefab must carry a SkinBehaviour. Its optional mask is instantiated separately,
            // under MaskPivot.
            var mask = (skinBehaviour.Mask) ? CreateInstance(skinBehaviour.Mask.gameObject, skinDefinition.MaskPivot) : null;

            return new SkinItem()
            {
                mask = mask,
                gameObject = skinGameObject,
                name = skinId,
                meshRenderer = serializedSkinnedMeshRenderer
            };
        }

        /// <summary>
        /// Returns null for a null prefab. The clone starts inactive, so ActivateItem decides when
        /// it appears. It is parented with worldPositionStays false under the pivot, or under this
        /// controller if there is none. The prefab's local position, rotation and scale are then
        /// copied, so the clone keeps the prefab's offset.
        /// </summary>
        private GameObject CreateInstance(GameObject origin, Transform parent)
        {
            GameObject instance = (origin) ? Instantiate(origin) : null;
            if (instance)
            {
                instance.gameObject.SetActive(false);
                instance.transform.SetParent((parent) ? parent : this.transform, false);

                instance.transform.localPosition = origin.transform.localPosition;
                instance.transform.localRotation = origin.transform.localRotation;
                instance.transform.localScale = origin.transform.localScale;
            }

            return instance;
        }

        /// <summary>
        /// Enables the hammer component to turn its input on. With no hammer assigned, it logs the
        /// active scene name and does nothing.
        /// </summary>
        public void ActivateController()
        {
            if (m_hammer == null)
            {
                Debug.LogErrorFormat("Null hammer at " + SceneManager.GetActiveScene().name);
                return;
            }

            m_hammer.enabled = true;
        }

        /// <summary>
        /// Mirror of ActivateController that disables the hammer.
        /// </summary>
        public void DeactivateController()
        {
            if (m_hammer == null)
            {
                Debug.LogErrorFormat("Null hammer at " + SceneManager.GetActiveScene().name);
                return;
            }

            m_hammer.enabled = false;
        }
    }
}
