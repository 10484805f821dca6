// Stands in for Management Studio, which loads the search window, and for the SQL Server it is connected to:
// an offline SMO server built from a catalog file, an Object Explorer tree, and the real SearchToolWindow beside it.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DatabaseObjectSearcherUI;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace ManagementStudio
{
	class ObjectExplorerTree : TreeView, IObjectExplorerService
	{
		public INodeInformation FindNode(string context)
		{
			return Nodes.Find(context, true).FirstOrDefault() as INodeInformation;
		}

		public void SynchronizeTree(INodeInformation node)
		{
			SelectedNode = node as TreeNode;
		}
	}

	class ObjectNode : TreeNode, INodeInformation
	{
		public ObjectNode(NamedSmoObject smoObject) : base(smoObject.Name)
		{
			Name = smoObject.Urn;
		}

		public string Context
		{
			get { return Name; }
		}
	}

	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			var server = new Server();
			((IAlienRoot)server).DesignModeInitialize();
			foreach (string line in File.ReadAllLines(args[0]))
			{
				string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length > 0 && !server.Databases.Contains(words[0]))
				{
					server.Databases.Add(new Database(server, words[0]));
				}
				if (words.Length > 2)
				{
					Database database = server.Databases[words[0]];
					switch (words[1])
					{
						case "table":
							database.Tables.Add(new Table(database, words[2]));
							break;
						case "view":
							database.Views.Add(new Microsoft.SqlServer.Management.Smo.View(database, words[2]));
							break;
						case "procedure":
							database.StoredProcedures.Add(new StoredProcedure(database, words[2]));
							break;
					}
				}
			}

			var tree = new ObjectExplorerTree { Dock = DockStyle.Left, Width = 250, HideSelection = false };
			foreach (Database database in server.Databases)
			{
				var node = new ObjectNode(database);
				tree.Nodes.Add(node);
				foreach (IEnumerable objects in new IEnumerable[] { database.Tables, database.Views, database.StoredProcedures })
				{
					foreach (NamedSmoObject smoObject in objects)
					{
						node.Nodes.Add(new ObjectNode(smoObject));
					}
				}
			}
			SearcherController.Current.ObjectExplorer = tree;
			SearcherController.Current.SetServer(server);

			var form = new Form { Text = "Object Explorer", Width = 560, Height = 400 };
			form.Controls.Add(new SearchToolWindow { Dock = DockStyle.Fill });
			form.Controls.Add(tree);
			Application.Run(form);
		}
	}
}
