// Stands in for EnhancedScroller (EnhancedUI.EnhancedScroller): a recycling list view that asks its delegate for
// the cell count, the cell sizes and the cell views, and lays the views out one after another under a Container.
// The visible range comes from the scroller's RectTransform height; with no height known, every cell is shown.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        internal EnhancedScrollerCellView prefab;
    }

    public class EnhancedScroller : MonoBehaviour
    {
        IEnhancedScrollerDelegate _delegate;
        bool _reloadData;
        Transform _container;
        readonly List<EnhancedScrollerCellView> _activeCellViews = new List<EnhancedScrollerCellView>();
        readonly List<EnhancedScrollerCellView> _recycledCellViews = new List<EnhancedScrollerCellView>();

        // Setting the delegate reloads the data on the next Update, as the real scroller does.
        public IEnhancedScrollerDelegate Delegate
        {
            get { return _delegate; }
            set { _delegate = value; _reloadData = true; }
        }

        // The data index of the first visible cell.
        public int StartDataIndex { get; private set; }

        // A recycled view made from the same prefab, or a new copy of the prefab.
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            EnhancedScrollerCellView cellView = _recycledCellViews.Find(v => v != null && v.prefab == cellPrefab);
            if (cellView != null)
            {
                _recycledCellViews.Remove(cellView);
            }
            else
            {
                GameObject go = Instantiate(cellPrefab.gameObject);
                cellView = go.GetComponent<EnhancedScrollerCellView>();
                cellView.prefab = cellPrefab;
            }
            cellView.gameObject.SetActive(true);
            return cellView;
        }

        // Recycles every view, then asks the delegate again and shows the cells at the scroll position
        // (0 = top, 1 = bottom).
        public void ReloadData(float scrollPositionFactor = 0)
        {
            _reloadData = false;
            foreach (EnhancedScrollerCellView view in _activeCellViews)
            {
                if (view == null) continue;
                view.gameObject.SetActive(false);
                _recycledCellViews.Add(view);
            }
            _activeCellViews.Clear();
            StartDataIndex = 0;
            if (_delegate == null) return;

            if (_container == null)
            {
                _container = new GameObject("Container").transform;
                _container.SetParent(transform, false);
            }

            int count = _delegate.GetNumberOfCells(this);
            var offsets = new float[count + 1];
            for (int i = 0; i < count; i++)
            {
                offsets[i + 1] = offsets[i] + _delegate.GetCellViewSize(this, i);
            }
            RectTransform rt = transform as RectTransform;
            float viewport = rt != null ? rt.sizeDelta.y : 0;
            float scrollPosition = System.Math.Min(1f, System.Math.Max(0f, scrollPositionFactor)) * System.Math.Max(0f, offsets[count] - viewport);

            for (int i = 0; i < count; i++)
            {
                if (offsets[i + 1] <= scrollPosition && i < count - 1) continue;
                if (viewport > 0 && offsets[i] >= scrollPosition + viewport && _activeCellViews.Count > 0) break;
                if (_activeCellViews.Count == 0) StartDataIndex = i;
                EnhancedScrollerCellView view = _delegate.GetCellView(this, i, i);
                view.transform.SetParent(_container, false);
                view.transform.localPosition = new Vector3(0, scrollPosition - offsets[i], 0);
                _activeCellViews.Add(view);
            }
        }

        void Update()
        {
            if (_reloadData) ReloadData();
        }
    }
}
