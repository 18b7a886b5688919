using System;
using Assets.FantasyInventory.Scripts.Enums;
using UnityEngine;

namespace Assets.FantasyInventory.Scripts.Data
{
    /// <summary>
    /// One entry of an inventory list: either an artifact with its save info, or a stack of a
    /// material with the number owned. Serializable, so the views' public lists of items are
    /// there from the scene.
    /// </summary>
    [Serializable]
    public class Item
    {
        public ItemId Id;
        public long Count;

        public Artifact ArtifactObject;
        public ArtifactSaveInfo ArtifactSaveInfo;
        public StackableMaterial StackableMaterial;

        /// <summary>
        /// The inventory cell currently showing this item, set when a cell is given the item.
        /// </summary>
        public GameObject ItemGameObject;

        /// <summary>
        /// The socket of the selected artifact this item sits in; -1 when it is not in a socket.
        /// </summary>
        public int socketIndex = -1;

        /// <summary>
        /// When set, the cell's perfect quality particle only draws inside the scroll view's mask.
        /// </summary>
        public bool perfectParticleVisibleInsideMask;

        // Shop items rolled by the Dice of Greed stay hidden behind maskedSprite until bought.
        public bool isMasked;
        public Sprite maskedSprite;
        public long dicePurchasePrice;

        public Item(ItemId id, long count, StackableMaterial stackableMaterial)
        {
            Id = id;
            Count = count;
            StackableMaterial = stackableMaterial;
        }

        public Item(ItemId id, long count, Artifact artifactObject, ArtifactSaveInfo artifactSaveInfo)
        {
            Id = id;
            Count = count;
            ArtifactObject = artifactObject;
            ArtifactSaveInfo = artifactSaveInfo;
        }

        public bool isArtifact
        {
            get { return ArtifactObject != null; }
        }

        /// <summary>
        /// Artifacts fit equipment slots, jewels and runes fit sockets; other materials fit
        /// nowhere and have no params.
        /// </summary>
        public ItemParams Params
        {
            get
            {
                if (isArtifact)
                    return new ItemParams { Type = ItemType.Artifacts };
                if (StackableMaterial != null && StackableMaterial.materialType == StackableMaterial.MaterialType.JEWEL)
                    return new ItemParams { Type = ItemType.Jewel };
                if (StackableMaterial != null && StackableMaterial.materialType == StackableMaterial.MaterialType.RUNE)
                    return new ItemParams { Type = ItemType.Rune };
                return null;
            }
        }
    }
}
