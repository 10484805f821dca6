// Stand-in for Management Studio's Object Explorer service, which is not published as a package:
// only the members that the search window calls. Management Studio hands in the real service.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
	public interface IObjectExplorerService
	{
		INodeInformation FindNode(string context);

		void SynchronizeTree(INodeInformation node);
	}

	public interface INodeInformation
	{
		string Context { get; }
	}
}
