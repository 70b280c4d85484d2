// Stand-in for Lexic's NameGenerator component: names made at random from the syllables it holds.
using System.Text;
using UnityEngine;

namespace Lexic
{
    /// <summary>Builds a name from one opening, zero to two middle and one closing syllable.</summary>
    public class NameGenerator : MonoBehaviour
    {
        public string[] Beginnings = { "Ka", "Mo", "Ri", "Ta", "Vel", "Dor", "Sa", "Bri", "El", "Gor" };
        public string[] Middles = { "la", "ri", "an", "do", "me", "ke", "si", "vo" };
        public string[] Endings = { "n", "ra", "th", "x", "sa", "mir", "k", "dor", "ia" };
        public int MaxMiddles = 2;

        public string GetNextRandomName()
        {
            var name = new StringBuilder(Pick(Beginnings));
            var middles = Random.Range(0, MaxMiddles + 1);
            for (var i = 0; i < middles; i++) name.Append(Pick(Middles));
            name.Append(Pick(Endings));
            return name.ToString();
        }

        private static string Pick(string[] parts)
        {
            return parts[Random.Range(0, parts.Length)];
        }
    }
}
