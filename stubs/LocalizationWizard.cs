// Stand-in for the Localization Wizard package: a component holding id and text pairs.
using System.Collections.Generic;
using UnityEngine;

namespace LocalizationWizard
{
    public class TextLocalizationManager : MonoBehaviour
    {
        public Dictionary<string, string> texts = new Dictionary<string, string>();

        /// <summary> The text held for the id, or the id itself where none is held. </summary>
        public string GetValue(string id)
        {
            string text;
            return id != null && texts.TryGetValue(id, out text) ? text : id;
        }
    }
}
