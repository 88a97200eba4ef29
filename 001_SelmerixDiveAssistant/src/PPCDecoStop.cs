/*
 * Holds one decompression stop of a dive as plain values: the dive's ID, the stop depth and the
 * stop time, each readable and writable through a property.
 */
using System.Data.OleDb;
namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Summary description for PPCDecoStop.
	/// </summary>
	public class PPCDecoStop
	{
		private int m_diveId;
		private float m_Depth;
		private int m_Time;
		public PPCDecoStop()
		{
		}

		public PPCDecoStop(int diveId, float depth, int time)
		{
			m_diveId = diveId;
			m_Depth = depth;
			m_Time = time;
		}
		public int DiveId
		{
			get{return m_diveId;}
			set{m_diveId = value;}
		}
		public float Depth
		{
			get{return m_Depth;}
			set{m_Depth = value;}
		}
		public int Time
		{
			get{return m_Time;}
			set{m_Time = value;}
		}

	}
}
