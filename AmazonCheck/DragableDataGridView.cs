/*
 * Extends a grid so that a left-button drag from a cell raises ItemDrag once the pointer has moved
 * more than 5 pixels, and scrolls while something is dragged over it. Mouse-down records the
 * screen position, and mouse-move checks the distance and fires the event. Mouse-up, or a drag
 * that has fired, clears the recorded point.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace AmazonCheck
{
	public class DragableDataGridView : DataGridView
	{
		public event ItemDragEventHandler ItemDrag;
		private Point _dragPoint = Point.Empty;
		private Point _previousPoint = Point.Empty;
		private int _keepTime;

		public DragableDataGridView() : base()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize) (this)).BeginInit();
			this.SuspendLayout();
			// DragableDataGridView
			this.RowTemplate.Height = 21;
			this.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DragableDataGridView_CellMouseDown);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.DragableDataGridView_DragOver);
			this.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DragableDataGridView_CellMouseMove);
			this.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DragableDataGridView_CellMouseUp);
			((System.ComponentModel.ISupportInitialize) (this)).EndInit();
			this.ResumeLayout(false);
			
		}

		/// <summary>
		/// Right-click selects the cell under the pointer; header cells, with index -1, are
		/// skipped.
		/// </summary>
		private void DragableDataGridView_CellMouseDown(Object sender, DataGridViewCellMouseEventArgs e)
		{
			// 右クリックで行選択

			if ((e.Button & MouseButtons.Right) > 0)
			{
				if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
				{
					this[e.ColumnIndex, e.RowIndex].Selected = true;
				}
			}

			// マウスポインタの位置を記録
			if ((e.Button & MouseButtons.Left) > 0)
			{
				if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
				{
					// Screen coordinates, compared with Cursor.Position in the move handler;
					// Point.Empty means no press is recorded.
					_dragPoint = Cursor.Position;
				}
			}
		}

		private void DragableDataGridView_CellMouseUp(Object sender, DataGridViewCellMouseEventArgs e)
		{
			_dragPoint = Point.Empty;
		}
		
		private void DragableDataGridView_CellMouseMove(Object sender, DataGridViewCellMouseEventArgs e)
		{
			DataGridViewSelectedCellCollection cells = SelectedCells;

			if (cells.Count == 0 || _dragPoint == Point.Empty || (e.Button & MouseButtons.Left) == 0)
			{
				return;
			}

			// ドラッグ開始
			DataGridViewCell cell = cells[0];
			Point p = new Point(_dragPoint.X, _dragPoint.Y);
			p.Offset(-Cursor.Position.X, -Cursor.Position.Y);
			// Example: a press at (100,100) with the pointer at (104,104) gives a distance of
			// about 5.66, so the drag starts; at (103,104) the distance is exactly 5 and it does
			// not.
			double dist = Math.Sqrt((double) p.X * (double) p.X + (double) p.Y * (double) p.Y);
			if (dist > 5) // ドラッグするのに5ピクセル以上移動させなければならない
			{
				// ドラッグ開始イベント
				if (ItemDrag != null)
				{
					ItemDrag(this, new ItemDragEventArgs(e.Button, cell));
				}
				// Clearing the point makes ItemDrag fire only once per press.
				_dragPoint = Point.Empty;
			}
		}

		private void DragableDataGridView_DragOver(Object sender, DragEventArgs e)
		{
			// Scrolls only after the pointer has stayed still for more than 500 ms. Movement
			// restarts the timer, and so does each scroll, so at most one row moves per interval.
			if (_previousPoint == this.PointToClient(Cursor.Position))
			{
				if (Environment.TickCount - _keepTime > 500)
				{
					if (FirstDisplayedScrollingRowIndex >= 0)
					{
						_keepTime = Environment.TickCount;
						int rowIndex = FirstDisplayedScrollingRowIndex;
						Rectangle rec = GetRowDisplayRectangle(rowIndex, false);
						Rectangle downRec = new Rectangle(0, this.Height - 30, this.Width, 30);
						// Scrolls up when the pointer is over the first visible row and that is
						// not row 0; scrolls down when it is within the lowest 30 pixels of the
						// control.
						if (rec.Contains(_previousPoint) && rowIndex != 0)
						{
							FirstDisplayedScrollingRowIndex -= 1;
						}
						else if (downRec.Contains(_previousPoint))
						{
							if (FirstDisplayedScrollingRowIndex + 1 < Rows.Count)
							{
								FirstDisplayedScrollingRowIndex += 1;
							}
						}
					}
				}
			}
			else
			{
				_keepTime = Environment.TickCount;
			}
			_previousPoint = this.PointToClient(Cursor.Position);
		}
	}
}
