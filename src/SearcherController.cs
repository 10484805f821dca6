/*
 * Keeps one shared instance, Current, holding the searcher for the last server passed to SetServer
 * and the Object Explorer service; GetSearcher gives null until SetServer runs, and selecting an
 * object looks up its node by URN and moves the tree's selection there.
 */
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace DatabaseObjectSearcherUI
{
	public class SearcherController
	{
		public static readonly SearcherController Current = new SearcherController();

		private DatabaseObjectSearcher.DatabaseObjectSearcher searcher;

		public IObjectExplorerService ObjectExplorer { get; set; }

		public void SetServer(Server server)
		{
			searcher = new DatabaseObjectSearcher.DatabaseObjectSearcher(server);
		}

		public DatabaseObjectSearcher.DatabaseObjectSearcher GetSearcher()
		{
			return searcher;
		}

		public void SelectSMOObject(SqlSmoObject smoObject, ServerConnection connection)
		{
			ObjectExplorer.SynchronizeTree(ObjectExplorer.FindNode(smoObject.Urn));
		}
	}
}
