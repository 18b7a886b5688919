using System;
using Assets.FantasyInventory.Scripts.Data;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.FantasyInventory.Scripts.Interface.Elements
{
    /// <summary>
    /// The cell that shows one Item in a bag, slot or socket: its icon, rarity frame, count, new and
    /// favourite marks, mini sockets and perfect quality particle. Clicks and drags are handed to
    /// the static callbacks, which the screen currently shown sets.
    /// </summary>
    public class InventoryItem : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public static Action<Item> OnItemSelected;
        public static Action<Item> OnDoubleClick;
        public static Action<Item> OnRightClick;
        public static Action<Item> OnDragStarted;
        public static Action<Item> OnDragFinished;
        public static Action<Item> OnDragCompleted;

        public Image Icon;
        public Image Frame;
        public Text Count;
        public Text NewText;
        public Image FavoritedIcon;
        public GameObject MiniSocketContainer;
        public GameObject MiniSocketPrefab;
        public GameObject ParticleContainer;
        public GameObject PerfectQualityParticlePrefab;

        /// <summary>
        /// The cell is not selected on click (socketed gems); it can still be dragged and
        /// right-clicked.
        /// </summary>
        public bool disableSelect;
        /// <summary>
        /// Display only: clicks and drags do nothing.
        /// </summary>
        public bool readOnly;

        private Item item;
        private Transform dragOrigin;
        private Vector3 dragOriginPosition;

        /// <summary>
        /// Giving the cell an item draws it at once and makes this cell the item's game object.
        /// </summary>
        public Item Item
        {
            get { return item; }
            set
            {
                item = value;
                item.ItemGameObject = gameObject;
                HoverTooltip tooltip;
                if (TryGetComponent(out tooltip))
                {
                    tooltip.item = item;
                    tooltip.type = HoverTooltip.HoverTooltipType.Item;
                }
                Refresh();
            }
        }

        private void Refresh()
        {
            foreach (Transform child in ParticleContainer.transform)
            {
                Destroy(child.gameObject);
            }

            if (!item.isArtifact)
            {
                Icon.sprite = item.StackableMaterial.Icon;
                Frame.color = OtherGameDataController.WhiteColor;
                Count.text = item.Count.ToString("n0");
                NewText.gameObject.SetActive(false);
                FavoritedIcon.gameObject.SetActive(false);
                MiniSocketContainer.SetActive(false);
                return;
            }

            ArtifactSaveInfo saveInfo = item.ArtifactSaveInfo;
            Count.text = string.Empty;
            if (item.isMasked)
            {
                // A masked shop item shows only its mask until it is bought.
                Icon.sprite = item.maskedSprite;
                Frame.color = OtherGameDataController.WhiteColor;
                NewText.gameObject.SetActive(false);
                FavoritedIcon.gameObject.SetActive(false);
                MiniSocketContainer.SetActive(false);
                return;
            }

            Icon.sprite = item.ArtifactObject.getIcon(saveInfo);
            Frame.color = OtherGameDataController.getArtifactColorbyRarity(item.ArtifactObject.getRarity(saveInfo));
            NewText.gameObject.SetActive(saveInfo.isNew);
            FavoritedIcon.gameObject.SetActive(!saveInfo.isEquipped && saveInfo.isFavorited);

            // Perfect: base quality, upgrades taken away, reaches MaxQuality (maps never are).
            if (item.ArtifactObject.Type != Artifact.ArtifactType.MAP
                && saveInfo.hiddenQuality - saveInfo.numOfUpgrade >= OtherGameDataController.MaxQuality)
            {
                GameObject particle = Instantiate(PerfectQualityParticlePrefab, ParticleContainer.transform);
                if (item.perfectParticleVisibleInsideMask)
                    SpriteManager.setOnlyVisibleInSpriteMask(particle);
            }

            refreshMiniSockets();
        }

        /// <summary>
        /// One mini socket per socket of the artifact, in socket order, each showing the gem in it.
        /// The container is hidden while they are built, so each one draws itself when it is shown.
        /// </summary>
        public void refreshMiniSockets()
        {
            MiniSocketContainer.SetActive(false);
            foreach (Transform child in MiniSocketContainer.transform)
            {
                Destroy(child.gameObject);
            }
            if (!item.isArtifact)
                return;

            foreach (Socket socket in item.ArtifactSaveInfo.sockets)
            {
                MiniSocketUI miniSocket = Instantiate(MiniSocketPrefab, MiniSocketContainer.transform).GetComponent<MiniSocketUI>();
                miniSocket.socketType = socket.matType;
                miniSocket.socketedMat = socket.gemKey;
            }
            MiniSocketContainer.SetActive(item.ArtifactSaveInfo.sockets.Count > 0);
        }

        /// <summary>
        /// Left click selects (unless selecting is disabled) and a second quick click is a double
        /// click; right click goes to OnRightClick.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (readOnly || item == null)
                return;

            if (eventData.button == PointerEventData.InputButton.Right)
            {
                if (OnRightClick != null)
                    OnRightClick(item);
                return;
            }
            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            if (!disableSelect && OnItemSelected != null)
                OnItemSelected(item);
            if (eventData.clickCount == 2 && OnDoubleClick != null)
                OnDoubleClick(item);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (readOnly || item == null)
                return;
            dragOrigin = transform.parent;
            dragOriginPosition = transform.localPosition;
            if (OnDragStarted != null)
                OnDragStarted(item);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (dragOrigin == null)
                return;
            transform.position = eventData.position;
        }

        /// <summary>
        /// The cell goes back to its place; the drop counts only on a receiver, other than the one
        /// it came from, that accepts the item.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            if (dragOrigin == null)
                return;
            Transform origin = dragOrigin;
            dragOrigin = null;
            transform.localPosition = dragOriginPosition;

            if (OnDragFinished != null)
                OnDragFinished(item);

            DragReceiver target = DragReceiver.hovered;
            if (target != null && !origin.IsChildOf(target.transform) && target.accepts(item) && OnDragCompleted != null)
                OnDragCompleted(item);
        }
    }
}
