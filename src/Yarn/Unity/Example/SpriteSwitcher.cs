using UnityEngine;
using UnityEngine.UI;

namespace Yarn.Unity.Example
{
    /// <summary>
    /// A dialogue portrait: full colour for the speaker, dimmed for the others, gone at the end.
    /// </summary>
    public class SpriteSwitcher : MonoBehaviour
    {
        public bool isCharacter;

        public void ShowSprite()
        {
            GetComponent<Image>().color = Color.white;
        }

        public void HideSprite()
        {
            GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        }

        public void DisappearSprite()
        {
            GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
    }
}
