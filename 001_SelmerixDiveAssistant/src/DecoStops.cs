/*
 * Keeps the deco stops of one dive as a loadable list backed by DecoStops_tab, and hands out new
 * stop ids from a static counter shared by all instances. LoadMaxId seeds the counter from the
 * table's largest Id, and getNextId increments it. LoadMaxId therefore has to run before any stop
 * is numbered through getNextId, as Duplicate does. DeleteDecoStop removes a stop from the list
 * and the table, and if the stop has a PocketPC counterpart it queues that id in Delete_tab for
 * the next sync.
 */
using System;
using System.Data.OleDb;

namespace Selmerix.DiveAssistant
{
	public class DecoStops : LoadableObjectList
	{
		/// <summary>
		/// Last id handed out; it stays 0 until LoadMaxId finds rows.
		/// </summary>
		protected static int maxId = 0;

		public DecoStops()
		{

		}

		/// <summary>
		/// Loads only rows whose DiveId equals diveId, ordered by Id.
		/// </summary>
		public DecoStops(int diveId)
		{
			this.TableName = "DecoStops_tab";
			this.IdColumnName = "Id";
			this.OrderByColumnName = "Id";

			this.restricted = true;
			this.RestrictionColumnName = "DiveId";
			this.RestrictionValue = diveId;

			Construct(diveId);

		}

		public static int getNextId()
		{
			maxId++;
			return maxId;
		}

		public static void LoadMaxId()
		{

			string statement = "SELECT Max(id) FROM DecoStops_tab";
			OleDbConnection conn = new OleDbConnection(Connection.logConnection);

			try
			{
				conn.Open();
				OleDbCommand cmd = new OleDbCommand(statement, conn);
				OleDbDataReader reader = cmd.ExecuteReader();
				reader.Read();
				// Max over an empty table gives NULL, so the counter restarts at 0 and the first
				// getNextId returns 1.
				if (reader.IsDBNull(0))
				{
					// No deco stops yet
					maxId = 0;
				}
				else
				{
					maxId = reader.GetInt32(0);
				}
				reader.Close();
			}
			catch (Exception e)
			{
				Log.LogEntry(e.Message, "DecoStops", "LoadMaxId");
			}
			finally
			{
				conn.Close();
			}
		}


		protected override LoadableObject CreateNewObject(int anId)
		{
			return new DecoStop(anId, ID);		
		}

		public void DeleteDecoStop(int stopId)
		{

			int i;
			string statement;

			DecoStop stop = null;
			
			bool found = false;
			
			// Stops after the first match. The in-memory removal happens whether or not the
			// database delete below succeeds.
			for (i = 0; (!found & i<this.Count); i++)
			{
				stop = this.getDecoStop(i);
				if (stop.ID == stopId)
				{
					this.Remove(stop);
					stop = null;
					found = true;
				}
					
			}

			OleDbConnection conn = new OleDbConnection(Connection.logConnection);

			try
			{

				conn.Open();

				statement = "DELETE FROM DecoStops_tab WHERE Id=" + stopId;
				
				OleDbCommand cmd = new OleDbCommand(statement, conn);
				
				cmd.ExecuteNonQuery();

				// Check if it's in the synchronize table
				statement = "SELECT COUNT(PocketPC) FROM SynchronizeDecoStops_tab WHERE Desktop=" + stopId;
				
				cmd = new OleDbCommand(statement, conn);
				
				
				int num;
				OleDbDataReader reader = cmd.ExecuteReader();
				reader.Read();
				
				num = Connection.getInt(reader, 0);
				reader.Close();
					
				// Only stops that were synced have a mapping row. For those, the PocketPC-side id
				// is written to Delete_tab as type 'DecoStop'.
				if (num > 0)
				{
					// Find the PocketPC id
					statement = "SELECT PocketPC FROM SynchronizeDecoStops_tab WHERE Desktop=" + stopId;

					cmd = new OleDbCommand(statement, conn);
				
				
					reader = cmd.ExecuteReader();
					reader.Read();
				
					int ppcStop = Connection.getInt(reader, 0);
					reader.Close();

					statement = "DELETE FROM SynchronizeDecoStops_tab WHERE Desktop=" + stopId;
					Connection.RunStatement(statement);

					statement = "INSERT INTO Delete_tab VALUES('DecoStop', " + ppcStop + ")";
					Connection.RunStatement(statement);


				}

			}
			catch (Exception e)
			{
				Log.LogEntry(e.Message, "DecoStops", "DeleteDecoStop");

				Console.WriteLine("Error: {0}", e.ToString());
			}
			finally
			{
				conn.Close();
			}

		}


		/// <summary>
		/// Get the deco stop at place x in the list
		/// </summary>
		/// <param name="i">Deco stop index</param>
		public DecoStop getDecoStop(int i)
		{

			this.EnsureLoaded();

			// An empty list gives null for any index; otherwise i is used directly.
			if (this.ListContents.Count>0)
				return (DecoStop)this.ListContents[i];
			else
				return null;

		}

		/// <summary>
		/// Get the deco stop with this id
		/// </summary>
		/// <param name="id">Deco stop id</param>
		public DecoStop getIDDecoStop(int id)
		{

			this.EnsureLoaded();

			int i;
			DecoStop stop = null;

			// Linear search by ID; returns null when no stop matches.
			for(i=0; i<this.Count; i++)
			{
				stop = (DecoStop)this.ListContents[i];
				if (stop.ID==id)
				{
					return stop;
				}
			}

			return null;
	
			
		}

		public void Duplicate(DecoStops origStops)
		{
			for (int i = 0; i<origStops.Count; i++)
			{

				DecoStop origStop = origStops.getDecoStop(i);
				// Each copy gets a fresh id from the shared counter and takes only Depth and Time
				// from the original. It is saved before being added to this list.
				DecoStop newStop = new DecoStop(-1, this.ID);

				newStop.ProvideNewID(DecoStops.getNextId());
				newStop.Depth = origStop.Depth;
				newStop.Time = origStop.Time;
				newStop.Save();
				this.Add(newStop);
				
			}
		}
	}
}
