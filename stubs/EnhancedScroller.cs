// Stands in for the EnhancedScroller package: a vertical list that keeps only its visible cell views active.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EnhancedUI
{
    public class SmallList<T>
    {
        readonly List<T> items = new List<T>();
        public int Count => items.Count;
        public T this[int index] { get => items[index]; set => items[index] = value; }
        public void Add(T item) => items.Add(item);
    }
}

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour { }

    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { immediate }

        public IEnhancedScrollerDelegate Delegate;
        public float scrollSensitivity = 100;

        // Runtime state, not settings: a copy of the scroller must not share it.
        [NonSerialized] float position;
        [NonSerialized] List<float> sizes = new List<float>();
        [NonSerialized] SortedDictionary<int, EnhancedScrollerCellView> active = new SortedDictionary<int, EnhancedScrollerCellView>();
        [NonSerialized] List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();
        [NonSerialized] Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView> prefabOf = new Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView>();

        // Sizes are read only here, so scrolling before the first reload shows no cells.
        public void ReloadData()
        {
            if (Delegate == null) return;
            sizes = Enumerable.Range(0, Delegate.GetNumberOfCells(this)).Select(i => Delegate.GetCellViewSize(this, i)).ToList();
            Refresh(true);
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            // Recycled views are matched by the prefab they came from, whereas EnhancedScroller
            // matches them by their cellIdentifier string.
            EnhancedScrollerCellView view = recycled.Find(v => prefabOf[v] == cellPrefab);
            if (view != null) recycled.Remove(view);
            else prefabOf[view = Instantiate(cellPrefab, transform)] = cellPrefab;
            return view;
        }

        /// <summary>
        /// Jumps at once so the item's top meets the viewport top. The offsets, spacing and tween
        /// arguments are ignored here, unlike in EnhancedScroller, which uses them.
        /// </summary>
        public void JumpToDataIndex(int dataIndex, float scrollerOffset, float cellOffset, bool useSpacing, TweenType tweenType, float tweenTime, Action jumpComplete)
        {
            position = sizes.Take(dataIndex).Sum();
            Refresh(false);
            jumpComplete?.Invoke();
        }

        /// <summary>
        /// Only the mouse wheel scrolls here; EnhancedScroller scrolls through its ScrollRect.
        /// </summary>
        void Update()
        {
            if (Input.mouseScrollDelta.y == 0) return;
            position -= Input.mouseScrollDelta.y * scrollSensitivity;
            Refresh(false);
        }

        void Refresh(bool recycleAll)
        {
            float height = ((RectTransform)transform).sizeDelta.y, start = 0;
            position = Mathf.Clamp(position, 0, Math.Max(0, sizes.Sum() - height));
            var visible = new List<int>();
            for (int i = 0; i < sizes.Count; start += sizes[i++])
                if (start < position + height && start + sizes[i] > position) visible.Add(i);
            foreach (int i in active.Keys.Where(i => recycleAll || !visible.Contains(i)).ToList())
            {
                active[i].gameObject.SetActive(false);
                recycled.Add(active[i]);
                active.Remove(i);
            }
            foreach (int i in visible.Where(i => !active.ContainsKey(i)))
            {
                active[i] = Delegate.GetCellView(this, i, i);
                active[i].gameObject.SetActive(true);
            }
            // Data order as the last children, so the scene tree lists rows top to bottom.
            foreach (EnhancedScrollerCellView view in active.Values) view.transform.SetAsLastSibling();
        }
    }
}
