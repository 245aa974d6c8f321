/*
 * Derives stored-procedure parameters from the server once per command text and puts copies of
 * them on later commands. BuildCmdParams tries the process-wide table keyed by CommandText first.
 * On a miss it calls SqlCommandBuilder.DeriveParameters and stores copies. The DataTable overload
 * then maps each column "X" to a parameter "@X" by setting its SourceColumn.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;


namespace DiskCatalogue.SqlDataAccessor
{
	/// <summary>
	/// Эта страшная магия получения данных о параметрах для SP
	/// </summary>
	public class ParamsCache
	{
		private ParamsCache() {}
		 
		private static ParamsCache cache = null;
		public static ParamsCache Cache
		{
			get 
			{
				if (cache == null) 
				{
					cache = new ParamsCache();
				}
				return cache;
			}
		}

		private static Hashtable procs = new Hashtable();

		private bool AddParamsFromCache(SqlCommand cmd)
		{
			bool res = false;
			ArrayList ps = null;
			lock (procs)
			{
				res = procs.Contains(cmd.CommandText);
				if (res)
				{
					ps = (ArrayList) procs[cmd.CommandText];
				}
			}
			if (res)
			{
				// Clearing first makes the cached set replace any parameters already on the
				// command.
				cmd.Parameters.Clear();

				SqlParameter p;
				foreach (SqlParameter sp in ps) 
				{
					// Copies keep commands from sharing parameter objects. Only name, type, size,
					// source column and direction carry over.
					p = new SqlParameter(sp.ParameterName, sp.SqlDbType, sp.Size, sp.SourceColumn);
					p.Direction = sp.Direction;
					cmd.Parameters.Add(p);
				}
			}
			return (res);
		}

		private void AddParamsToCache(SqlCommand cmd)
		{
			SqlParameter p;
			ArrayList ps = new ArrayList(cmd.Parameters.Count);

			foreach (SqlParameter sp in cmd.Parameters) 
			{
				p = new SqlParameter(sp.ParameterName, sp.SqlDbType, sp.Size, sp.SourceColumn);
				p.Direction = sp.Direction;
				ps.Add(p);
			}

			lock (procs)
			{
				// Two threads that miss together both derive the parameters. The first to store
				// wins and the later set is dropped.
				if (!procs.Contains(cmd.CommandText)) 
				{
					procs.Add (cmd.CommandText, ps);
				}
			}
		}
	      
		public void BuildCmdParams(SqlCommand cmd)
		{
			if (!AddParamsFromCache(cmd)) 
			{
				SqlCommandBuilder.DeriveParameters(cmd);
				AddParamsToCache(cmd);
			}
		}


		public void BuildCmdParams(SqlCommand cmd, DataTable sourceTable)
		{
			BuildCmdParams(cmd);
			if (sourceTable != null)
			{
				string paramName;
				foreach (DataColumn col in sourceTable.Columns)
				{
					paramName = "@" + col.ColumnName;
					if (cmd.Parameters.Contains(paramName))
					{
						cmd.Parameters[paramName].SourceColumn = col.ColumnName;
					}
				}
			}
		}
	}
}
