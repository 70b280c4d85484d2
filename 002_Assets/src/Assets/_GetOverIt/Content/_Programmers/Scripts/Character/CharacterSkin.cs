/*
 * Data types behind character skins: a ScriptableObject listing which skin names exist per type,
 * serializable records for loaded and active skin items, and a profile that maps each skin type to
 * one chosen name. SkinDefinition turns a skin name into a Resources path. It checks the name
 * against its SkinsInfo list, falls back to DefaultSkin when the name is unknown, and caches the
 * formatted path for each name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets._GetOverIt.Content._Programmers.Scripts.Character
{
    [Serializable]
    public class CharacterSkinsItem
    {
        public SkinType SkinType;
        /// <summary>
        /// Allowed skin names for one type; SkinDefinition matches against them ignoring case.
        /// </summary>
        public List<string> Skins = new List<string>();
    }

    [CreateAssetMenu(fileName = "CharacterSkinDefinition",menuName ="GO/CharacterSkinDefinition")]
    public class CharacterSkinDefinition : ScriptableObject
    {
        public string BoxFolder = "Skins/BoxSkins";
        public string CharacterFolder = "Skins/BodySkins";
        public string WeaponFolder = "Skins/WeaponSkins";

        public List<CharacterSkinsItem> Skins = new List<CharacterSkinsItem>();
    }

    [Serializable]
    public class CharacterSkins
    {
        public SkinType SkinType;
        public List<SkinItem> Items = new List<SkinItem>();
    }

    [Serializable]
    public class CharacterSkin
    {
        public SkinType SkinType;
        public SkinItem Item;
    }

    public class CharacterProfile
    {
        /// <summary>
        /// All SkinType values, in the order Enum.GetValues returns them, which is sorted by
        /// underlying value.
        /// </summary>
        public static SkinType[] SkinTypes = System.Enum.GetValues(typeof(SkinType)).OfType<SkinType>().ToArray();

        public IReadOnlyDictionary<SkinType, string> SkinItems => _skinItems;
        /// <summary>
        /// Holds one name per type. SetSkin overwrites, so a later call for the same type wins.
        /// </summary>
        private Dictionary<SkinType, string> _skinItems = new Dictionary<SkinType, string>();

        public CharacterProfile()
        {

        }

        public CharacterProfile(string character, string weapon, string box)
        {
            SetSkin(SkinType.Body, character);
            SetSkin(SkinType.Weapon, weapon);
            SetSkin(SkinType.Box, box);
        }

        public void SetSkin(SkinType skinType, string skinValue)
        {
            _skinItems[skinType] = skinValue;
        }

        /// <summary>
        /// Produces debug text such as SKIN VALUE =  [TYPE Body : Basic], with one bracket for each
        /// type that is set.
        /// </summary>
        public override string ToString()
        {
            string buffer = "SKIN VALUE = ";
            foreach (var item in SkinItems)
            {
                buffer += string.Format(" [TYPE {0} : {1}]", item.Key, item.Value);
            }

            return buffer;
        }
    }

    [Serializable]
    public class SkinItem
    {
        public string name;
        public GameObject gameObject;
        public GameObject mask;

        /// <summary>
        /// Keeps values saved under the old field name SkinnedMeshRenderer.
        /// </summary>
        [FormerlySerializedAs("SkinnedMeshRenderer")]
        public SkinnedMeshRenderer meshRenderer;
    }

    [Serializable]
    public class SkinDefinition
    {
        public string DefaultSkin = "Basic";
        /// <summary>
        /// Formatted once and cached; the formatting is retried on each read for as long as the
        /// result is empty.
        /// </summary>
        public string DefaultSkinName
        {
            get
            {
                if (string.IsNullOrEmpty(_defaultSkinItemName))
                {
                    _defaultSkinItemName = FormatSkinName(DefaultSkin);
                }
                return _defaultSkinItemName;
            }
        }

        public string SkinResource;
        public SkinType SkinType;
        public Transform Pivot;
        public Transform MaskPivot;

        public SkinnedMeshRenderer SkinnedMeshRenderer;
        public CharacterSkinDefinition SkinsInfo;

        private string _defaultSkinItemName;
        private Dictionary<string, string> _skinNames = new Dictionary<string, string>();

        /// <summary>
        /// An unknown name logs an error and returns the default skin path, so callers always get a
        /// path back.
        /// </summary>
        public string GetSkinName(string item)
        {
            if (ValidateSkinName(item))
            {
                return FormatSkinName(item);
            }
            else
            {
                Debug.LogErrorFormat("SKIN ITEM {0} : {1} NOT FOUND", this.SkinType, item);
                return DefaultSkinName;
            }
        }

        /// <summary>
        /// The cache is keyed case-sensitively, so Basic and basic are formatted and stored
        /// separately. The dictionary is recreated if it is null.
        /// </summary>
        private string FormatSkinName(string item)
        {
            if (_skinNames == null)
                _skinNames = new Dictionary<string, string>();

            string format;
            if (!_skinNames.TryGetValue(item, out format))
            {
                format = string.Format(SkinResource, item);
                _skinNames[item] = format;
            }

            return format;
        }

        /// <summary>
        /// With no SkinsInfo, every name passes. With SkinsInfo but no entry for this type, every
        /// name fails.
        /// </summary>
        private bool ValidateSkinName(string skinName)
        {
            if (SkinsInfo)
            {
                var def = SkinsInfo.Skins.FirstOrDefault(x => x.SkinType == this.SkinType);
                return def != null && def.Skins.Any(x => string.Equals(x, skinName, System.StringComparison.InvariantCultureIgnoreCase));
            }
            else
                return true;
        }
    }
}
