// Stand-in for UnityEngine.UI.GridLayoutGroup: keeps the grid's cell size, spacing and row/column constraint.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Its values are only kept and children are never placed, unlike Unity's GridLayoutGroup,
    /// which lays them out in cells.
    /// </summary>
    public class GridLayoutGroup : UIBehaviour
    {
        public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

        private Vector2 m_CellSize = new Vector2(100f, 100f);
        private Vector2 m_Spacing = Vector2.zero;
        private Constraint m_Constraint = Constraint.Flexible;
        private int m_ConstraintCount = 2;

        public Vector2 cellSize { get => m_CellSize; set => m_CellSize = value; }
        public Vector2 spacing { get => m_Spacing; set => m_Spacing = value; }
        public Constraint constraint { get => m_Constraint; set => m_Constraint = value; }
        public int constraintCount { get => m_ConstraintCount; set => m_ConstraintCount = Mathf.Max(1, value); }
    }
}
