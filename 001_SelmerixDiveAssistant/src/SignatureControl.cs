using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The verifier's signature on the dive log entry. Dive.Signature holds it as strokes
	/// separated by '|', each stroke its points "x,y" separated by ';', in pixels of the
	/// signature box (264x56). The mouse adds strokes; Signature gives them back in the same form.
	/// </summary>
	public class SignatureControl : Control
	{
		private ArrayList strokes = new ArrayList();
		private ArrayList stroke;

		public SignatureControl()
		{
			BackColor = Color.White;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
		}

		/// <summary>
		/// Shows the stored signature; points that cannot be read are left out.
		/// </summary>
		public void LoadSignature(string signature)
		{
			strokes.Clear();
			foreach (string text in (signature ?? "").Split('|'))
			{
				ArrayList points = new ArrayList();
				foreach (string point in text.Split(';'))
				{
					string[] xy = point.Split(',');
					int x, y;
					if (xy.Length == 2 && int.TryParse(xy[0], out x) && int.TryParse(xy[1], out y))
						points.Add(new Point(x, y));
				}
				if (points.Count > 0)
					strokes.Add(points);
			}
			Invalidate();
		}

		public string Signature
		{
			get
			{
				StringBuilder text = new StringBuilder();
				foreach (ArrayList points in strokes)
				{
					if (text.Length > 0)
						text.Append("|");
					for (int i = 0; i < points.Count; i++)
					{
						Point p = (Point)points[i];
						text.Append((i > 0 ? ";" : "") + p.X + "," + p.Y);
					}
				}
				return text.ToString();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			stroke = new ArrayList();
			stroke.Add(new Point(e.X, e.Y));
			strokes.Add(stroke);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (stroke != null && e.Button == MouseButtons.Left)
			{
				stroke.Add(new Point(e.X, e.Y));
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			stroke = null;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			foreach (ArrayList points in strokes)
			{
				if (points.Count > 1)
					e.Graphics.DrawLines(Pens.Black, (Point[])points.ToArray(typeof(Point)));
				else
					e.Graphics.FillRectangle(Brushes.Black, ((Point)points[0]).X, ((Point)points[0]).Y, 1, 1);
			}
		}
	}
}
