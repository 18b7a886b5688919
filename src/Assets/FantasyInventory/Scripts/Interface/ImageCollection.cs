using UnityEngine;

namespace Assets.FantasyInventory.Scripts.Interface
{
    /// <summary>
    /// The inventory's shared sprites; the item panel shows DefaultItemIcon when nothing is
    /// selected.
    /// </summary>
    public class ImageCollection : MonoBehaviour
    {
        public static ImageCollection Instance;

        public Sprite DefaultItemIcon;

        void Awake()
        {
            Instance = this;
        }
    }
}
