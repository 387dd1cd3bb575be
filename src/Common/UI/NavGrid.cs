/*
 * Scrollable list drawn as stacked button rows under a header row, which must be added first and
 * stays on top. Data rows are placed by their index minus a top-row offset. Any row that would
 * overlap the header or run past the bottom edge is hidden. Every add, scroll and resize re-runs
 * the layout, and clicks on data rows toggle selection and raise RowSelected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torrimex.Navsuite.UI;

namespace Torrimex.Navsuite.Common.UI
{
    public enum ScrollDirection
    {
        Up,
        Down
    }

    public delegate void GridRowClickedEventHandler(object sender, GridRowSelectedEventArgs e);

    public class GridRowSelectedEventArgs : EventArgs
    {
    }

    public class NavGrid : Control
    {
        public event GridRowClickedEventHandler RowSelected;

        public List<NavGridRow> Rows { get; } = new List<NavGridRow>();

        public Theme CurrentTheme
        {
            get
            {
                return _currentTheme;
            }
            set
            {
                _currentTheme = value;
                BackColor = value.GetColor("GridBackColor");
                ForeColor = value.GetColor("GridForeColor");
                Font = value.GetFont("GridFont");
            }
        }

        /// <summary>
        /// Counts the lines below the header that fit completely: a height of 200 with rows of 40
        /// gives 200 / 40 - 1 = 4.
        /// </summary>
        private int VisibleRows
        {
            get { return Math.Max(0, Height / _rowHeight - 1); }
        }

        /// <summary>
        /// Must run before rows are added, because layout and painting divide by these values.
        /// </summary>
        public void Initialise(int columns, int rowHeight)
        {
            _columns = columns;
            _rowHeight = rowHeight;
        }

        /// <summary>
        /// The header row gets no click handler, so a click never selects it.
        /// </summary>
        public void AddHeaderRow(string code, string[] cells)
        {
            AddGridRow(code, cells);
        }

        public void AddRow(string code, params string[] cells)
        {
            AddGridRow(code, cells).Click += Row_Click;
        }

        public void DeleteAllRows()
        {
            // Index 0 is the header, so only data rows are disposed and removed, and the offset
            // returns to the top.
            foreach (NavGridRow row in Rows.Skip(1))
            {
                row.Dispose();
            }

            Rows.RemoveRange(1, Rows.Count - 1);
            _topRow = 0;
        }

        public string[] SelectedRowCodes()
        {
            return Rows.Where(row => row.Selected).Select(row => row.Code).ToArray();
        }

        public void ScrollToTop()
        {
            Scroll(ScrollDirection.Up, Rows.Count);
        }

        public void ScrollToBottom()
        {
            Scroll(ScrollDirection.Down, Rows.Count);
        }

        public void ScrollPage(ScrollDirection direction)
        {
            Scroll(direction, VisibleRows);
        }

        public void Scroll(ScrollDirection direction, int rows)
        {
            int topRow = _topRow + (direction == ScrollDirection.Down ? rows : -rows);
            // The offset is clamped between 0 and Rows.Count - 1 - VisibleRows, so the last page
            // is full. With 10 rows (header plus 9) and 4 visible lines, the largest offset is 5,
            // which shows rows 6 to 9. With fewer data rows than lines the upper bound is
            // negative, and the offset stays 0.
            _topRow = Math.Max(0, Math.Min(topRow, Rows.Count - 1 - VisibleRows));
            LayoutRows();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A zero-row scroll re-clamps the offset for the new height and lays the rows out
            // again.
            Scroll(ScrollDirection.Up, 0);
        }

        private NavGridRow AddGridRow(string code, string[] cells)
        {
            NavGridRow row = new NavGridRow(code, cells, _columns);
            Rows.Add(row);
            Controls.Add(row);
            LayoutRows();
            return row;
        }

        private void LayoutRows()
        {
            for (int i = 0; i < Rows.Count; ++i)
            {
                int line = i == 0 ? 0 : i - _topRow;
                Rows[i].SetBounds(0, line * _rowHeight, Width, _rowHeight);
                Rows[i].Visible = (i == 0 || line > 0) && (line + 1) * _rowHeight <= Height;
            }
        }

        private void Row_Click(object sender, EventArgs e)
        {
            foreach (NavGridRow row in Rows)
            {
                // Clicking a row selects it and clears every other row; clicking the selected row
                // again clears it.
                row.Selected = row == sender && !row.Selected;
            }

            RowSelected?.Invoke(this, new GridRowSelectedEventArgs());
        }

        private Theme _currentTheme;
        private int _columns;
        private int _rowHeight;
        private int _topRow;
    }

    public class NavGridRow : Button
    {
        public NavGridRow(string code, string[] cells, int columns)
        {
            Name = code;
            _cells = cells;
            _columns = columns;
        }

        public string Code
        {
            get { return Name; }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(_selected ? Parent.ForeColor : Parent.BackColor);
            // Each cell gets an equal share of the width: 600 pixels over 3 columns puts cell i at
            // x = 200 * i, and text that is too long ends in an ellipsis.
            int columnWidth = Width / _columns;
            for (int i = 0; i < _cells.Length; ++i)
            {
                TextRenderer.DrawText(e.Graphics, _cells[i], Parent.Font, new System.Drawing.Rectangle(i * columnWidth, 0, columnWidth, Height),
                    _selected ? Parent.BackColor : Parent.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        private readonly string[] _cells;
        private readonly int _columns;
        private bool _selected;
    }
}
