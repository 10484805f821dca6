/*
 * Tests the search window against a design-mode SMO server holding the databases Shop and
 * Ordering, with Shop's tables, view and procedure, while the test class implements the Object
 * Explorer service and the node it returns, recording each context asked for and the node
 * synchronized.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseObjectSearcherUI;
using DatabaseObjectSearcherUI.Controls;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Xunit;

public class SearchToolWindowTests : IObjectExplorerService, INodeInformation
{
	private readonly List<string> asked = new List<string>();
	private INodeInformation synchronized;
	private readonly Form form = new Form();
	private readonly TextBox searchText;
	private readonly ImageListBox resultList;

	public SearchToolWindowTests()
	{
		var server = new Server();
		((IAlienRoot)server).DesignModeInitialize();
		var shop = new Database(server, "Shop");
		server.Databases.Add(shop);
		server.Databases.Add(new Database(server, "Ordering"));
		shop.Tables.Add(new Table(shop, "Customers"));
		shop.Tables.Add(new Table(shop, "Orders"));
		shop.Views.Add(new Microsoft.SqlServer.Management.Smo.View(shop, "OpenOrders"));
		shop.StoredProcedures.Add(new StoredProcedure(shop, "PlaceOrder"));
		SearcherController.Current.SetServer(server);
		SearcherController.Current.ObjectExplorer = this;

		var window = new SearchToolWindow();
		form.Controls.Add(window);
		form.Show();
		searchText = (TextBox)window.Controls["searchText"];
		resultList = (ImageListBox)window.Controls["resultList"];
		searchText.Focus();
	}

	string INodeInformation.Context
	{
		// Returns the last URN that FindNode was asked for, so the node handed back reports the
		// context it was found with.
		get { return asked.Last(); }
	}

	INodeInformation IObjectExplorerService.FindNode(string context)
	{
		asked.Add(context);
		return this;
	}

	void IObjectExplorerService.SynchronizeTree(INodeInformation node)
	{
		synchronized = node;
	}

	private static void Press(Control control, Keys key)
	{
		// OnKeyDown is protected, so reflection is used to raise a key press on the control
		// without a real keyboard event.
		typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(key) });
	}

	[Fact]
	public void TypingListsMatchingObjectsOfEachKind()
	{
		searchText.Text = "or";
		var items = resultList.Items.Cast<ImageListItem>().Select(item => item.Text + " " + item.ImageIndex);
		// Each entry reads name, kind and owning database, then the image index for that kind:
		// database 0, procedure 1, table 2, view 3.
		Assert.Equal(new[] { "Ordering - database 0", "Orders - table - Shop 2", "OpenOrders - view - Shop 3", "PlaceOrder - procedure - Shop 1" }, items);

		searchText.Text = "o";
		Assert.Empty(resultList.Items);
		form.Dispose();
	}

	[Fact]
	public void DownThenEnterSelectsTheObjectInObjectExplorer()
	{
		searchText.Text = "orders";
		Press(searchText, Keys.Down);
		Assert.Equal(0, resultList.SelectedIndex);

		Press(resultList, Keys.Enter);
		// The URN holds the design-mode server's name and the table's dbo schema, showing that
		// Enter looked up the selected object by its URN.
		Assert.Equal(new[] { "Server[@Name='DesignMode']/Database[@Name='Shop']/Table[@Name='Orders' and @Schema='dbo']" }, asked);
		Assert.Same(this, synchronized);
		form.Dispose();
	}
}
