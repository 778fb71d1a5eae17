using System.Data;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	/// <summary>
	/// A DataGrid showing the DataTable that CTable's members fill.
	/// </summary>
	public class CEnhancedTable : DataGrid, IEnhancedControl
	{
		public string name;
		public DataTable table = new DataTable();

		public CEnhancedTable()
		{
			DataSource = table;
		}

		public string propName
		{
			get { return name; }
		}
	}
}
