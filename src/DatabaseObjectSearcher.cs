/*
 * Searches each database of one SMO server for databases, tables, views and stored procedures
 * whose names contain a given text, ignoring case, and pairs each match with the server's
 * connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace DatabaseObjectSearcher
{
	public class DatabaseSearchResult
	{
		public SqlSmoObject Result { get; set; }

		public ServerConnection Connection { get; set; }
	}

	public class DatabaseObjectSearcher
	{
		private readonly Server server;

		public DatabaseObjectSearcher(Server server)
		{
			this.server = server;
		}

		public List<DatabaseSearchResult> FindMatchingObjects(string text)
		{
			var results = new List<DatabaseSearchResult>();
			foreach (Database database in server.Databases)
			{
				// The database sits in a one-element array so the same loop tests it, which lists
				// a matching database ahead of its own tables, views and procedures.
				foreach (IEnumerable objects in new IEnumerable[] { new[] { database }, database.Tables, database.Views, database.StoredProcedures })
				{
					foreach (NamedSmoObject smoObject in objects)
					{
						// An empty text matches every name, since IndexOf returns 0 for it.
						if (smoObject.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
						{
							results.Add(new DatabaseSearchResult { Result = smoObject, Connection = server.ConnectionContext });
						}
					}
				}
			}
			return results;
		}
	}
}
